/*
 * Reports a fixed score of 100 to the high-score leaderboard on click.
 */
using UnityEngine;

public class ReportScoreEvent : MonoBehaviour {    
	void OnClick()
	{
		ReportScoreUtility.ReportScore (100, GVarSets.LEADERID_HIGH_SCORE);	
	}
}
