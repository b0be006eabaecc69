/*
 * Shows the social platform's leaderboard screen when the button is clicked.
 */
using UnityEngine;

public class OpenGameCenterEvent: MonoBehaviour {

	void OnClick()
	{
		Social.ShowLeaderboardUI ();
	}

	void Update()
	{
		
	}
}
