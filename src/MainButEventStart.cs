/*
 * Moves to the level-choice scene when the start button is clicked.
 */
using UnityEngine;

public class MainButEventStart : MonoBehaviour {

	void OnClick()
	{
		GVarSets.gSceUIMgr.SwitchToScene (GGGameState.GGS_CHOOSE_LEVEL_1);
	}
}
