/*
 * Starts a game in the mode this sub-level button stands for when it is clicked. OnClick writes
 * mSubLevelId into the shared GVarSets.giCurLevelMode, which every later step reads. For mode 1
 * with mUnlockGameLvl below 11 it only slides mTimeModePanel into view and stops. Otherwise
 * onMoveGameToReady builds and starts a new round, switches to the running scene and fades it in,
 * then OnClick restarts the block event, turns the animation state on, starts the mode's music and
 * requests an interstitial ad.
 */
using UnityEngine;
using GameDef;

public class ChoosingEventSubLevel : MonoBehaviour {
	public int mSubLevelId;
	public GameObject mTimeModePanel;

	void OnClick()
	{
		// Stored before any check, because onMoveGameToReady and the music choice below read the
		// mode from here rather than from mSubLevelId.
		GVarSets.giCurLevelMode = mSubLevelId;

		if (GVarSets.giCurLevelMode == 1 && GVarSets.gDataMgr.mData.mUnlockGameLvl < 11) {
			TweenPosition p = TweenPosition.Begin (mTimeModePanel, 0.3f, Vector3.zero);
			// from and to replace the Begin target: the panel keeps its resting x and z, starts at
			// y = 512 and moves to its resting position over 0.3 s.
			Vector3 v = mTimeModePanel.transform.localPosition;
			v.y = 512f;
			p.from = v;
			p.to = mTimeModePanel.transform.localPosition;
			mTimeModePanel.SetActive(true);
			return;
		}

		onMoveGameToReady ();

		GVarSets.gCocktailMgr.mBlockBaseEvent.NewStart ();

		GVarSets.gCocktailMgr.ChangeAnimationState (true);

		// Mode 0 gets the normal-mode music, and any other value gets the time-mode music.
		if (GVarSets.giCurLevelMode == 0) {
			GVarSets.gAudioMgr.PlayAudioClipNormalMode ();
		} else {
			GVarSets.gAudioMgr.PlayAudioClipTimeMode ();
		}

		GVarSets.gCocktailMgr.mAdmobHandler.RequestInterstitial ();
	}

	private void onMoveGameToReady()
	{
		// Both branches generate and start a round for the current mode, clear the time-out sound
		// flags and switch to the running scene. They differ only in which of mLabelTime and
		// mLogoDot1 is shown. For any other mode only the fade-in below runs.
		if (GVarSets.giCurLevelMode == 0) {
			GGCocktailingInfo cocktailingInfo = new GGCocktailingInfo ();
			GVarSets.gCocktailMgr.GenNewCocktailingInfo (GVarSets.giCurLevelMode, ref cocktailingInfo);
			GVarSets.gCocktailMgr.StartNewCocktailing (cocktailingInfo);

			GVarSets.gAudioMgr.Reset ();

			GVarSets.geRunningState = CTGameRunningState.CRS_GAMERUNNING;
			GVarSets.gSceUIMgr.SwitchToScene (GGGameState.GGS_GAMERUNNING_2);

			GVarSets.gCocktailMgr.mLabelTime.gameObject.SetActive (false);
			GVarSets.gCocktailMgr.mLogoDot1.gameObject.SetActive (true);
		}
		else if (GVarSets.giCurLevelMode == 1)
		{
			GGCocktailingInfo cocktailingInfo = new GGCocktailingInfo ();
			GVarSets.gCocktailMgr.GenNewCocktailingInfo (GVarSets.giCurLevelMode, ref cocktailingInfo);
			GVarSets.gCocktailMgr.StartNewCocktailing (cocktailingInfo);

			GVarSets.gAudioMgr.Reset ();

			GVarSets.geRunningState = CTGameRunningState.CRS_GAMERUNNING;
			GVarSets.gSceUIMgr.SwitchToScene (GGGameState.GGS_GAMERUNNING_2);

			GVarSets.gCocktailMgr.mLabelTime.gameObject.SetActive (true);
			GVarSets.gCocktailMgr.mLogoDot1.gameObject.SetActive (false);
			// Reads mMaxTime from the info that GenNewCocktailingInfo filled, so it must come
			// after that call; an mMaxTime of 60 shows "TIME 60".
			GVarSets.gCocktailMgr.mLabelTime.text = "TIME " + cocktailingInfo.mMaxTime.ToString ();
		}
		
		GameObject runningPanel = GVarSets.gSceUIMgr.GetPanelObjPointer (GGGameState.GGS_GAMERUNNING_2);
		// Begin targets alpha 1 over 0.7 s, and setting from to 0 makes the panel fade in from
		// fully clear rather than from its current alpha.
		TweenAlpha cTween = TweenAlpha.Begin (runningPanel, 0.7f, 1f);
		cTween.from = 0f;
		cTween.to = 1f;
	}
}
