/*
 * Closes the application through Application.Quit when the button is clicked.
 */
using UnityEngine;

public class MainButEventExit : MonoBehaviour {

	void OnClick()
	{
		Application.Quit ();
	}
}
