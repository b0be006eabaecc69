/*
 * Global constants and shared state: static references to the managers, leaderboard ids, board
 * geometry and UI settings, read and written by other classes without an instance.
 */
using UnityEngine;

public class GVarSets : MonoBehaviour {
	/// <summary> 游戏资源数，剩余里的，材料，右边goal的各种材料，都可以用来直接更改游戏 </summary>
	public const int giLeftResTypeCnt = 7;
	public const int giMidContentTypeCnt = 6;
	public const int giRightAimTypeCnt = 6;
	/// <summary> 剩余材料数，居中游戏材料数，右边材料数 </summary>
	public const int giLeftResCnt = 5;
	public const int giMidContentCnt = 3;
	public const int giRightAimCnt = 3;
	public const int gLevelCnt = 6;
	public const int gSubLevelCntPerLevel = 12;

	public static GGAudioManager gAudioMgr;
	public static GGSceneManager gSceneMgr;
	public static GGSceneUIManager gSceUIMgr;
	public static GGCocktailingManager gCocktailMgr;
	public static GGDataManager gDataMgr;
	public static GameObject gMainCamera;
	public static string gsDebugLog;

    /// <summary>
    /// Leaderboard ids that GGDataManager passes to ReportScoreUtility.
    /// </summary>
    public static string LEADERID_HIGH_SCORE = "JustGetHighScore";
    public static string LEADERID_TIME_SCORE = "JustGetTimeScore";
    public static string LEADERID_LV = "JustGetLevel";
    public static string APP_STORE_ID = "YOUR_APP_STORE_ID";

	public static float gfTimeInterval = 1.0f;

	public static int giSelectedMidContent = -1;
	public static int giSelectedLeftRes = -1;

	public static int giCurLevel = 0;
	public static int giCurSubLevel = 0;
	public static int giCurLevelMode = 0;
	/// <summary>
	/// One entry per level, gLevelCnt in all.
	/// </summary>
	public static int[] giOpenedSubLevel = new int[gLevelCnt];

	public static CTGameRunningState geRunningState = CTGameRunningState.CRS_LEVEL_CHOOSING;

	public static UIAtlas[] ckImageAtlas = new UIAtlas[6];

	public static bool isAboutPanel = false;
	public static bool isOpenBgAudio = true;

	public static float mSceneMoveSpeed = 196.0f;

	public static float giLimitedTime = 60.0f;

	/// <summary>
	/// BlockBaseEvent treats the board as square, so giBlockCnt must equal giBlockCntPerRow
	/// squared: 6 * 6 = 36.
	/// </summary>
	public static int giBlockCnt = 36;
	public static int giBlockCntPerRow = 6;

    /// <summary>
    /// Tiles are 108 high but rows are 100 apart, so each tile overlaps the next row by 8 units;
    /// BlockBaseEvent orders draw depth by row for that reason.
    /// </summary>
    public static int giBlockWidth = 100;
    public static int giBlockHeight = 108;

	public static int giBlockWidthWithGap = 100;
	public static int giBlockHeightWithGap = 100;

	public static int giMaxSingleScore = 32768;

	public static Color gcBgStyleCol = new Color (147.0f / 255.0f, 199.0f / 255.0f, 167.0f / 255.0f);

	public static Vector3 gvMaxLabelWidthFir = new Vector3 (72, 72, 0.0f);
	public static Vector3 gvMaxLabelWidthSec = new Vector3 (56, 56, 0.0f);
}
