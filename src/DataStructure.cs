using UnityEngine;

/// <summary> all structures </summary>
/// <summary> 这个是液体右边材料的structure，是剩余材料量和最大材料量组成的structure</summary>
public class GGRemainAndMax {
    public int mRemain;
    public int mMax;
    public int mType;
}

/// <summary> 液体右边goal的structure，最多有3个需要解锁的材料需求（即GGRemainAndMax） </summary>
public class GGCocktailRightAim {
    public int mType;
    public int mRightCompCnt;
    public GGRemainAndMax[] mRemainAndMaxs;
}

public class GGCocktailingInfo {
	public float mMaxTime;
	public int mCurLevelId;
	public int mSubSucceCnt;
}

/// <summary>
/// Gustest有关data
///mMaxGuessCnt
///mCurGuessId：当前是第几次guess了
///mCurLevelId：当前是第几关卡
///mFailCNt：失败次数了
///mFirstGuessCnt
///mSecondGuessCnt
///mRemainMissCnt：guess过后剩余的miss次数
/// </summary>
public class GGCocktailingState {
	public GGCocktailRunState mRunState;
	public int mMaxGuessCnt;
	public int mCurGuessId;
	public int mCurLevelId;
	public int mFailCnt;
	public int mFirstGuessCnt;
	public int mSecondGuessCnt;
	public int mRemainMissCnt;
}

/// <summary>
/// Fields saved to and loaded from PlayerPrefs by GGDataManager.
/// </summary>
public class GGSaveData {
    public int mUnlockLevelId;
    public int mUnlockSubLevelId;
    public int mUnlockGameLvl;
    public int mScore;
    public int mScoreTimeMode;
}

/// <summary> One cell of the board: the tile object that shows it and its level. </summary>
public struct BlockTile {
	public int objId;
	public int type;
}

public struct AddBlockAnim {
	public bool isRunning;
}
