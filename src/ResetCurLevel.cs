/*
 * Restarts the current round in the same mode when the button is clicked. It generates and starts
 * a new round, clears the time-out sound flags, switches to the running scene and sets the time
 * label for the mode. It then starts the mode's music, fades the running panel in and restarts the
 * block event. When the fade ends, onResetDone restores the camera background to the shared style
 * colour.
 */
using UnityEngine;
using GameDef;

public class ResetCurLevel : MonoBehaviour {

	void OnClick()
	{
		if (GVarSets.giCurLevelMode == 0) {
						GGCocktailingInfo cocktailingInfo = new GGCocktailingInfo ();
						GVarSets.gCocktailMgr.GenNewCocktailingInfo (GVarSets.giCurLevelMode, ref cocktailingInfo);
						GVarSets.gCocktailMgr.StartNewCocktailing (cocktailingInfo);
						
						GVarSets.gAudioMgr.Reset ();
						
						GVarSets.geRunningState = CTGameRunningState.CRS_GAMERUNNING;
						GVarSets.gSceUIMgr.SwitchToScene (GGGameState.GGS_GAMERUNNING_2);
						
						GVarSets.gCocktailMgr.mLabelTime.gameObject.SetActive (false);
				}
		else if(GVarSets.giCurLevelMode == 1)
		{
			GGCocktailingInfo cocktailingInfo = new GGCocktailingInfo();
			GVarSets.gCocktailMgr.GenNewCocktailingInfo(GVarSets.giCurLevelMode, ref cocktailingInfo);

			GVarSets.gCocktailMgr.StartNewCocktailing(cocktailingInfo);
			
			GVarSets.gAudioMgr.Reset();
			
			GVarSets.geRunningState = CTGameRunningState.CRS_GAMERUNNING;
			GVarSets.gSceUIMgr.SwitchToScene(GGGameState.GGS_GAMERUNNING_2);
			
			GVarSets.gCocktailMgr.mLabelTime.gameObject.SetActive(true);
			GVarSets.gCocktailMgr.mLabelTime.text = "TIME " + cocktailingInfo.mMaxTime.ToString();
		}

		if (GVarSets.giCurLevelMode == 0) {
			GVarSets.gAudioMgr.PlayAudioClipNormalMode ();
		} else {
			GVarSets.gAudioMgr.PlayAudioClipTimeMode ();
		}

		GameObject runningPanel = GVarSets.gSceUIMgr.GetPanelObjPointer (GGGameState.GGS_GAMERUNNING_2);
		// The Begin target of 0 is overridden, so the fade runs from 0.4 to 1 over 0.5 s and the
		// panel never goes fully clear.
		TweenAlpha cTween = TweenAlpha.Begin (runningPanel, 0.5f, 0f);
		cTween.onFinished = onResetDone;
		cTween.from = 0.4f;
		cTween.to = 1f;

		GVarSets.gCocktailMgr.mBlockBaseEvent.NewStart ();
	}

	void onResetDone(UITweener ui)
	{
		GVarSets.gMainCamera.camera.backgroundColor = GVarSets.gcBgStyleCol;
	}

	void Update()
	{

	}
}
