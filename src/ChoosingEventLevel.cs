/*
 * A click sets the global running state to game-running and has the scene UI manager switch to
 * GGS_CHOOSE_SUB_LEVEL_1_2.
 */
using UnityEngine;

public class ChoosingEventLevel : MonoBehaviour {
	public int mLevelId = 0;
	public bool mbLocked;
	public UISlicedSprite mButBg;
	public UILabel mLabel;
	private Color darkCol = new Color (0.3f, 0.3f, 0.3f);

    void OnClick()
    {
        GVarSets.geRunningState = CTGameRunningState.CRS_GAMERUNNING;
        GVarSets.gSceUIMgr.SwitchToScene(GGGameState.GGS_CHOOSE_SUB_LEVEL_1_2);
    }
}
