using System.Collections.Generic;
using System.Linq;
using GameToolkit.Localization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>
/// The rules the jobs rest on: their branches and edges.
/// </summary>
public class RuleTests {

	[Fact]
	public void formatTimeShowsSecondsMinutesOrHours() {
		// The fraction is dropped rather than rounded: 125.7 s is 2 min 5.7 s, shown as 2:05.
		Assert.Equal("2:05", GameEngine.formatTime(125.7f));
		Assert.Equal("4:59", GameEngine.formatTime(299f));
		// Minutes are also cut down: 400 s is 6.67 min, shown as 6 MIN; an hour exactly still
		// shows in minutes, and 7384 s (2 h 3 min 4 s) shows as 02:03 H.
		Assert.Equal("6 MIN", GameEngine.formatTime(400f));
		Assert.Equal("60 MIN", GameEngine.formatTime(3600f));
		Assert.Equal("02:03 H", GameEngine.formatTime(7384f));
		Assert.Equal("12:00 H", GameEngine.formatTime(43200f));
	}

	/// <summary>
	/// Builds one step of a level on a fresh GameObject with the ball count, hit threshold and time
	/// scale given.
	/// </summary>
	static BallsData step(int balls, int hits, float timeScale) {
		BallsData bd = new GameObject("Step").AddComponent<BallsData>();
		bd.ballsNumber = balls;
		bd.hitsDone = hits;
		bd.customTimeScale = timeScale;
		return bd;
	}

	[Fact]
	public void levelDataPicksBallsTimeScaleUpThrowsAndBallOrder() {
		new Play();
		LevelData ld = new GameObject("Level").AddComponent<LevelData>();
		ld.data = new List<BallsData> { step(1, 0, -1f), step(2, 4, 1.2f), step(3, 9, 1.3f) };
		// The step is chosen by the last threshold reached: hits 0 to 3 fall in the first step (1
		// ball), 4 to 8 in the second (2 balls), 9 in the third (3 balls).
		Assert.Equal(new[] { 1, 1, 2, 2, 3 }, new[] { 0, 3, 4, 8, 9 }.Select(ld.getBallsNumber));
		// Hits past the last threshold, such as 20, keep the last step's 1.3.
		Assert.Equal(new[] { -1f, 1.2f, 1.3f }, new[] { 3, 4, 20 }.Select(ld.getTimeScale));
		Assert.Equal(3, ld.getBallsMax());

		ld.baseUp = 5;
		ld.baseDiff = 1;
		ld.upMin = 2;
		GameObject[] balls = { new GameObject("a"), new GameObject("b"), new GameObject("c"), new GameObject("d"), new GameObject("e") };
		ld.ballPrefabs = balls.Take(3).ToList();
		ld.init();
		// With baseUp 5, baseDiff 1 and upMin 2, an up throw is expected at 7 and 12 but not at 6
		// or 11.
		Assert.Equal(new[] { false, true, false, true }, new[] { 6, 7, 11, 12 }.Select(ld.shouldBeUp));
		// Prefabs come out in list order and wrap back to the first after the last.
		Assert.Equal(new[] { "a", "b", "c", "a" }, Enumerable.Range(0, 4).Select(_ => ld.getBallPrefab().name));

		LevelData endless = new GameObject("Endless").AddComponent<LevelData>();
		endless.ballPrefabs = balls.ToList();
		// Endless init keeps the same set of prefabs but may reorder them; its first two are drawn
		// from the first four, and up throws stay off even at 100.
		endless.init(true);
		Assert.Equal(balls.OrderBy(b => b.name), endless.ballPrefabs.OrderBy(b => b.name));
		Assert.All(endless.ballPrefabs.Take(2), b => Assert.Contains(b, balls.Take(4)));
		Assert.False(endless.shouldBeUp(100));

		endless.data = new List<BallsData>();
		// With no steps, the lookups fall back to 1 ball, a time scale of -1 and a maximum of 1.
		Assert.Equal(new[] { 1f, -1f, 1f }, new[] { endless.getBallsNumber(5), endless.getTimeScale(5), endless.getBallsMax() });
	}

