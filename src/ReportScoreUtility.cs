/*
 * Sends a score to a leaderboard and logs the request, then logs whether it succeeded once the
 * callback arrives.
 */
using UnityEngine;

public class ReportScoreUtility : MonoBehaviour {
    public static void ReportScore(long score, string leaderboardID) {
        Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
        Social.ReportScore(score, leaderboardID, success => {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });
    }
}
