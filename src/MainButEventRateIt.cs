/*
 * Opens the game's store listing through Application.OpenURL when the button is clicked.
 */
using UnityEngine;

public class MainButEventRateIt : MonoBehaviour {

	void OnClick()
	{
		string appUrl = "https://play.google.com/store/apps/details?id=com.bridero.JustGet11";
		Application.OpenURL (appUrl);
	}
}
