using UnityEngine;

/// <summary>
/// One panel per GGGameState, in the enum's order; only the current state's panel is shown.
/// </summary>
public class GGSceneUIManager : MonoBehaviour {
	public GameObject[] mPanelObjs;

	private GGGameState meCurState = GGGameState.GGS_MAIN_MENU_0;

	public void SwitchToScene(GGGameState state)
	{
		for (int i = 0; i < mPanelObjs.Length; ++i) {
			mPanelObjs[i].SetActive (i == (int)state);
		}
		meCurState = state;
	}

	public GameObject GetPanelObjPointer(GGGameState state)
	{
		return mPanelObjs[(int)state];
	}

	public GGGameState GetCurGameState()
	{
		return meCurState;
	}
}