	[Fact]
	public void giftsWaitLongerEachTimeAndGiveTheirBase() {
		Play p = new Play();
		// The first gift is due at once with a base of 110; after it is given the wait is 300 s
		// and the base drops to 60.
		Assert.True(p.vals.shouldShowFreeGift());
		Assert.Equal(110, p.vals.getFreeGiftBaseValue());
		p.vals.setFreeGiftGiven();
		Assert.False(p.vals.shouldShowFreeGift());
		Assert.Equal(300f, p.vals.getRemainingTime());
		Assert.Equal(60, p.vals.getFreeGiftBaseValue());
		// After 280 of the 300 seconds the gift already shows.
		p.run("wait 280");
		Assert.True(p.vals.shouldShowFreeGift());

		Dictionary<int, float> waits = new Dictionary<int, float>();
		Dictionary<int, int> bases = new Dictionary<int, int>();
		for (int given = 2; given <= 25; given++) {
			p.vals.setFreeGiftGiven();
			waits[given] = p.vals.getRemainingTime();
			bases[given] = p.vals.getFreeGiftBaseValue();
		}
		// The wait grows with each gift, 1800 s at the fourth and 3 hours at the tenth, and stays
		// at 21600 s from the twenty-first on; the base stays at 50 from the thirteenth.
		Assert.Equal(new[] { 1800f, 3f * 3600f, 21600f, 21600f }, new[] { waits[4], waits[10], waits[21], waits[25] });
		Assert.Equal(new[] { 50, 50, 50 }, new[] { bases[13], bases[14], bases[25] });
	}

	[Fact]
	public void levelsUnlockUpToTheBestAndAllWithThePurchase() {
		// The pref is set before the scene loads, so the player reads it at start.
		Play p = new Play(beforeStart: _ => Play.setPref("BEST_LEVEL", 3));
		Assert.Equal(new[] { true, false, true, false }, new[] {
			p.vals.isLevelUnlocked(3, true), p.vals.isLevelUnlocked(4, true), p.vals.isLevelUnlocked(0, false), p.vals.isLevelUnlocked(1, false) });
		Assert.False(p.engine.isEndlessUnlocked());
		p.vals.setLevel(20, true);
		Assert.True(p.engine.isEndlessUnlocked());
		Assert.False(p.engine.hasAllLevels());

		// The purchase is kept in the prefs, so it still holds after the restart.
		p.vals.setAllLevelsUnlocked();
		Assert.True(p.engine.hasAllLevels() && p.vals.isLevelUnlocked(19, false));
		p.restart();
		Assert.True(p.vals.isLevelUnlocked(19, false));
	}

	[Fact]
	public void continueNeedsAVideoOrTwentyStars() {
		// With no video fill and 19 stars, one short of 20, a lost ball goes straight to the end
		// screen.
		Play p = new Play(beforeStart: _ => { Advertisement.noFill = true; Play.setPref("MONEY", 19); });
		p.startLevel(1);
		p.run("left", "wait 3");
		Assert.Equal(GameScreen.END_SCREEN, p.screen);

		p.vals.increaseTotalCoins(1);
		p.run("press GameEngine.restart", "left", "wait 3");
		Assert.Equal(GameScreen.CONTINUE_SCREEN, p.screen);

		// Back at 19 stars, continuing for stars is refused: the screen stays and no stars are
		// taken.
		p.vals.decreaseCoins(1);
		p.run("press GameEngine.continueForStars");
		Assert.Equal(GameScreen.CONTINUE_SCREEN, p.screen);
		Assert.Equal(19, p.stars);
	}

	[Fact]
	public void theContinueClockRunsOutToTheEndScreen() {
		Play p = new Play();
		p.startLevel(1);
		p.run("left");
		Assert.True(p.waitUntil(() => p.screen == GameScreen.CONTINUE_SCREEN, 4f));
		p.run("wait 2.8");
		// After 2.8 s the clock is about half full, to one decimal; 3 s more ends it.
		Assert.Equal(0.5f, p.gui.continueScreen.clockImage.fillAmount, 1);
		Assert.Equal(GameScreen.CONTINUE_SCREEN, p.screen);
		p.run("wait 3");
		Assert.Equal(GameScreen.END_SCREEN, p.screen);
	}

	[Fact]
	public void theLastThrowsOfALevelAreGrabbedAndEndIt() {
		Play p = new Play(beforeStart: _ => Play.setPref("BEST_LEVEL", 5));
		p.startLevel(6);
		// Level 6 needs BEST_LEVEL 5. No ball is grabbed while two throws remain, one at the last
		// throw, and every ball once the level completes.
		p.playUntil(() => p.env.getScore() == 2);
		Assert.DoesNotContain(p.env.currentBalls, b => b.currentState == BallState.GRABBED);
		p.playUntil(() => p.env.getScore() == 1);
		Assert.Single(p.env.currentBalls, b => b.currentState == BallState.GRABBED);
		p.playUntil(() => p.screen == GameScreen.LEVEL_COMPLETED);
		Assert.All(p.env.currentBalls, b => Assert.Equal(BallState.GRABBED, b.currentState));
	}

	[Fact]
	public void scopesKnowTheLastBallFlyingToThem() {
		Play p = new Play();
		p.startLevel(1);
		Scope right = p.env.juggler.rightScope;
		Assert.Null(right.getLastFlyingBall(out float none));
		Assert.Equal(0f, none);
		// The throw lands in the next frame, so its time is the current time plus one scaled
		// frame.
		float thrown = Time.time + Time.frameTime * Time.timeScale;
		p.run("left");
		Assert.Same(p.env.currentBalls[0], right.getLastFlyingBall(out float start));
		Assert.Equal(thrown, start, 3);
		Assert.True(p.waitUntil(() => p.env.currentBalls[0].currentState == BallState.RIGHT, 3f));
		// Once the ball waits at the right side, the scope no longer reports it.
		Assert.Null(right.getLastFlyingBall(out start));
	}

