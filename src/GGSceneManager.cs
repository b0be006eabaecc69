using UnityEngine;

/// <summary>
/// Starts the main scene: hands the managers to GVarSets, loads saved progress and shows the main
/// menu.
/// </summary>
public class GGSceneManager : MonoBehaviour {
	public GGAudioManager mAudioMgr;
	public GGSceneUIManager mSceUIMgr;
	public GGCocktailingManager mCocktailMgr;
	public GameObject mMainCamera;
	public MainButEventAbout mButAbout;

	void Awake()
	{
		GVarSets.gSceneMgr = this;
		GVarSets.gAudioMgr = mAudioMgr;
		GVarSets.gSceUIMgr = mSceUIMgr;
		GVarSets.gCocktailMgr = mCocktailMgr;
		GVarSets.gMainCamera = mMainCamera;

		GVarSets.gDataMgr = new GGDataManager ();
		GVarSets.gDataMgr.Init ();

		GVarSets.gCocktailMgr.giScreenHeight = Screen.height;
	}

	void Start()
	{
		mButAbout.Init ();
		GVarSets.gSceUIMgr.SwitchToScene (GGGameState.GGS_MAIN_MENU_0);
	}
}
