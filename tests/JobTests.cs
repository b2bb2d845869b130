using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRARIVEL.FaceGuess.Presentation;
using GameToolkit.Localization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>
/// One test a job of the game, each driving the player's scene as the player's commands do.
/// </summary>
public class JobTests {

	/// <summary>
	/// Seeds 35 stars, the reminder flag and German as the system language before start. Then it
	/// checks the launch: the start screen, the saved stars on screen, the menu ball swaying,
	/// music, store prices, sign-in, ads and one scheduled reminder.
	/// </summary>
	[Fact]
	public void launchShowsStartScreenWithSavedStarsAndReadyServices() {
		Play p = new Play(beforeStart: _ => {
			Play.setPref("MONEY", 35);
			Play.setPref("notif", 1);
			Application.systemLanguage = SystemLanguage.German;
		});
		Assert.Equal(GameScreen.START_SCREEN, p.screen);
		Assert.Equal("35", p.gui.stars.text);
		Transform ball = p.env.currentBalls[0].transform;
		// The ball must pass x 0.5 within 4 seconds and then -0.5 within 3, so it swings to both
		// sides rather than drifting one way.
		Assert.True(p.waitUntil(() => ball.position.x > 0.5f, 4f) && p.waitUntil(() => ball.position.x < -0.5f, 3f));
		Assert.True(SoundEngine.getInstance().hasMusicPlaying());
		Assert.True(p.gui.plusStars.activeSelf && p.gui.noAds.isVisible());
		// The stub store prices the product at index i as "$i.99", so "$4.99" means the turbo
		// unlock is the fifth product the game registered.
		Assert.Equal("$4.99", p.gui.unlockTurboPrice.text);
		Assert.True(Social.localUser.authenticated && Advertisement.isInitialized);
		Assert.Single(NPBinding.NotificationService.scheduledNotifications);
		Assert.Equal(SystemLanguage.German, Localization.Instance.CurrentLanguage);

		// After a relaunch, the language chosen on the first launch wins over the new system
		// language.
		Application.systemLanguage = SystemLanguage.English;
		p.restart();
		Assert.Equal(SystemLanguage.German, Localization.Instance.CurrentLanguage);
	}

	/// <summary>
	/// With BEST_LEVEL 3, the first four of the 20 normal buttons are open, so levels count from 0.
	/// Extreme levels open only their first, and switching back restores four.
	/// </summary>
	[Fact]
	public void levelMapShowsReachedLevelsUnlocked() {
		Play p = new Play(beforeStart: _ => Play.setPref("BEST_LEVEL", 3));
		p.run("press GameEngine.handleStart");
		List<LevelButton> buttons = Engine.findAll<LevelButton>();
		Assert.Equal(20, buttons.Count);
		Assert.Equal(new[] { true, true, true, true, false }, buttons.Take(5).Select(b => b.unlockedObj.activeSelf));
		Assert.Equal(4, buttons.Count(b => b.unlockedObj.activeSelf));
		Assert.Equal("BEST 0", p.gui.mapScreen.best.text);
		Assert.True(p.gui.mapScreen.lockedEndless.activeSelf);

		p.run("press GameEngine.showExtremeLevels");
		Assert.Equal(1, Engine.findAll<LevelButton>().Count(b => b.unlockedObj.activeSelf));
		p.run("press GameEngine.showNormalLevels");
		Assert.Equal(4, Engine.findAll<LevelButton>().Count(b => b.unlockedObj.activeSelf));
	}