	[Fact]
	public void completedLevelsBringTheReminderTheRatingPromptOrAnInterstitial() {
		Play p = new Play(beforeStart: _ => Play.setPref("BEST_LEVEL", 6));
		// BEST_LEVEL 6 opens level 7; each entry records notifications, rating prompts and
		// interstitials after a completion and a 1 s wait.
		int[] levels = { 2, 3, 4, 5, 6, 7 };
		List<string> seen = new List<string>();
		foreach (int level in levels) {
			p.startLevel(level);
			p.playUntil(() => p.screen == GameScreen.LEVEL_COMPLETED);
			p.run("wait 1");
			seen.Add(NPBinding.NotificationService.scheduledNotifications.Count + " " + NPBinding.Utility.RateMyApp.timesShown + " " + Advertisement.shownPlacements.Count);
		}
		// The reminder is scheduled once, the rating prompt comes after levels 4 and 7, and one
		// interstitial after level 5.
		Assert.Equal(new[] { "1 0 0", "1 0 0", "1 1 0", "1 1 1", "1 1 1", "1 2 1" }, seen);
	}

	[Fact]
	public void approvedPurchasesAddTheirStarsAndAreReported() {
		Play p = new Play();
		// Set after the constructor, which turns approval off.
		FakeStore.approve = true;
		p.run("press GameEngine.showMoreStars", "press MoreStarsButton#1.onPurchase", "press MoreStarsButton#2.onPurchase");
		// The two purchases together give 1500 stars; the first reported event is for the 500-coin
		// pack at 1.99 USD.
		Assert.Equal(1500, p.stars);
		Assert.Equal("iap amount=1.99 currency=USD receipt_data=coins_500 receipt_data_signature= ", AppLovin.trackedEvents[0]);
		p.run("press GameEngine.backFromMoreStars", "press GameEngine.removeAds", "press GameEngine.restorePurchases");
		Assert.False(p.vals.hasAds());
		Assert.Contains("Purchases restored!", p.log.ToString());
	}

	[Fact]
	public void languagesWrapAroundBothWays() {
		Play p = new Play();
		p.run("press GameEngine.openSettings", "press OptionsScreen.setPrevLanguage");
		// Going back from English wraps round to German, and forward returns to English.
		Assert.Equal(SystemLanguage.German, Localization.Instance.CurrentLanguage);
		p.run("press OptionsScreen.setNextLanguage");
		Assert.Equal(SystemLanguage.English, Localization.Instance.CurrentLanguage);
		Assert.Equal((int)SystemLanguage.English, PlayerPrefs.GetInt("CURRENT_LANGUAGE"));
	}

	[Fact]
	public void storedValuesRoundTripThroughThePrefs() {
		Play p = new Play();
		StoredValue list = p.vals.values[(int)ValueType.UNLOCKED_JUGGLERS];
		list.setValue(new List<int> { 3, 8, 1 });
		// A list is stored as its items joined by pipes.
		Assert.Equal("3|8|1", PlayerPrefs.GetString("UNLOCKED_JUGGLERS"));
		list.load(null);
		Assert.Equal(new List<int> { 3, 8, 1 }, list.getValue());
		PlayerPrefs.SetString("UNLOCKED_JUGGLERS", "");
		// An empty string loads as an empty list.
		list.load(null);
		Assert.Empty((List<int>)list.getValue());

		StoredValue money = p.vals.values[(int)ValueType.MONEY];
		money.setValue(42);
		PlayerPrefs.SetInt("MONEY", 43);
		// load reads the pref, so 43 replaces the 42 set before.
		money.load(null);
		Assert.Equal(43, (int)(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)money.getValue());

		StoredValue adsRemoved = p.vals.values[(int)ValueType.ADS_REMOVED];
		adsRemoved.setValue(true);
		// A true bool is stored as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("ADS_REMOVED"));
		adsRemoved.load(null);
		Assert.True((bool)(CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)adsRemoved.getValue());

		// A missing key loads the default given, of the value's own type.
		StoredLong giftTime = new GameObject("GiftTime").AddComponent<StoredLong>();
		StoredFloat volume = new GameObject("Volume").AddComponent<StoredFloat>();
		giftTime.storeKey = "GIFT_TIME";
		volume.storeKey = "VOLUME";
		giftTime.load(5L);
		volume.load(0.5f);
		Assert.Equal(5L, (long)(CodeStage.AntiCheat.ObscuredTypes.ObscuredLong)giftTime.getValue());
		Assert.Equal(0.5f, (float)(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)volume.getValue());
	}
}
