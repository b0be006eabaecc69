/*
 * Holds saved progress in mData, reads and writes it through PlayerPrefs, and reports values to
 * leaderboards through ReportScoreUtility. Init must run first, because it creates mData, sets
 * defaults and then loads saved values over them.
 */
using UnityEngine;

public class GGDataManager {
	public GGSaveData mData;

	public void Init() {

		mData = new GGSaveData ();

        mData.mUnlockLevelId = 0;
		mData.mUnlockSubLevelId = 0;
		mData.mScore = 0;
		mData.mScoreTimeMode = 0;
		mData.mUnlockGameLvl = 3;

		LoadData ();
	}

	public void UpdateData(GGCocktailingState state) {
	}

	/// <summary>
	/// Writes only into PlayerPrefs; nothing here calls PlayerPrefs.Save.
	/// </summary>
	public void SaveData() {
		// 存档 1\2\3
        PlayerPrefs.SetInt("CTUnlockLevelId", mData.mUnlockLevelId);
        PlayerPrefs.SetInt("CTUnlockSubLevelId", mData.mUnlockSubLevelId);
        PlayerPrefs.SetInt("CTMyScoreMode", mData.mScore);
		PlayerPrefs.SetInt ("CTMyScoreTimeMode", mData.mScoreTimeMode);
        PlayerPrefs.SetInt("CTMyGameLvl", mData.mUnlockGameLvl);
	}

    public void ReportNormalScore()
    {
        ReportScoreUtility.ReportScore(mData.mScore, GVarSets.LEADERID_HIGH_SCORE);
    }

	public void ReportTimeScore() {
        ReportScoreUtility.ReportScore(mData.mScoreTimeMode, GVarSets.LEADERID_TIME_SCORE);
	}

    public void ReportUnlockLvl()
    {
        ReportScoreUtility.ReportScore(mData.mUnlockGameLvl, GVarSets.LEADERID_LV);
    }

	public void LoadData() {
		// Read lock information form PlayerPrefs.
        mData.mUnlockLevelId = PlayerPrefs.GetInt ("CTUnlockLevelId");
		mData.mUnlockSubLevelId = PlayerPrefs.GetInt ("CTUnlockSubLevelId");
		mData.mScore = PlayerPrefs.GetInt ("CTMyScoreMode");
        mData.mUnlockGameLvl = PlayerPrefs.GetInt("CTMyGameLvl");
        // GetInt returns 0 for a missing key, so 0 means nothing has been saved yet. The unlock
        // level then falls back to 3, the starting maximum level of a board.
        if (mData.mUnlockGameLvl == 0)
        {
            mData.mUnlockGameLvl = 3;
        }
		mData.mScoreTimeMode = PlayerPrefs.GetInt ("CTMyScoreTimeMode");
	}

	public void SaveLevelToFile() {
	}
}
