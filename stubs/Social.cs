// Stand-in for the platform's sign-in and leaderboard service: the machine's user signs in
// locally, and each board keeps its best reported score for this run.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class LocalUser {
		public string userName { get { return Environment.UserName; } }
		public string id { get { return "local:" + Environment.UserName; } }
		public bool underage { get { return false; } }

		public void Authenticate(Action<bool> callback) { callback(true); }
	}

	public static class Social {
		public static readonly LocalUser localUser = new LocalUser();
		public static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			long best;
			if (!boards.TryGetValue(board, out best) || score > best) {
				boards[board] = score;
			}
			callback(true);
		}

		public static void ShowLeaderboardUI() {
			Console.WriteLine("[leaderboards]" + (boards.Count == 0 ? " none reported yet" : ""));
			foreach (KeyValuePair<string, long> b in boards) {
				Console.WriteLine("  " + b.Key + ": " + b.Value + " by " + localUser.userName);
			}
		}
	}
}