	[Fact]
	public void playingALevelThrowsTheBallInThePressedHand() {
		// Level 7 lies past BEST_LEVEL 5, so startLevel leaves the map showing, while button #5
		// opens and is labelled LEVEL 6.
		Play p = new Play(beforeStart: _ => Play.setPref("BEST_LEVEL", 5));
		p.startLevel(7);
		Assert.Equal(GameScreen.MAP_SCREEN, p.screen);
		p.run("press LevelButton#5.onButtonPressed");
		Assert.Equal(GameScreen.IN_GAME_SCREEN, p.screen);
		Assert.Equal("LEVEL 6", p.gui.inGameScreen.levelLabel.text);
		Assert.Equal("35", p.gui.inGameScreen.scoreLabel.text);
		Assert.True(p.gui.inGameScreen.palce[0].gameObject.activeSelf);
		Assert.False(p.gui.plusStars.activeSelf);
		Scenery scenery = p.env.scenery[2].GetComponent<Scenery>();
		// This is one list: the active flags of every env.scenery object, then those of scenery
		// 2's variants. Only scenery 2 and the last entry are on.
		Assert.Equal(new[] { false, false, true, false, false, true }, p.env.scenery.Select(s => s.activeSelf).Concat(scenery.variants.Select(v => v.activeSelf)));

		// The counter starts at 35. A "right" command leaves it as it is, while the LeftArrow key
		// takes one off and hides the first finger hint.
		p.run("right");
		Assert.Equal("35", p.gui.inGameScreen.scoreLabel.text);
		p.run("key LeftArrow");
		Assert.Equal("34", p.gui.inGameScreen.scoreLabel.text);
		Assert.False(p.gui.inGameScreen.palce[0].gameObject.activeSelf);

		// Play goes on until 12 hits and one straight-up throw (zero x speed, positive y) have
		// been seen. By then the right-hand hint has shown, a second ball has joined and time runs
		// faster than at the start.
		float startScale = Time.timeScale;
		bool rightFinger = false, upThrow = false;
		p.playUntil(() => {
			rightFinger |= p.gui.inGameScreen.palce[1].gameObject.activeSelf;
			upThrow |= p.env.currentBalls.Exists(b => b.isInAir() && b.rigid.velocity.x == 0 && b.rigid.velocity.y > 0);
			return p.env.getHits() >= 12 && upThrow;
		});
		Assert.True(rightFinger);
		Assert.Equal(2, p.env.currentBalls.Count);
		Assert.True(Time.timeScale > startScale);
	}

	[Fact]
	public void aBallPassingAStarCollectsIt() {
		Play p = new Play(beforeStart: _ => Play.setPref("BEST_LEVEL", 4));
		p.startLevel(5);
		// Play goes on until the first star is taken. The level count, the player's total and the
		// star label must each read 1, so the star is counted once.
		p.playUntil(() => p.env.getStars() > 0);
		Assert.Equal(1, p.env.getStars());
		Assert.Equal(1, p.stars);
		Assert.Equal("1", p.gui.stars.text);
	}

	[Fact]
	public void completingALevelUnlocksTheNextAndReportsIt() {
		// A fresh player beats level 1. This opens level index 1, saves BEST_LEVEL 1, posts 10
		// total throws and 0 to the normal-levels board, and sets the first-level achievement to
		// 100.
		Play p = new Play();
		p.startLevel(1);
		p.playUntil(() => p.screen == GameScreen.LEVEL_COMPLETED, 60f);
		Assert.Equal("LEVEL 1", p.gui.levelCompeted.levelCompetedNumber.text);
		Assert.Equal("+" + p.env.getStars(), p.gui.levelCompeted.starsNumber.text);
		Assert.Equal(1, p.gui.levelCompeted.nextPos.childCount);
		Assert.True(p.vals.isLevelUnlocked(1, true));
		Assert.Equal(1, PlayerPrefs.GetInt("BEST_LEVEL"));
		Assert.Equal(0, Social.bestScores[GPGSIds.leaderboard_juggler_normal_levels]);
		Assert.Equal(10, Social.bestScores[GPGSIds.leaderboard_total_throws]);
		Assert.Equal(100.0, Social.achievements[GPGSIds.achievement_juggler_first_level]);

		p.run("press GameEngine.prepareNextLevel");
		Assert.Equal(GameScreen.IN_GAME_SCREEN, p.screen);
		Assert.Equal("LEVEL 2", p.gui.inGameScreen.levelLabel.text);
		// The restart keeps level 2 and shows 15 on its counter, whatever the throw before it did.
		p.run("left", "press GameEngine.restart");
		Assert.Equal("LEVEL 2", p.gui.inGameScreen.levelLabel.text);
		Assert.Equal("15", p.gui.inGameScreen.scoreLabel.text);
	}

