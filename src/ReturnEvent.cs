/*
 * Steps back one screen on click, choosing by the current scene. Level choice goes to the main
 * menu, and sub-level choice goes to level choice. A running game is ended, and the game returns
 * to the main menu. Both main-menu paths fade the menu panel in from alpha 0 over 0.5 s.
 */
using UnityEngine;
using GameDef;

public class ReturnEvent : MonoBehaviour {

	void OnClick()
	{
		if(GVarSets.gSceUIMgr.GetCurGameState() == GGGameState.GGS_CHOOSE_LEVEL_1)
		{
			GVarSets.gAudioMgr.StopAudioClipMain();
			GVarSets.gSceUIMgr.SwitchToScene(GGGameState.GGS_MAIN_MENU_0);
			GameObject mainPanel = GVarSets.gSceUIMgr.GetPanelObjPointer (GGGameState.GGS_MAIN_MENU_0);
			TweenAlpha cTween = TweenAlpha.Begin (mainPanel, 0.5f, 1f);
			cTween.from = 0f;
			cTween.to = 1f;
		}
		else if(GVarSets.gSceUIMgr.GetCurGameState() == GGGameState.GGS_CHOOSE_SUB_LEVEL_1_2)
			GVarSets.gSceUIMgr.SwitchToScene (GGGameState.GGS_CHOOSE_LEVEL_1);
		else if(GVarSets.gSceUIMgr.GetCurGameState() == GGGameState.GGS_GAMERUNNING_2)
		{
			// Both mode tracks are stopped, whichever one is playing. The true argument stops them
			// at once instead of fading them out over 2 seconds.
			GVarSets.gAudioMgr.StopAudioClipNormalMode(true);                       
				
			GVarSets.gAudioMgr.StopAudioClipTimeMode(true);
				
			GVarSets.gCocktailMgr.DoingBackWithoutEnd();
				
			// Restores the shared background colour before leaving the running scene.
			GVarSets.gMainCamera.camera.backgroundColor = GVarSets.gcBgStyleCol;
				
			GVarSets.gSceUIMgr.SwitchToScene (GGGameState.GGS_MAIN_MENU_0);
			GameObject mainPanel = GVarSets.gSceUIMgr.GetPanelObjPointer (GGGameState.GGS_MAIN_MENU_0);
			TweenAlpha cTween = TweenAlpha.Begin (mainPanel, 0.5f, 1f);
			cTween.from = 0f;
			cTween.to = 1f;
		}
	}

	void onMoveToMain(UITweener tween)
	{

	}
}
