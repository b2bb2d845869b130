/*
 * Wraps Unity's Social API for signing in, reading one leaderboard, reporting scores and
 * achievements, and opening the leaderboard UI. initialize must run before authenticate(true),
 * because the sign-in callback loads the board named in boardToLoad and then calls both stored
 * delegates. Scores and achievements are sent by enum value, which getLeaderboardName and
 * getAchievementId turn into GPGSIds constants. Every Social call answers through a callback, so
 * results arrive later and are only logged, except the board load, which feeds the two delegates.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Games-service front over Unity's Social API. The board ids and achievement ids are the ones in
/// GPGSIds.
/// </summary>
public class LeaderboardsAccessor : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it holds whichever accessor ran Awake last.
	/// </summary>
	public static LeaderboardsAccessor instance;

	public delegate void OnBestScoreLoaded(string board, long value);
	public delegate void BoardLoadedEvent(ILeaderboard board);

	protected string boardToLoad;
	protected OnBestScoreLoaded onBestLoaded;
	protected BoardLoadedEvent onBoardLoaded;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Keeps the board whose best score and scores are loaded once the player is signed in.
	/// </summary>
	public void initialize(string board, OnBestScoreLoaded onBest, BoardLoadedEvent onBoard)
	{
		boardToLoad = board;
		onBestLoaded = onBest;
		onBoardLoaded = onBoard;
	}

	/// <summary>
	/// loadBoard loads the initialized board after a successful sign-in.
	/// </summary>
	public void authenticate(bool loadBoard)
	{
		// The lambda runs when sign-in finishes; with loadBoard false the sign-in only logs its
		// result.
		Social.localUser.Authenticate(success => {
			Debug.Log("Authenticated: " + success);
			if (success && loadBoard)
			{
				loadBestScore();
			}
		});
	}

	protected void loadBestScore()
	{
		ILeaderboard board = Social.CreateLeaderboard();
		board.id = boardToLoad;
		// If the load fails, neither delegate is called, so the caller gets no best score or
		// board.
		board.LoadScores(loaded => {
			if (loaded)
			{
				// localUserScore is the signed-in player's own entry on this board; the best-score
				// delegate gets its value and the board id.
				onBestLoaded(board.id, board.localUserScore.value);
				onBoardLoaded(board);
			}
		});
	}

	/// <summary>
	/// LEVELS, MASTER_LEVELS and SCORE have their own boards; every other value falls through to
	/// the total-throws board.
	/// </summary>
	public string getLeaderboardName(LeaderboardType type)
	{
		if (type == LeaderboardType.LEVELS)
		{
			return GPGSIds.leaderboard_juggler_normal_levels;
		}
		else if (type == LeaderboardType.MASTER_LEVELS)
		{
			return GPGSIds.leaderboard_juggler_master_levels;
		}
		else if (type == LeaderboardType.SCORE)
		{
			return GPGSIds.leaderboard_turbo_mode_best_score;
		}
		return GPGSIds.leaderboard_total_throws;
	}

	/// <summary>
	/// The seven named types map one to one; any other value gives the all-characters achievement.
	/// </summary>
	protected string getAchievementId(AchievementType type)
	{
		if (type == AchievementType.FIRST_LEVEL)
		{
			return GPGSIds.achievement_juggler_first_level;
		}
		else if (type == AchievementType.NORMAL_LEVELS_5)
		{
			return GPGSIds.achievement_juggler_five_levels;
		}
		else if (type == AchievementType.NORMAL_LEVELS_10)
		{
			return GPGSIds.achievement_juggler_10_normal_levels;
		}
		else if (type == AchievementType.NORMAL_LEVELS_20)
		{
			return GPGSIds.achievement_juggler_20_levels;
		}
		else if (type == AchievementType.MASTER_LEVELS_5)
		{
			return GPGSIds.achievement_juggler_5_master_levels;
		}
		else if (type == AchievementType.MASTER_LEVELS_10)
		{
			return GPGSIds.achievement_juggler_10_master_levels;
		}
		else if (type == AchievementType.MASTER_LEVELS_20)
		{
			return GPGSIds.achievement_juggler_20_master_levels;
		}
		return GPGSIds.achievement_juggler_all_characters;
	}

	public void submitScore(LeaderboardType type, long score)
	{
		string board = getLeaderboardName(type);
		Social.ReportScore(score, board, success => {
			Debug.Log("Score " + score + " sent to " + board + ": " + success);
		});
	}

	public void unlockAchievement(AchievementType type)
	{
		string id = getAchievementId(type);
		// Progress 100.0 is full completion, which unlocks the achievement at once.
		Social.ReportProgress(id, 100.0, success => {
			Debug.Log("Achievement " + id + " unlocked: " + success);
		});
	}

	public void showLeaderboards()
	{
		Social.ShowLeaderboardUI();
	}
}