	[Fact]
	public void aLostBallOffersContinuesThenTheEndScreen() {
		// Stars run 25 seeded, then pack #3 adds 20 (45), the star continue costs 20 (25) and the
		// video continue adds 10 (35). Each continue brings play back, and the loss returns within
		// 5 seconds.
		Play p = new Play(beforeStart: _ => Play.setPref("MONEY", 25));
		p.run("press GameEngine.showMoreStars", "press MoreStarsButton#3.onPurchase", "press GameEngine.backFromMoreStars");
		p.startLevel(1);
		p.run("left", "wait 3");
		Assert.Equal(GameScreen.CONTINUE_SCREEN, p.screen);
		Assert.Equal("9", p.gui.continueScreen.score.text);

		p.run("press GameEngine.continueForStars");
		Assert.Equal(GameScreen.IN_GAME_SCREEN, p.screen);
		Assert.Equal(25, p.stars);
		Assert.True(p.waitUntil(() => p.screen == GameScreen.CONTINUE_SCREEN, 5f));
		Assert.Single(p.env.currentBalls);

		p.run("press GameEngine.continueForVide");
		Assert.Equal(GameScreen.IN_GAME_SCREEN, p.screen);
		Assert.Equal(35, p.stars);
		Assert.True(p.waitUntil(() => p.screen == GameScreen.CONTINUE_SCREEN, 5f));

		p.run("press GameEngine.continueForFree");
		Assert.Equal(GameScreen.IN_GAME_SCREEN, p.screen);
		Assert.True(p.waitUntil(() => p.screen == GameScreen.CONTINUE_SCREEN, 5f));

		p.run("press GameEngine.closeContinue", "wait 0.1");
		Assert.Equal(GameScreen.END_SCREEN, p.screen);
		EndScreen end = p.gui.endScreen;
		Assert.Equal(new[] { "9", "LEVEL 1", "LEVEL 2", "+0" }, new[] { end.scoreLabel.text, end.levelCurrent.text, end.levelNext.text, end.starsLabel.text });
		// The progress mask starts at width 0 and reaches 0.1 × 300 = 30 after 2 seconds, checked
		// to one decimal.
		Assert.Equal(0f, end.progress.mask.rect.width);
		p.run("wait 2");
		Assert.Equal(0.1f * 300f, end.progress.mask.rect.width, 1);
	}

	[Fact]
	public void endlessModeUnlocksForStarsAndKeepsTheBestScore() {
		// With 120 stars, unlocking turbo for stars leaves 21, so it costs 99; it returns to the
		// map with endless unlocked.
		Play p = new Play(beforeStart: _ => Play.setPref("MONEY", 120));
		p.run("press GameEngine.handleStart", "press GameEngine.tryUnlockTurboCircusMode");
		Assert.Equal(GameScreen.UNLOCK_TURBO, p.screen);
		p.run("press GameEngine.playTurboForStars");
		Assert.Equal(21, p.stars);
		Assert.Equal(GameScreen.MAP_SCREEN, p.screen);
		Assert.True(p.gui.mapScreen.unlockedEndless.activeSelf);

		// Endless mode is labelled TURBO, and by a score of 8 a second ball is in play. After the
		// free continue the run ends, and its score becomes the best on screen, in BEST_SCORE and
		// on the turbo leaderboard.
		p.run("press GameEngine.playEndless");
		Assert.Equal("TURBO", p.gui.inGameScreen.levelLabel.text);
		p.playUntil(() => p.env.getScore() >= 8);
		Assert.Equal(2, p.env.currentBalls.Count);
		int score = p.env.getScore();

		Assert.True(p.waitUntil(() => p.screen == GameScreen.CONTINUE_SCREEN, 5f));
		p.run("press GameEngine.continueForFree");
		Assert.True(p.waitUntil(() => p.screen == GameScreen.END_SCREEN, 8f));
		Assert.Equal("BEST " + score, p.gui.endScreen.bestScr.text);
		Assert.Equal(score, PlayerPrefs.GetInt("BEST_SCORE"));
		Assert.Equal(score, Social.bestScores[GPGSIds.leaderboard_turbo_mode_best_score]);
	}

