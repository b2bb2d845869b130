// Stand-in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): a local
// games service. It signs in a local user, keeps the best score reported to each board and the
// achievements reported, loads a board's best score back and
// "shows" the boards by printing them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		long value { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore localUserScore { get; }
		void LoadScores(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Games service: signed in as the local user");
			callback(true);
		}
	}

	public class Score : IScore
	{
		public long value { get; private set; }

		public Score(long value)
		{
			this.value = value;
		}
	}

	public class Leaderboard : ILeaderboard
	{
		public string id { get; set; }
		// Value 0 until loaded, or when the local user has no score on the board.
		public IScore localUserScore { get; private set; }

		public Leaderboard()
		{
			localUserScore = new Score(0);
		}

		public void LoadScores(Action<bool> callback)
		{
			if (Social.bestScores.ContainsKey(id))
			{
				localUserScore = new Score(Social.bestScores[id]);
			}
			callback(true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		// The local service's records, which tests may read or clear: the best score per board id, the
		// progress per achievement id.
		public static Dictionary<string, long> bestScores = new Dictionary<string, long>();
		public static Dictionary<string, double> achievements = new Dictionary<string, double>();

		static LocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!bestScores.ContainsKey(board) || bestScores[board] < score)
			{
				bestScores[board] = score;
			}
			Debug.Log("Games service: score " + score + " on " + board + " (best " + bestScores[board] + ")");
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!achievements.ContainsKey(achievementID) || achievements[achievementID] < progress)
			{
				achievements[achievementID] = progress;
			}
			Debug.Log("Games service: achievement " + achievementID + " at " + achievements[achievementID] + "%");
			callback(true);
		}

		public static ILeaderboard CreateLeaderboard()
		{
			return new Leaderboard();
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Games service: leaderboards");
			foreach (KeyValuePair<string, long> pair in bestScores)
			{
				Debug.Log("  " + pair.Key + ": " + pair.Value);
			}
		}
	}
}
