/*
 * Advances to the next round on click. While the incremented giCurSubLevel stays below
 * gSubLevelCntPerLevel, it starts a new round in the current mode and hides the level-end panel.
 * Otherwise it resets the counter, calls DoingBackWithoutEnd and returns to level choice.
 */
using UnityEngine;

public class NextLevelEvent : MonoBehaviour {

	void OnClick()
	{
		GVarSets.giCurSubLevel++;

		// With a count of 5, clicks after rounds 0 to 3 start rounds 1 to 4. The click after round
		// 4 makes the counter 5 and goes back.
		if (GVarSets.giCurSubLevel < GVarSets.gSubLevelCntPerLevel) {                        
            GGCocktailingInfo cocktailingInfo = new GGCocktailingInfo ();                        
			GVarSets.gCocktailMgr.GenNewCocktailingInfo(GVarSets.giCurLevelMode, ref cocktailingInfo);
            GVarSets.gCocktailMgr.StartNewCocktailing (cocktailingInfo);                       

			GVarSets.gAudioMgr.Reset();

			GVarSets.geRunningState = CTGameRunningState.CRS_GAMERUNNING;
			GVarSets.gSceUIMgr.SwitchToScene (GGGameState.GGS_GAMERUNNING_2);
			
			GVarSets.gCocktailMgr.mPanelLevelEnd.gameObject.SetActive (false);
		} else {
			GVarSets.giCurSubLevel = 0;			
			
			GVarSets.gCocktailMgr.DoingBackWithoutEnd();

			GVarSets.gSceUIMgr.SwitchToScene(GGGameState.GGS_CHOOSE_LEVEL_1);
		}
	}
}