	[Fact]
	public void escapePausesPlayAndGoesBack() {
		// Escape pauses with timeScale 0, and a second Escape resumes at the speed from before.
		// The pause and resume buttons keep that same speed.
		Play p = new Play();
		p.startLevel(1);
		p.run("left", "wait 0.5");
		float speed = Time.timeScale;
		p.run("key Escape");
		Assert.Equal(GameScreen.PAUSE_SCREEN, p.screen);
		Assert.Equal(0f, Time.timeScale);
		p.run("key Escape");
		Assert.Equal(GameScreen.IN_GAME_SCREEN, p.screen);
		Assert.Equal(speed, Time.timeScale);
		p.run("press GameEngine.handlePause", "press GameEngine.resume");
		Assert.Equal(speed, Time.timeScale);

		p.run("press GameEngine.exitGame");
		Assert.Equal(GameScreen.START_SCREEN, p.screen);
		// Extreme levels change the speed on every throw: a pause in the change still holds the ball.
		p.run("press GameEngine.handleStart", "press GameEngine.showExtremeLevels", "press LevelButton#0.onButtonPressed", "wait 0.5", "left", "key Escape");
		// The flying ball must not move during 2 paused seconds.
		Vector3 flying = p.env.currentBalls[0].transform.position;
		p.run("wait 2");
		Assert.Equal(flying, p.env.currentBalls[0].transform.position);
		p.run("key Escape");
		// Escape on the end screen, the map and the shop each leads to the start screen; Escape
		// there asks the engine to quit.
		Assert.True(p.waitUntil(() => p.screen == GameScreen.END_SCREEN, 15f));
		p.run("key Escape");
		Assert.Equal(GameScreen.START_SCREEN, p.screen);
		p.run("press GameEngine.handleStart", "key Escape");
		Assert.Equal(GameScreen.START_SCREEN, p.screen);
		p.run("press GameEngine.openShop", "key Escape");
		Assert.Equal(GameScreen.START_SCREEN, p.screen);
		p.run("key Escape");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void shopBrowsesHeroesAndSelectsAnUnlockedOne() {
		// Only hero 1 is unlocked besides the default. Browsing wraps: prev from 1/5 gives 5/5,
		// the like-only hero, and three nexts reach 3/5, a locked hero whose stub price "$7.99" is
		// the product at index 7.
		Play p = new Play(beforeStart: _ => { PlayerPrefs.SetString("UNLOCKED_JUGGLERS", "1"); PlayerPrefs.Save(); });
		ShopScreen shop = p.gui.shop;
		p.run("press GameEngine.openShop");
		Assert.Equal(GameScreen.SHOP_SCREEN, p.screen);
		Assert.Equal(new[] { "MOUSTACHED", "1/5" }, new[] { shop.heroName.text, shop.heroNumber.text });
		p.run("press ShopScreen.showPrevJuggler");
		Assert.Equal(new[] { "FAN", "5/5" }, new[] { shop.heroName.text, shop.heroNumber.text });
		Assert.False(shop.playButton.activeSelf);
		Assert.True(shop.unlockByLikeButton.activeSelf && !shop.unlockByMoneyButton.activeSelf);
		p.run("press ShopScreen.showNextJuggler", "press ShopScreen.showNextJuggler", "press ShopScreen.showNextJuggler");
		Assert.Equal(new[] { "CLOWN", "3/5" }, new[] { shop.heroName.text, shop.heroNumber.text });
		Assert.True(shop.unlockByMoneyButton.activeSelf && !shop.playButton.activeSelf);
		Assert.Equal("$7.99", shop.heroPrice.text);

		// Stepping back to 2/5 and selecting it saves JUGGLER 1, the pref-unlocked hero, and opens
		// the map.
		p.run("press ShopScreen.showPrevJuggler", "press ShopScreen.selectCurrentPlayer");
		Assert.Equal(GameScreen.MAP_SCREEN, p.screen);
		Assert.Equal(1, PlayerPrefs.GetInt("JUGGLER"));
	}

	[Fact]
	public void aRandomHeroIsUnlockedForStars() {
		// With 130 stars, the random unlock costs 100, leaving 30. After the 4-second draw,
		// exactly one new hero among 1 to 3 is unlocked and worn. A second try with 30 stars opens
		// the star packs and takes nothing.
		Play p = new Play(beforeStart: _ => Play.setPref("MONEY", 130));
		p.run("press GameEngine.openShop", "press GameEngine.unlockRandomHero");
		Assert.Equal(30, p.stars);
		Assert.True(p.gui.losujScreen.gameObject.activeSelf);
		p.run("wait 4");
		Assert.Equal(2, p.vals.getUnlockedHeroes().Count);
		int hero = p.vals.getUnlockedHeroes()[1];
		Assert.Contains(hero, new[] { 1, 2, 3 });
		Assert.Equal(hero, p.env.juggler.jugglerId);
		Assert.False(p.gui.losujScreen.gameObject.activeSelf);

		p.run("press GameEngine.unlockRandomHero");
		Assert.Equal(GameScreen.MORE_STARS, p.screen);
		Assert.Equal(30, p.stars);
	}

	[Fact]
	public void likingThePageUnlocksTheLikeHero() {
		// The like hero is 18, fifth in the shop list. Pressing opens exactly one page, and the
		// hero unlocks only after the app is left and re-entered.
		Play p = new Play();
		p.run("press GameEngine.openShop", "press ShopScreen.showPrevJuggler", "press GameEngine.unlockCurrentHeroByLike");
		Assert.Equal("https://www.facebook.com/example.game", Engine.openedUrls.Single());
		Assert.False(p.vals.isJugglerUnlocked(18));
		p.run("leave", "return", "wait 1");
		Assert.True(p.vals.isJugglerUnlocked(18));
	}

	[Fact]
	public void freeGiftsGiveAHeroThenStarsAndCountDown() {
		// The first gift unlocks a hero and starts a countdown shown as 4:5x, with the gift button
		// disabled. After 300 seconds the next gift pays 60 to 80 stars, shown as "+gift", and the
		// video doubles it.
		Play p = new Play();
		p.run("wait 0.5");
		Assert.Equal("FREE GIFT", p.gui.freeGiftTimes[0].text);
		p.run("press GameEngine.claimFreeGift");
		Assert.Equal(GameScreen.GIFT_SCREEN, p.screen);
		p.run("wait 2");
		Assert.Equal(2, p.vals.getUnlockedHeroes().Count);
		p.run("press GameEngine.backFromGift", "wait 1");
		Assert.Equal(GameScreen.SHOP_SCREEN, p.screen);
		Assert.Matches("^4:5[0-9]$", p.gui.freeGiftTimes[0].text);
		Assert.False(p.gui.freegifts[0].interactable);

		p.run("press GameEngine.backHome", "wait 300");
		p.run("press GameEngine.claimFreeGift", "wait 2");
		int gift = p.stars;
		Assert.InRange(gift, 60, 80);
		Assert.Equal("+" + gift, p.gui.giftScreen.value.text);
		p.run("press GameEngine.doubleForVideo");
		Assert.Equal(2 * gift, p.stars);
		p.run("press GameEngine.backFromGift");
		Assert.Equal(GameScreen.START_SCREEN, p.screen);
	}

	[Fact]
	public void moreStarsShowsPacksAndTheVideoPackGivesStars() {
		// Packs 0 to 2 show the stub prices $0.99, $1.99 and $2.99. The store declines pack 1 and
		// the reason is logged, while pack 3, the video pack, adds 20 stars.
		Play p = new Play();
		p.run("press GameEngine.openShop", "press GameEngine.showMoreStars");
		Assert.Equal(GameScreen.MORE_STARS, p.screen);
		Assert.Equal(new[] { "$0.99", "$1.99", "$2.99" }, p.gui.moreStars.Take(3).Select(b => b.price.text));
		p.run("press MoreStarsButton#1.onPurchase");
		Assert.Equal(0, p.stars);
		Assert.Contains("Purchase failed! PaymentDeclined", p.log.ToString());
		p.run("press MoreStarsButton#3.onPurchase");
		Assert.Equal(20, p.stars);
		p.run("press GameEngine.backFromMoreStars");
		Assert.Equal(GameScreen.SHOP_SCREEN, p.screen);
	}

	[Fact]
	public void purchasesUnlockOnlyWhenTheStoreApproves() {
		Play p = new Play();
		string[] buyAll = { "press GameEngine.removeAds", "press GameEngine.buyAllLevels", "press GameEngine.unlockCurrentHeroByPurchase",
			"press GameEngine.showMoreStars", "press MoreStarsButton#0.onPurchase", "press GameEngine.backFromMoreStars" };
		p.run("press GameEngine.openShop", "press ShopScreen.showNextJuggler");
		p.run(buyAll);
		// The stub restore succeeds with nothing to hand back, so only its success message can
		// appear.
		p.run("press GameEngine.playTurboUSD", "press GameEngine.restorePurchases");
		// The store's answers are no buttons: the player refuses them.
		p.run("press GameEngine.onMoneyAdded 200", "press GameEngine.onHeroPurchased 1", "press GameEngine.onNonConsumablePurchased REMOVE_ADS 0");
		// With approve still false, nothing is granted and no purchase is tracked.
		Assert.True(p.vals.hasAds());
		Assert.False(p.engine.hasAllLevels() || p.vals.isJugglerUnlocked(1));
		Assert.Equal(0, p.stars);
		Assert.Empty(AppLovin.trackedEvents);
		Assert.Contains("Purchases restored!", p.log.ToString());

		// approve is static, so every purchase after this line in the test goes through. After a
		// second, ads are gone, isLevelUnlocked(19, false) holds, hero 1 is open and pack 0 has
		// added 200 stars. Four events are tracked, one per purchase press in buyAll.
		FakeStore.approve = true;
		p.run(buyAll);
		p.run("wait 1");
		Assert.False(p.vals.hasAds());
		Assert.False(p.gui.noAds.isVisible());
		Assert.True(p.engine.hasAllLevels() && p.vals.isLevelUnlocked(19, false));
		Assert.True(p.vals.isJugglerUnlocked(1));
		Assert.Equal(200, p.stars);
		Assert.Equal(4, AppLovin.trackedEvents.Count);
	}

	[Fact]
	public void optionsSwitchAndSaveMusicSoundTrackingAndLanguage() {
		// Unlike the continue test, which had 45 stars and ad fill, here the lost ball reaches the
		// end screen directly.
		Play p = new Play(beforeStart: _ => Advertisement.noFill = true);
		p.startLevel(1);
		p.run("left", "wait 3");
		Assert.Equal(GameScreen.END_SCREEN, p.screen);
		p.run("press GameEngine.openSettings", "wait 0.1");
		Assert.Equal(GameScreen.OPTIONS, p.screen);

		// Toggles 0 to 2 switch music, sound and ad tracking. Each off state is saved as 1 in its
		// pref, and tracking off sets the gdpr consent metadata to "false".
		p.run("press OptionsToggle#0.handleSwitched");
		Assert.False(SoundEngine.getInstance().hasMusicPlaying());
		Assert.Equal(1, PlayerPrefs.GetInt("MUSIC_OFF"));
		p.run("press OptionsToggle#0.handleSwitched");
		Assert.True(SoundEngine.getInstance().hasMusicPlaying());
		p.run("press OptionsToggle#1.handleSwitched");
		Assert.False(SoundEngine.getInstance().isPlayingSound());
		Assert.Equal(1, PlayerPrefs.GetInt("SOUND_OFF"));
		p.run("press OptionsToggle#2.handleSwitched");
		Assert.Equal("false", Advertisement.metaData["gdpr"].Get("consent"));
		Assert.Equal(1, PlayerPrefs.GetInt("ADS_TRACKING_OPT_OFF"));

		// One language step gives Polish here; the end screen title, already built, shows the
		// Polish text at once, and the language is saved as its enum number.
		p.run("press OptionsScreen.setNextLanguage");
		Assert.Equal(SystemLanguage.Polish, Localization.Instance.CurrentLanguage);
		Assert.Equal("BRAKUJACE RZUTY", p.gui.endScreen.title.text);
		Assert.Equal((int)SystemLanguage.Polish, PlayerPrefs.GetInt("CURRENT_LANGUAGE"));
	}

	[Fact]
	public void trophiesShowWhatIsReached() {
		// 1500 jumps and a best of 60 reach exactly TOTAL_1000 and BEST_50, in that order, and the
		// screen shows the jump total.
		Play p = new Play(beforeStart: _ => { Play.setPref("JUMPS", 1500); Play.setPref("BEST_SCORE", 60); });
		p.run("press GameEngine.openShop", "press GameEngine.showPuchars");
		Assert.Equal(GameScreen.PUCHAR_SCREEN, p.screen);
		IEnumerable<PucharType> reached = Engine.findAll<PucharButton>().Where(b => b.unlockedObj.activeSelf).Select(b => b.pucharType);
		Assert.Equal(new[] { PucharType.TOTAL_1000, PucharType.BEST_50 }, reached);
		Assert.Equal("1500", p.gui.screens[(int)GameScreen.PUCHAR_SCREEN].GetComponent<PucharsScreen>().totalScore.text);
	}

	[Fact]
	public void leaderboardsShowWhatTheGameSent() {
		// The leaderboard view logs each board as "id: value", the same numbers level 1 sent.
		Play p = new Play();
		p.startLevel(1);
		p.playUntil(() => p.screen == GameScreen.LEVEL_COMPLETED, 60f);
		p.run("press GameEngine.openLeaderboards");
		Assert.Contains(GPGSIds.leaderboard_total_throws + ": 10", p.log.ToString());
		Assert.Contains(GPGSIds.leaderboard_juggler_normal_levels + ": 0", p.log.ToString());
	}

	[Fact]
	public void sharingShowsTheShareScreenThenTheSheet() {
		// Sharing a completed level shows the share screen with score 1 and the level marker.
		// Within a second the stub sheet is shown, with text naming level 1 and an image file that
		// exists on disk, and the screen hides. Sharing endless shows the saved best of 42.
		Play p = new Play(beforeStart: _ => Play.setPref("BEST_SCORE", 42));
		p.startLevel(1);
		p.playUntil(() => p.screen == GameScreen.LEVEL_COMPLETED, 60f);
		p.run("press GameEngine.shareLevelCompleted");
		Assert.True(p.gui.shareScreen.isVisible());
		Assert.Equal("1", p.gui.shareScreen.scoreLabel.text);
		Assert.True(p.gui.shareScreen.levelObject.activeSelf);
		p.run("wait 1");
		ShareSheet sheet = NPBinding.Sharing.shownSheets.Single();
		Assert.Contains("level 1", sheet.Text);
		Assert.True(File.Exists(sheet.ImagePath));
		Assert.False(p.gui.shareScreen.isVisible());

		p.run("press GameEngine.shareEndless");
		Assert.Equal("42", p.gui.shareScreen.scoreLabel.text);
		Assert.True(p.gui.shareScreen.endlessObject.activeSelf);
	}

	[Fact]
	public void aReminderIsScheduledDailyAndRemembered() {
		// Scheduling saves notif as 1 and leaves one daily reminder in the device list.
		Play p = new Play();
		p.run("press Notifications.ScheduleNotification");
		CrossPlatformNotification n = NPBinding.NotificationService.scheduledNotifications.Single();
		Assert.Equal(eNotificationRepeatInterval.DAY, n.RepeatInterval);
		Assert.Equal(1, PlayerPrefs.GetInt("notif"));
	}

	[Fact]
	public void progressIsKeptAfterQuitting() {
		// After level 1, a gift, a hero choice, music off, a language step and a best of 12, a
		// restart must keep each value. The 10 jumps are level 1's throws, and the gift timer has
		// 290 to 300 seconds left.
		Play p = new Play();
		p.startLevel(1);
		p.playUntil(() => p.screen == GameScreen.LEVEL_COMPLETED, 60f);
		p.run("press GameEngine.claimFreeGift", "wait 2", "press GameEngine.backFromGift", "press ShopScreen.selectCurrentPlayer",
			"press GameEngine.openSettings", "press OptionsToggle#0.handleSwitched", "press OptionsScreen.setNextLanguage");
		p.vals.setBestScore(12);
		int stars = p.stars;
		int hero = p.vals.getCurrentJugglerId();
		Assert.NotEqual(0, hero);

		p.restart();
		Assert.Equal(stars, p.stars);
		Assert.True(p.vals.isLevelUnlocked(1, true));
		Assert.Equal(new[] { 0, hero }, p.vals.getUnlockedHeroes());
		Assert.Equal(hero, p.env.juggler.jugglerId);
		Assert.Equal(12, p.vals.getBestScore());
		Assert.Equal(10, p.vals.getTotalJumps());
		Assert.False(p.vals.getMusic());
		Assert.Equal(SystemLanguage.Polish, Localization.Instance.CurrentLanguage);
		Assert.Equal(1, p.vals.getGiftsGiven());
		Assert.False(p.vals.shouldShowFreeGift());
		Assert.InRange(p.vals.getRemainingTime(), 290f, 300f);
	}

	[Fact]
	public void aTallScreenMovesTheBottomAndWidensTheCamera() {
		// A 1125 by 2436 screen raises the reference height to 1200 and moves bottom items to -40.
		// It also widens the camera from the default orthographic size of 5, the one the swipe
		// check uses, to 5.7.
		Play p = new Play(1125, 2436);
		Assert.Equal(1200f, p.gui.canvScl.referenceResolution.y);
		Assert.Equal(-40f, p.gui.toShiftBottom[0].anchoredPosition.y);
		Assert.Equal(5.7f, p.engine.gameCamera.orthographicSize);
	}

	[Fact]
	public void viewsAndDecorationsMove() {
		// The start screen slides to rest at (0, 0) with its backdrop faded to alpha 0.8. Each
		// decoration changes within 3 seconds, and a juggler leg rises above -0.3.
		Play p = new Play();
		RectTransform start = (RectTransform)p.gui.screens[(int)GameScreen.START_SCREEN].transform;
		Image backdrop = start.GetComponent<UIAnimationFade>().tofade;
		Transform body = p.env.juggler.korpus.korpus;
		Dictionary<string, object> before = decorations(p);
		p.run("wait 3");
		Assert.Equal(Vector2.zero, start.anchoredPosition);
		Assert.Equal(0.8f, backdrop.color.a, 3);
		Dictionary<string, object> after = decorations(p);
		Assert.All(before.Keys, k => Assert.NotEqual(before[k], after[k]));
		Assert.True(p.waitUntil(() => p.env.juggler.korpus.nogi.Any(n => n.transform.localPosition.y > -0.3f), 5f));

		// handleStart hides the start screen and parks it 2000 below.
		p.run("press GameEngine.handleStart", "wait 1");
		Assert.False(start.gameObject.activeSelf);
		Assert.Equal(-2000f, start.anchoredPosition.y);

		GameObject switcher = new GameObject("Switcher");
		View[] views = { new GameObject("A", typeof(RectTransform)).AddComponent<View>(), new GameObject("B", typeof(RectTransform)).AddComponent<View>() };
		foreach (View v in views) {
			v.transform.SetParent(switcher.transform);
		}
		// The start screen, hidden already, goes with them: onFinish still waits for B to show.
		start.SetParent(switcher.transform);
		bool finished = false;
		// Even with a 0 duration, onFinish has not run right after the call; a second later A is
		// hidden, B shown and onFinish called.
		switcher.AddComponent<ViewSwitcher>().ChangeView("B", 0f, () => finished = true);
		Assert.False(finished);
		p.run("wait 1");
		Assert.Equal(new[] { false, true }, views.Select(v => v.gameObject.activeSelf));
		Assert.True(finished);

		// The stub Raycast tests layer 16 as bit 1 << 16 of its mask; the 20 by 20 box is centred
		// on the floor object's origin.
		GameObject floor = new GameObject("Floor");
		floor.layer = 16;
		floor.AddComponent<BoxCollider>().size = new Vector3(20f, 20f, 1f);
		SwipeHandler swipe = new GameObject("Swipe").AddComponent<SwipeHandler>();
		swipe.cam = p.engine.gameCamera;
		p.run("left");
		Input.mousePosition = new Vector3(100f, 500f, 0f);
		swipe.getMoveX();
		Input.mousePosition = new Vector3(640f, 500f, 0f);
		// The camera stub maps x as (x / width - 0.5) × 2 × size × aspect. So a 540-pixel drag on
		// a 1080 by 1920 screen moves 540/1080 × 2 × 5 × 0.5625 = 2.8125 world units.
		Assert.Equal(540f / 1080f * 2f * 5f * 1080f / 1920f, swipe.getMoveX(), 3);
		// Past the floor's edge the drag moves nothing.
		floor.GetComponent<BoxCollider>().size = new Vector3(2f, 20f, 1f);
		// Here the ray lands (1000/1080 - 0.5) × 10 × 0.5625 ≈ 2.40 units right of the camera's x,
		// while the narrowed floor reaches 1 unit each side of its origin.
		Input.mousePosition = new Vector3(1000f, 500f, 0f);
		Assert.Equal(0f, swipe.getMoveX());
	}

	/// <summary>
	/// Where each decoration of the start screen and the juggler stands now.
	/// </summary>
	static Dictionary<string, object> decorations(Play p) {
		// The values are boxed vectors, so the test's NotEqual compares them with Equals, and any
		// component that moved makes a pair unequal.
		return new Dictionary<string, object> {
			{ "gift punch", p.gui.freegifts[0].transform.localScale },
			{ "arrow", ((RectTransform)Engine.findAll<MovingElem>()[0].transform).anchoredPosition },
			{ "rays", Engine.findAll<Rotable>()[0].transform.localEulerAngles },
			{ "stripes", Engine.findAll<ShiftedTextureImage>()[0]._image.materialForRendering.mainTextureOffset },
			{ "sky", Engine.findAll<ShiftedTexture>()[0].renderer.material.mainTextureOffset },
			{ "sway", p.env.juggler.korpus.korpus.eulerAngles },
		};
	}
}
