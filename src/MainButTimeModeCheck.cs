/*
 * Deactivates the panel assigned in mPanel when the button is clicked.
 */
using UnityEngine;

public class MainButTimeModeCheck : MonoBehaviour {
	public GameObject mPanel;

	void OnClick()
	{
		mPanel.SetActive (false);
	}
}
