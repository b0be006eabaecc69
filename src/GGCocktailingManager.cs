using UnityEngine;

/// <summary>
/// The round on the game screen: its clock in the timed mode, pause, and its end with the end
/// panel, the saved best score and the best-score effect.
/// </summary>
public class GGCocktailingManager : MonoBehaviour {
	public BlockBaseEvent mBlockBaseEvent;
	public UILabel mLabelTime;
	public UISprite mLogoDot1;
	public UIPanel mPanelLevelEnd;
	public UILabel mLabelEndReason;
	public UILabel mLabelEndScore;
	public GameObject mObjNewBestScoreEffect;
	public AdmobHandler mAdmobHandler;
	public int giScreenHeight;

	private GGCocktailRunState meRunState = GGCocktailRunState.GCRS_ENDED;
	private float mfRemainTime;

	/// <summary>
	/// Callers pass the current mode, kept as the id.
	/// </summary>
	public void GenNewCocktailingInfo(int id, ref GGCocktailingInfo info)
	{
		info.mCurLevelId = id;
		info.mMaxTime = GVarSets.giLimitedTime;
		info.mSubSucceCnt = 0;
	}

	public void StartNewCocktailing(GGCocktailingInfo info)
	{
		mfRemainTime = info.mMaxTime;
		meRunState = GGCocktailRunState.GCRS_RUNNING;
		mPanelLevelEnd.gameObject.SetActive (false);
	}

	public void ChangeAnimationState(bool isOn)
	{
		enabled = isOn;
	}

	/// <summary>
	/// The timed mode's clock; the warning sounds in the last 10 s and once more in the last 5 s.
	/// </summary>
	void Update()
	{
		if (meRunState != GGCocktailRunState.GCRS_RUNNING || GVarSets.giCurLevelMode != 1) {
			return;
		}

		mfRemainTime -= Time.deltaTime;
		if (mfRemainTime <= 0f) {
			mLabelTime.text = "TIME 0";
			DoingFailing ("Time Out!", mBlockBaseEvent.GetCurScore (), true);
			return;
		}

		mLabelTime.text = "TIME " + ((int)mfRemainTime).ToString ();
		if (mfRemainTime <= 10f) {
			GVarSets.gAudioMgr.PlayAudioClipTimeOut (0.5f, mfRemainTime <= 5f);
		}
	}

	/// <summary>
	/// Pausing shows the end panel and stops the clock; closing it resumes a round that has not
	/// ended.
	/// </summary>
	public void SetGamePause(bool isPause)
	{
		if (meRunState != GGCocktailRunState.GCRS_ENDED) {
			meRunState = isPause ? GGCocktailRunState.GCRS_PAUSED : GGCocktailRunState.GCRS_RUNNING;
		}
		mPanelLevelEnd.gameObject.SetActive (isPause);
		if (isPause && meRunState == GGCocktailRunState.GCRS_PAUSED) {
			mLabelEndReason.text = "Pause";
			mLabelEndScore.text = mBlockBaseEvent.GetCurScore ().ToString ();
		}
	}

	/// <summary>
	/// Ends the round; a score above the mode's saved best is saved and reported.
	/// </summary>
	public void DoingFailing(string reason, int score, bool isTimeOut)
	{
		meRunState = GGCocktailRunState.GCRS_ENDED;
		mPanelLevelEnd.gameObject.SetActive (true);
		mLabelEndReason.text = reason;
		mLabelEndScore.text = score.ToString ();

		GGSaveData data = GVarSets.gDataMgr.mData;
		bool isNewBest = false;
		if (GVarSets.giCurLevelMode == 0 && score > data.mScore) {
			data.mScore = score;
			GVarSets.gDataMgr.SaveData ();
			GVarSets.gDataMgr.ReportNormalScore ();
			isNewBest = true;
		} else if (GVarSets.giCurLevelMode == 1 && score > data.mScoreTimeMode) {
			data.mScoreTimeMode = score;
			GVarSets.gDataMgr.SaveData ();
			GVarSets.gDataMgr.ReportTimeScore ();
			isNewBest = true;
		}

		if (isNewBest) {
			GVarSets.gAudioMgr.PlayAudioClipNewBestScore ();
			ShowNewBestScoreEffect ();
		} else {
			GVarSets.gAudioMgr.PlayAudioClipFail ();
		}

		if (GVarSets.giCurLevelMode == 0) {
			GVarSets.gAudioMgr.StopAudioClipNormalMode (false);
		} else {
			GVarSets.gAudioMgr.StopAudioClipTimeMode (false);
		}
	}

	/// <summary>
	/// A new highest level; BlockBaseEvent has saved, reported and sounded it.
	/// </summary>
	public void DoingSuccess()
	{
		ShowNewBestScoreEffect ();
	}

	public void DoingBackWithoutEnd()
	{
		meRunState = GGCocktailRunState.GCRS_ENDED;
		mPanelLevelEnd.gameObject.SetActive (false);
		ChangeAnimationState (false);
	}

	private void ShowNewBestScoreEffect()
	{
		GameObject effect = Instantiate (mObjNewBestScoreEffect, Vector3.zero, Quaternion.identity) as GameObject;
		effect.transform.parent = mObjNewBestScoreEffect.transform.parent;
		effect.transform.localPosition = new Vector3 (0f, -400f, -400f);
		effect.transform.localScale = new Vector3 (480f, 480f, 480f);
		effect.SetActive (true);
	}
}
