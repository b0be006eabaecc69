// Stand-in for the scene files, which are not in the repository: builds the objects of the first
// scene and of the main scene (one layout for MainScene, MainSceneI5, MainSceneI6 and MainSceneHD)
// and wires their fields as the editor would. Art and sound are blank placeholders; nothing here
// decides a rule of the game.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	public const string FIRST = "PreMainScene";

	public static void Register() {
		Engine.AddScene(FIRST, BuildFirst);
		foreach (string name in new[] { "MainScene", "MainSceneI5", "MainSceneI6", "MainSceneHD" }) {
			Engine.AddScene(name, BuildMain);
		}
	}

	static GameObject Obj(string name, GameObject parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent != null ? parent.transform : null;
		return go;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new() {
		return Obj(name, parent).AddComponent<T>();
	}

	static GameObject Panel(string name, GameObject parent) {
		return Add<UIPanel>(name, parent).gameObject;
	}

	static UILabel Label(string name, GameObject parent) {
		return Add<UILabel>(name, parent);
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName) {
		UISprite sprite = Add<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		return sprite;
	}

	static T Button<T>(string name, GameObject parent) where T : Component, new() {
		GameObject go = Obj(name, parent);
		go.AddComponent<UIButton>();
		return go.AddComponent<T>();
	}

	static void BuildFirst() {
		PreMainEvent pre = Add<PreMainEvent>("PreMain", null);
		pre.mRoot = Add<UIRoot>("UIRoot", null);
		pre.mTex = Add<UITexture>("Backdrop", pre.mRoot.gameObject).gameObject;
	}

	static void BuildMain() {
		GameObject camera = Obj("Camera", null);
		camera.AddComponent<Camera>().backgroundColor = GVarSets.gcBgStyleCol;
		camera.AddComponent<ShowFps>();
		camera.AddComponent<DTDrawRect>();

		GameObject managers = Obj("Managers", null);
		GGSceneManager sceneMgr = managers.AddComponent<GGSceneManager>();
		sceneMgr.mSceUIMgr = managers.AddComponent<GGSceneUIManager>();
		sceneMgr.mAudioMgr = managers.AddComponent<GGAudioManager>();
		GGCocktailingManager cocktailMgr = sceneMgr.mCocktailMgr = managers.AddComponent<GGCocktailingManager>();
		cocktailMgr.mAdmobHandler = managers.AddComponent<AdmobHandler>();
		managers.AddComponent<GameCenterEvent>();
		sceneMgr.mMainCamera = camera;
		foreach (FieldInfo clip in typeof(GGAudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip))) {
			clip.SetValue(sceneMgr.mAudioMgr, new AudioClip { name = clip.Name });
		}

		GameObject menu = Panel("MainMenu", null);
		Button<MainButEventStart>("Start", menu);
		MainButEventAbout about = sceneMgr.mButAbout = Button<MainButEventAbout>("About", menu);
		UIButton aboutBut = about.GetComponent<UIButton>();
		about.mPanelAbout = Add<UIPanel>("AboutPanel", menu);
		MainButEventBack aboutBack = Button<MainButEventBack>("AboutBack", about.mPanelAbout.gameObject);
		aboutBack.gameObject.SetActive(false);
		about.mUiButBack = aboutBack.GetComponent<UIButton>();
		aboutBack.mPanelAbout = about.mPanelAbout;
		aboutBack.mUiButAbout = aboutBut;
		MainButEventHelp help = Button<MainButEventHelp>("Help", menu);
		help.mUiTex = Add<UITexture>("HelpTexture", menu);
		help.mUiTex.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
		MainButEventBack helpBack = Button<MainButEventBack>("HelpBack", help.mUiTex.gameObject);
		helpBack.gameObject.SetActive(false);
		helpBack.mPanelAbout = help.mUiTex.gameObject.AddComponent<UIPanel>();
		helpBack.mUiButAbout = aboutBut;
		help.mUiButBack = helpBack.GetComponent<UIButton>();
		help.mUiButAbout = aboutBut;
		Button<MainButEventExit>("Exit", menu);
		Button<MainButEventRateIt>("Rate", menu);
		Button<MainButEventShare>("Share", menu);
		Button<OpenGameCenterEvent>("Leaderboard", menu);
		CtlAudioOpenEvent sound = Button<CtlAudioOpenEvent>("Sound", menu);
		sound.ctlAudioSpt = Sprite("SoundIcon", sound.gameObject, "ctlAudio");
		Button<ReportScoreEvent>("ReportScore", menu);
		Button<TestEventButton>("TestEffect", menu);

		GameObject levels = Panel("LevelPanel", null);
		Button<ChoosingEventLevel>("Level1", levels);
		Button<ReturnEvent>("LevelBack", levels);

		GameObject modes = Panel("ModePanel", null);
		GameObject notice = Panel("TimeModeNotice", modes);
		notice.SetActive(false);
		Button<MainButTimeModeCheck>("NoticeOK", notice).mPanel = notice;
		string[] modeNames = { "Normal", "Timed" };
		for (int i = 0; i < modeNames.Length; ++i) {
			ChoosingEventSubLevel mode = Button<ChoosingEventSubLevel>(modeNames[i], modes);
			mode.mSubLevelId = i;
			mode.mTimeModePanel = notice;
		}
		Button<ReturnEvent>("ModeBack", modes);

		GameObject game = Panel("GamePanel", null);
		BlockBaseEvent board = cocktailMgr.mBlockBaseEvent = Add<BlockBaseEvent>("Board", game);
		board.mCurScoreLabel = Label("Score", game);
		board.mObjBlocks = new GameObject[GVarSets.giBlockCnt];
		for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
			BlockSubEvent tile = Button<BlockSubEvent>("Tile" + i, board.gameObject);
			tile.mLabel = Label("Label", tile.gameObject);
			tile.mSprite = Sprite("Sprite", tile.gameObject, "");
			tile.mSptLock = Sprite("Lock", tile.gameObject, "lock");
			board.mObjBlocks[i] = tile.gameObject;
		}
		cocktailMgr.mLabelTime = Label("Time", game);
		cocktailMgr.mLogoDot1 = Sprite("LogoDot", game, "logoDot");
		Button<CocktailPauseEvent>("Pause", game);
		Button<ReturnEvent>("GameBack", game);
		cocktailMgr.mObjNewBestScoreEffect = Sprite("BestEffect", game, "newBestScore").gameObject;
		cocktailMgr.mObjNewBestScoreEffect.SetActive(false);
		GameObject end = Panel("EndPanel", game);
		end.SetActive(false);
		cocktailMgr.mPanelLevelEnd = end.GetComponent<UIPanel>();
		cocktailMgr.mLabelEndReason = Label("EndReason", end);
		cocktailMgr.mLabelEndScore = Label("EndScore", end);
		Button<CocktailEndCloseEvent>("Close", end);
		Button<ResetCurLevel>("Restart", end);
		Button<NextLevelEvent>("Next", end);
		Button<MainButEventShare>("EndShare", end);

		sceneMgr.mSceUIMgr.mPanelObjs = new[] { menu, levels, modes, game };
	}
}
