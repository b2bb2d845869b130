/*
 * Runs a game session from the start menu to the end of a level. It owns one Environment, which
 * initEnv tears down and rebuilds either as a menu backdrop or as a playable level. It routes
 * input, losses, ball grabs and level completions between that Environment, the GUIController
 * screens, the PlayerVals progress store and the SoundEngine. A loss goes through handleLost, then
 * either to the continue screen or to handleGameOver. A win reaches scheduledShowCompleted, which
 * runs once per level because it sets the environment's done flag. Coins come from gifts, rewarded
 * videos and purchases, and currentVideoType tells the shared video callback which reward to
 * grant.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using DG.Tweening;
using VoxelBusters.NativePlugins;
using UnityEngine.Advertisements;

/// <summary>
/// Acts as the scene's single controller and is reachable through the static instance set in Awake.
/// It also receives purchase results as the InAppsListener and rate-dialog calls as the RateMyApp
/// delegate.
/// </summary>
public class GameEngine : MonoBehaviour, InAppsListener, IRateMyAppDelegate {

    /// <summary>
    /// Passed into every Environment.init call. Nothing in this class changes it.
    /// </summary>
    protected GameMode currentMode = GameMode.LEVELS;

    public GUIController guiController;
	
	public GameObject envPrefab;

    /// <summary>
    /// The only live environment. initEnv destroys the previous one before creating the next, so
    /// other objects should fetch it through getEnvironment rather than keep a reference.
    /// </summary>
    protected Environment environment;
	
	/// <summary>
	/// Awake leaves exactly one of mouseHandler and multiHandler in this list, so each press is
	/// read once.
	/// </summary>
	public List<InputHandler> inputHandlers;

    public InputHandler mouseHandler;
    public InputHandler multiHandler;

	/// <summary>
	/// Set in Awake. Any code that reads it before Awake has run sees null.
	/// </summary>
	public static GameEngine instance;

    /// <summary>
    /// True only while a level is being played. It gates input in handleInput, pause in handlePause
    /// and the free-gift timer in Update. It also blocks handleLost from firing twice for the same
    /// loss.
    /// </summary>
    protected bool playing = false;
    protected float lostTime = 0f;
	protected bool losted = false;

	protected Vector3 gravity = new Vector3(0f,-15f,0f);

    protected float iPhoneXCamSize = 5.7f;

	protected int currentLevel = 0;

    protected int grabbed = 0;

	public PlayerVals playerVals;

    /// <summary>
    /// Coin price of a random hero in unlockRandomHero. It is held as an anti-cheat obscured int
    /// and cast to int wherever it is compared or deducted.
    /// </summary>
    protected ObscuredInt prizeForHero = 100;

    protected float baseSongBitTimeout = 0.24f;

    protected Vector3 unlockedScale = new Vector3(1f, 1f, 1f);

    /// <summary>
    /// Layer indices as numbered in the project's layer settings. Changing them here does not
    /// rename or move the layers.
    /// </summary>
    public static int STAR_LAYER = 12;
    public static int GROUND_LAYER = 8;

    public Camera gameCamera;
    public SceneCamera sceneCamera;

    public List<Juggler> jugglers; 

    /// <summary>
    /// Shared scratch buffer for formatTime. It is replaced on every call, so it holds nothing
    /// between calls.
    /// </summary>
    protected static StringBuilder stringBuild;

    public Purchaser purchaser;

    public BRARIVEL.FaceGuess.Systems.Notifications notifs;

    public LocalsManager localsManager;

    private void Awake()
    {
        // Publishes the singleton before any Start runs, so other components can use
        // GameEngine.instance from their own Start.
        instance = this;
		Application.targetFrameRate = 60;
        // Keeps only the handler that matches the device. Keeping both on a touch device could
        // read the same press twice.
        if (Input.multiTouchEnabled)
        {
            inputHandlers.Remove(mouseHandler);
        }
        else
        {
            inputHandlers.Remove(multiHandler);
        }

        // Runs in Awake so the camera size and UI layout are adjusted before the first frame is
        // drawn.
        checkIPhoneX();

        NPBinding.Utility.RateMyApp.Delegate = this;
    }

    /// <summary>
    /// Hero picked by unlockRandomHero. onRandomizeEnd grants it once the randomize animation has
    /// finished.
    /// </summary>
    protected int unlockedId;

    public Transform unlockedFromGift;

    /// <summary>
    /// Non-null only between unlockFromGift and backFromGift. It tells backFromGift to open the
    /// shop instead of returning to the previous screen.
    /// </summary>
    private GameObject giftHero = null;

    /// <summary>
    /// Screen that was active when a free gift was claimed. backFromGift uses it to decide whether
    /// to go back to the start screen or the end screen.
    /// </summary>
    protected GameScreen prevScreen = GameScreen.START_SCREEN;

    /// <summary>
    /// Set once a continue is taken and cleared by playLevel. In endless mode canContinue uses it
    /// to allow only one continue per run.
    /// </summary>
    protected bool continued = false;

    /// <summary>
    /// Time scale saved by handlePause, so resume restores the speed that was in effect rather than
    /// forcing 1.
    /// </summary>
    protected float pausedTimeScale = 1f;

	//advert functions
	
	public AdvertsManager adsManager;
	
	/// <summary>
	/// Set just before a rewarded video is shown. It tells onVideoDone and onVideoFailed which
	/// reward or fallback applies, since both videos share one callback pair.
	/// </summary>
	private VideoType currentVideoType;

    /// <summary>
    /// Hides the double button once a video starts, so the bonus can't be requested twice. The
    /// extra coins are added later by onVideoDone, using lastGiftValue from claimFreeGift.
    /// </summary>
    public void doubleForVideo()
    {
        if (adsManager.hasVideo())
        {
            currentVideoType = VideoType.DOUBLE_GIFT;
            adsManager.showVideo();

            guiController.giftScreen.doubleButton.SetActive(false);
        }
        // Caching runs whether or not a video was available, so the next request has a chance of
        // finding one ready.
        adsManager.cacheVideo();
        
    }

	/// <summary>
	/// Registers the rewarded-video callbacks before anything is cached. Interstitials are only
	/// preloaded when the player still has ads.
	/// </summary>
	private void initAds()
	{
		adsManager.initialize();
		adsManager.setRewardedVideoCompleted(onVideoDone,onVideoFailed);
        if (playerVals.hasAds())
        {
            adsManager.cacheInterstitial();
        }
        adsManager.cacheVideo();
    }

    protected void handleScreenshot()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            // The second argument is Unity's supersize factor, so the saved image is three times
            // the screen resolution. screenNumber keeps successive shots from overwriting each
            // other.
            Application.CaptureScreenshot("Screenshot" + screenNumber + ".png", 3);
            screenNumber++;
        }
    }

    /// <summary>
    /// Maps the Escape key, which is the Android back button, to the in-game back action for each
    /// screen. On the start screen it quits, from the shop, map and end screens it goes home, in
    /// game it pauses, and on the pause screen it resumes. Other screens ignore the key.
    /// </summary>
    protected void handleBack()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (guiController.getCurrentScreen() == GameScreen.START_SCREEN)
            {
                Application.Quit();
            }
            else if (guiController.getCurrentScreen() == GameScreen.SHOP_SCREEN || 
                guiController.getCurrentScreen() == GameScreen.MAP_SCREEN ||
                guiController.getCurrentScreen() == GameScreen.END_SCREEN)
            {
                backHome();
            }
            else if (guiController.getCurrentScreen() == GameScreen.IN_GAME_SCREEN)
            {
                handlePause();
            }
            else if (guiController.getCurrentScreen() == GameScreen.PAUSE_SCREEN)
            {
                resume();
            }
        }
    }

    /// <summary>
    /// Video reward by type: a continue grants 10 coins and then resumes the level, a doubled gift
    /// grants lastGiftValue again, and any other video grants 20 coins. For example, a 35-coin free
    /// gift followed by a doubling video leaves the player 70 coins richer.
    /// </summary>
    private void onVideoDone(int ind)
    {
        if (currentVideoType == VideoType.CONTINUE)
        {
            increaseTotalStars(10);
            handleContinue();
        }
        else if (currentVideoType == VideoType.DOUBLE_GIFT)
        {
            increaseTotalStars(lastGiftValue);
        }
        else
        {
            increaseTotalStars(20);
        }
    }
  

	//end advert functions

    public void showVideoForStars()
    {
        if (adsManager.hasVideo())
        {
            currentVideoType = VideoType.COINS;
            adsManager.showVideo();
        }
        adsManager.cacheVideo();
    }

    public void showMoreStars()
    {
        if(purchaser.IsInitialized())
        { 
            playClick();
            guiController.showMoreStarsScreen();
        }
    }

	/// <summary>
	/// Music and sound switches go to the SoundEngine. The ads-tracking switch is sent to the ads
	/// SDK and also stored in PlayerVals so it is remembered.
	/// </summary>
	public void handleOptionSwitched(OptionType otype, bool setting)
	{
        if (otype == OptionType.MUSIC)
        {
            SoundEngine.getInstance().setMusic(setting);
        }
        else if (otype == OptionType.SOUND)
        {
            SoundEngine.getInstance().setSound(setting);
        }
		else if(otype == OptionType.ADS_TRACKING)
		{
			adsManager.setAdsTracking(setting);
			playerVals.setAdsTracking(setting);
		}
	}

    public void restorePurchases()
    {
        playClick();
        purchaser.RestorePurchases();
    }

    public void backFromMoreStars()
    {
        playClick();
        guiController.backFromMoreStars();
    }

    /// <summary>
    /// Only a failed continue video needs a fallback: the run ends as if the player had declined.
    /// Other failed videos just grant nothing.
    /// </summary>
    private void onVideoFailed(int ind)
    {
        if(currentVideoType == VideoType.CONTINUE)
        {
            handleGameOver();
        }
    }

    /// <summary>
    /// Linear search for the juggler whose id matches the stored selection. It returns null if no
    /// juggler in the list has that id, and initEnv passes that result straight on to
    /// Environment.init.
    /// </summary>
    public Juggler getCurrentJuggler()
    {        
        int jugId = playerVals.getCurrentJugglerId();

        for(int i=0;i<jugglers.Count;i++)
        {
            if (jugglers[i].jugglerId == jugId)
                return jugglers[i];
        }
        return null;
    }

    protected void checkIPhoneX()
    {
        // Treats any screen taller than about 1.89 times its width as a tall notched display. For
        // example, 2436x1125 gives 2.17 and matches, while 1920x1080 gives 1.78 and keeps the
        // default camera size.
        if ((float)Screen.height / (float)Screen.width > 1.8888888f)
        {
            guiController.prepareForIPhoneX();
            gameCamera.orthographicSize = iPhoneXCamSize;
        }
    }

    public Environment getEnvironment()
    {
        return environment;
    }

    /// <summary>
    /// Does nothing until PlayerVals says a gift is due. It credits the coins immediately, shows
    /// the gift screen and marks the gift as given, so pressing again before the next interval is
    /// ignored.
    /// </summary>
    public void claimFreeGift()
    {
        playClick();
        if (playerVals.shouldShowFreeGift())
        {
            // The end screen sits on a gameplay environment, so a menu environment is built first
            // for the gift screen.
            if (guiController.getCurrentScreen() == GameScreen.END_SCREEN)
            {
                initEnv(true);
            }

            prevScreen = guiController.getCurrentScreen();
            int addedMoney = getRandomMoneyToAdd();

            // On the very first gift, while heroes are still locked, the amount becomes -1 and no
            // coins are added. giftScreen.init receives that -1 instead of a coin amount.
            if (playerVals.getGiftsGiven() == 0)
            {
                if (jugglers.Count > playerVals.getUnlockedHeroes().Count)
                {
                    addedMoney = -1;
                }

                initEnv(true);
            }

            if (addedMoney > 0)
            {
                // Remembered so a later doubling video (see onVideoDone) grants the same amount
                // again. A hero gift stores 0, so doubling it adds nothing.
                lastGiftValue = addedMoney;
                playerVals.increaseTotalCoins(addedMoney);
            }
            else
            {
                lastGiftValue = 0;
            }

            guiController.showScreen(GameScreen.GIFT_SCREEN);

            guiController.giftScreen.init(addedMoney);

            playerVals.setFreeGiftGiven();

            SoundEngine.getInstance().playUIClip(UIClipType.NEW_LEVEL);
        }
    }

    public void updateTotalCoins()
    {
        guiController.updateStars(playerVals.getTotalCoins());
    }

    /// <summary>
    /// Adds a random bonus in steps of 5 to the base value. Random.value times 5, truncated, gives
    /// 0 to 4, so a base of 20 yields 20, 25, 30, 35 or 40. Random.value can return exactly 1.0,
    /// which gives the rare maximum of base plus 25.
    /// </summary>
    protected int getRandomMoneyToAdd()
    {
        int baseVal = playerVals.getFreeGiftBaseValue();
        return baseVal + (int)(UnityEngine.Random.value * 5) * 5;
    }

	/// <summary>
	/// The order matters: the SoundEngine needs PlayerVals before music plays, and initEnv must
	/// build a menu environment before guiController.init reads environment.levels and the ball
	/// prefab's miniature.
	/// </summary>
	void Start()
	{
        SoundEngine.getInstance().init(playerVals);
		
        currentLevel = 0;

		initEnv(true);

        guiController.init(environment.levels,environment.ballPrefab.GetComponent<Ball>().levelMiniature);

        guiController.showScreen(GameScreen.START_SCREEN);

        environment.juggler.hideScopes(true);

        guiController.updateStars(playerVals.getTotalCoins());

        SoundEngine.getInstance().playMusic(MusicType.DEFAULT);

        initLeaderboards();
		
		initAds();

        purchaser.init(this);
	}

    /// <summary>
    /// Only switches to the unlock screen. The actual unlock comes from playTurboUSD or
    /// playTurboForStars.
    /// </summary>
    public void tryUnlockTurboCircusMode()
    {
        guiController.showScreen(GameScreen.UNLOCK_TURBO);
        playClick();
    }

    public void playTurboUSD()
    {
       buyAllLevels();
    }

    protected void onTurboUnlocked(bool decrease)
    {
        playerVals.buyEndless(decrease);
        updateTotalCoins();
        handleStart();
    }

    /// <summary>
    /// Requires at least 99 coins. The spending itself happens in playerVals.buyEndless, which is
    /// passed true to decrease the balance.
    /// </summary>
    public void playTurboForStars()
    {
        if (playerVals.getTotalCoins() >= 99)
        {
            onTurboUnlocked(true);
        }
    }

    /// <summary>
    /// Called every frame while not playing. It shows a countdown until the next free gift, or the
    /// claim button once one is due.
    /// </summary>
    protected void updateRemainingTimeFreeGift()
    {
        if(!playerVals.shouldShowFreeGift())
        {
            guiController.updateRemainingTimeFreeGift(formatTime(playerVals.getRemainingTime()));
        }
        else
        {
            guiController.showFreeGifts();
        }
    }

    protected void initLeaderboards()
    { 
        LeaderboardsAccessor.instance.initialize(LeaderboardsAccessor.instance.getLeaderboardName(LeaderboardType.SCORE),onLoadedScores,onFriendsLoaded);
        LeaderboardsAccessor.instance.authenticate(true);
    }

    private void onLoadedScores(string lead, long val)
    {
    }

    protected void onFriendsLoaded(UnityEngine.SocialPlatforms.ILeaderboard board)
    {
    }

    public void openSettings()
    {
        playClick();
        guiController.showOptions();
    }

    /// <summary>
    /// The playing check makes a second loss report in the same run a no-op. The lost jingle is
    /// delayed 0.3 s, and the continue screen 0.7 s, so the loss animation can be seen first.
    /// </summary>
    public void handleLost()
    {
        if (playing)
        {
            Debug.Log("Handel lost " + Time.time);
            losted = true;
            playing = false;
            lostTime = Time.time;
            SoundEngine.getInstance().stopMusic();
            SoundEngine.getInstance().playSpecialEffect(SpecialEffect.LOST);
            StartCoroutine(scheduledPlayLost(0.3f));

            if (canContinue())
            {
                StartCoroutine(scheduledShowContinue(0.7f));
            }
            else
            {
                handleGameOver(0.5f);
            }
        }
    }


    /// <summary>
    /// Each achievement is checked live against PlayerVals. The two level badges look only at the
    /// normal level set: LEVELS_10 is satisfied once normal level 10 is unlocked. Unknown types
    /// report false.
    /// </summary>
    public bool isPucharUnlocked(PucharType pt)
    {
        if (pt == PucharType.TOTAL_1000)
        {
            return playerVals.getTotalJumps() >= 1000;
        }
        else if (pt == PucharType.TOTAL_10000)
        {
            return playerVals.getTotalJumps() >= 10000; 
        }else if (pt == PucharType.TOTAL_50000)
        {
            return playerVals.getTotalJumps() >= 50000;
        }
        else if (pt == PucharType.BEST_100)
        {
            return playerVals.getBestScore() >= 100;
        }
        else if (pt == PucharType.BEST_50)
        {
            return playerVals.getBestScore() >= 50;
        }else if (pt == PucharType.BEST_300)
        {
            return playerVals.getBestScore() >= 300;
        }else if (pt == PucharType.ALL_CHARACTERS)
        {
            return !hasJugglersToUnlock();
        }
        else if (pt == PucharType.LEVELS_10)
        {
            return playerVals.isLevelUnlocked(10,true);
        }
        else if (pt == PucharType.LEVELS_20)
        {
            return playerVals.isLevelUnlocked(20, true);
        }
        return false;
    }

    public void showPuchars()
    {
        guiController.showScreen(GameScreen.PUCHAR_SCREEN);
    }

    /// <summary>
    /// Freezes the environment straight away but shows the continue screen only after the delay.
    /// The factor passed on is the share of the level's target still missing: a score of 30 against
    /// a target of 40 gives 0.25.
    /// </summary>
    private IEnumerator scheduledShowContinue(float t) {
        environment.handleLost();
        environment.stop();
        environment.hideScopes(false);
        yield return new WaitForSeconds(t);
        guiController.showContinue();

        // On the last level there is no next level, so the current one is shown as the target.
        int nextL = currentLevel + 1;
        if (nextL > environment.levels.Length - 1)
        {
            nextL = currentLevel;
        }
        int score = environment.getScore();
        float factor = 1 - (float)score / (float)environment.getCurrentRequiredScore();

        guiController.continueScreen.init(currentLevel, nextL, factor, score);

    }

    /// <summary>
    /// Resumes the same environment instead of rebuilding it, so score and progress carry over.
    /// continued is set so endless mode offers no second continue.
    /// </summary>
    protected void handleContinue()
    {
        guiController.showScreen(GameScreen.IN_GAME_SCREEN);
        playing = true;
        continued = true;
        SoundEngine.getInstance().playMusic(MusicType.LEVEL1);
        environment.handleContinue();
    }

    /// <summary>
    /// The continue screen is paused so its countdown does not end the game while the video plays.
    /// </summary>
    public void continueForVide()
    {
        if (adsManager.hasVideo())
        {
            playClick();
            
            guiController.continueScreen.pause();
            
            currentVideoType = VideoType.CONTINUE;
            adsManager.showVideo();
        }
        adsManager.cacheVideo();
    }

    /// <summary>
    /// Costs 20 coins, the same threshold canContinue uses. Without enough coins the press is
    /// ignored and the continue screen stays up.
    /// </summary>
    public void continueForStars()
    {
        if (playerVals.getTotalCoins() >= 20)
        {
            playClick();
            playerVals.decreaseCoins(20);
            updateTotalCoins();
            handleContinue();
        }
    }

    public void continueForFree()
    {
        playClick();
        handleContinue();
    }

    public void closeContinue()
    {
        handleContinueEnded();
    }

    public void handleContinueEnded()
    {
        handleGameOver(0f);
    }

    /// <summary>
    /// Stores the current time scale and then sets it to 0, which stops WaitForSeconds coroutines
    /// and physics until resume puts it back.
    /// </summary>
    public void handlePause()
    {
        if (!playing)
            return;
        playing = false;
        pausedTimeScale = Time.timeScale;
        Time.timeScale = 0;
        guiController.showScreen(GameScreen.PAUSE_SCREEN);
    }

    public void resume()
    {
        playing = true;
        guiController.showScreen(GameScreen.IN_GAME_SCREEN);
        Time.timeScale = pausedTimeScale;
    }

    public void exitGame()
    {
        playing = false;
        SoundEngine.getInstance().stopMusic();
        backHome();
    }

    public bool isEndlessUnlocked()
    {
        // Endless mode opens either by finishing the normal level set or by the separate unlock
        // recorded in PlayerVals.
        return allLevelsPassed() || playerVals.isEndlessUnlocked();
    }

    protected bool allLevelsPassed()
    {
        // Uses level 20 of the normal set as the mark of having passed them all.
        return playerVals.isLevelUnlocked(20, true);
    }

    public bool hasNormalLevels()
    {
        return normalLevels;
    }

    /// <summary>
    /// Both level-set switches reset to level 0 and rebuild the menu environment with the new flag
    /// before refreshing the map. That order lets initLevels read the level list that belongs to
    /// the chosen set.
    /// </summary>
    public void showNormalLevels()
    {
        currentLevel = 0;
        normalLevels = true;
        initEnv(true);
        guiController.initLevels(environment.levels, environment.ballPrefab.GetComponent<Ball>().levelMiniature, normalLevels);
    }

    public void showExtremeLevels()
    {
        currentLevel = 0;
        normalLevels = false;
        initEnv(true);
        guiController.initLevels(environment.levels, environment.ballPrefab.GetComponent<Ball>().levelMiniature, normalLevels);
    }

    protected bool normalLevels = true;

    /// <summary>
    /// A continue needs a way to pay, either a ready video or 20 coins. In endless mode it is also
    /// refused after the first continue of the run, while in level mode it can be taken any number
    /// of times.
    /// </summary>
    protected bool canContinue()
    {
        return (adsManager.hasVideo() || playerVals.getTotalCoins() >= 20) && (!environment.isEndless() || !continued);
    }

    public bool canBuyNewHero()
    {
        return playerVals.getTotalCoins() >= (int)prizeForHero && hasJugglersToUnlock();
    }

    /// <summary>
    /// The score is read before environment.handleLost runs, so the end screen shows the score as
    /// it was at the moment of loss. In endless mode a better score becomes the new best and is
    /// submitted to the leaderboard. Hits from the run are always added to the lifetime jump total,
    /// and an interstitial may follow for players who still have ads.
    /// </summary>
    protected void handleGameOver(float timeout = 0.5f)
    {
        int score = environment.getScore();
        environment.handleLost();
        environment.stop();
        environment.hideScopes(false);

        int nextL = currentLevel + 1;
        if (nextL > environment.levels.Length - 1)
        {
            nextL = currentLevel;
        }

        // Same share-missing value the continue screen uses, for the end screen's progress
        // display.
        float factorToNext = 1 - (float)score / (float)environment.getCurrentRequiredScore();

        if(environment.isEndless())
        {
            if(environment.getScore() > playerVals.getBestScore())
            {
                playerVals.setBestScore(environment.getScore());
            }
            LeaderboardsAccessor.instance.submitScore(LeaderboardType.SCORE, playerVals.getBestScore());
        }

        guiController.showGameOver(score, currentLevel, nextL, factorToNext,environment.getStars(),environment.isEndless(),timeout);

        SoundEngine.getInstance().playUIClip(UIClipType.DISSAPOINTMENT);

        playerVals.increaseTotalJumps(environment.getHits());
        int totalJumps = playerVals.getTotalJumps();

        LeaderboardsAccessor.instance.submitScore(LeaderboardType.THROWS, totalJumps);

        guiController.updateStars(playerVals.getTotalCoins());

        if(playerVals.hasAds())
        {
            adsManager.showInterstitialIfNeeded();
            adsManager.cacheInterstitial();
        }
    }

  

    /// <summary>
    /// Compares counts only. It assumes every unlocked id belongs to a juggler in the list.
    /// </summary>
    public bool hasJugglersToUnlock()
    {
        return jugglers.Count > playerVals.getUnlockedHeroes().Count;
    }

    /// <summary>
    /// Needs at least two jugglers. Index 1 is the fallback, and the scan from index 2 takes the
    /// first star-unlockable juggler that is still locked. If none is found, juggler 1 is granted.
    /// It also records giftHero so backFromGift goes on to the shop.
    /// </summary>
    public void unlockFromGift()
    {
        List<int> unlsIds = playerVals.getUnlockedHeroes();

        Juggler juggler = jugglers[1];

        for (int i = 2; i < jugglers.Count; i++)
        {
            if (jugglers[i].unlockedByStars)
            {
                if (!unlsIds.Contains(jugglers[i].jugglerId))
                {
                    juggler = jugglers[i];
                    break;
                }
            }
        }

        playerVals.unlockHero(juggler.jugglerId);

        guiController.shop.focusJuggler(juggler.jugglerId);

        Vector3 endScale = getEnvironment().getUIJugglerScale();

        getEnvironment().juggler.transform.DOScale(endScale, 0.2f);

        giftHero = getEnvironment().juggler.gameObject;
        
        environment.showScenery();

        StartCoroutine(scheduledPunchJuggler(0.3f));

        if (!hasJugglersToUnlock())
        {
            LeaderboardsAccessor.instance.unlockAchievement(AchievementType.ALL_CHARACTERS);
        }
    }

    /// <summary>
    /// Punches the scale only after the 0.2 s grow tween from unlockFromGift has finished, so the
    /// two tweens don't overlap.
    /// </summary>
    private IEnumerator scheduledPunchJuggler(float t)
    {
        yield return new WaitForSeconds(t);
        getEnvironment().juggler.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0f), 0.8f, 4);
    }

    /// <summary>
    /// Only star-unlockable heroes that are still locked are candidates. With none left the call
    /// does nothing, and without enough coins it opens the coin shop. Coins are taken here, but the
    /// hero is granted later in onRandomizeEnd, after the randomize animation.
    /// </summary>
    public void unlockRandomHero()
    {
        List<int> unlsIds = playerVals.getUnlockedHeroes();

        List<int> jugIds = new List<int>();

        for (int i = 0; i < jugglers.Count; i++)
        {
            if (jugglers[i].unlockedByStars)
            {
                if (!unlsIds.Contains(jugglers[i].jugglerId))
                {
                    jugIds.Add(jugglers[i].jugglerId);
                }
            }
        }

        Debug.Log("To unlock : " + jugIds.Count);
        if (jugIds.Count > 0)
        {
            if (playerVals.getTotalCoins() >= (int)prizeForHero)
            {
                playerVals.decreaseCoins((int)prizeForHero);

                // Index in [0, Count): the rare Random.value of exactly 1.0 is clamped to the last.
                int randomInd = Mathf.Min((int)(UnityEngine.Random.value * jugIds.Count), jugIds.Count - 1);

                playClick();
                Debug.Log("Unlocking player " + Time.time + " " + jugIds[randomInd]);
                unlockedId = jugIds[randomInd];

                guiController.showRandomize(true);
            }
            else
            {
                showMoreStars();
            }
        }
    }

    /// <summary>
    /// Completes unlockRandomHero: grants the stored hero, refreshes the shop and balance, and
    /// plays the reward sounds. Once more than three heroes are unlocked it asks for a rating, but
    /// only if the shop screen is still showing 0.7 s later.
    /// </summary>
    public void onRandomizeEnd()
    {
        playerVals.unlockHero(unlockedId);
        guiController.shop.updateNextHeroSign();
        guiController.shop.focusJuggler(unlockedId);
        guiController.updateStars(playerVals.getTotalCoins());
        SoundEngine.getInstance().playSpecialEffect(SpecialEffect.UNLOCKED);
        SoundEngine.getInstance().playUIClip(UIClipType.NEW_LEVEL);
        StartCoroutine(scheduledHideRandomize(0.5f));

        if (!hasJugglersToUnlock())
        {
            LeaderboardsAccessor.instance.unlockAchievement(AchievementType.ALL_CHARACTERS);
        }

        if(playerVals.getUnlockedHeroes().Count > 3)
        {
            StartCoroutine(scheduledShowRate(0.7f, GameScreen.SHOP_SCREEN));
        }
    }

    private IEnumerator scheduledHideRandomize(float time)
    {
        yield return new WaitForSeconds(time);
            guiController.showRandomize(false);
            SoundEngine.getInstance().playPlayerEffect(PlayerEffect.APPLAUSE);
    }

    protected int screenNumber = 1;

    public void playClick()
    {
        SoundEngine.getInstance().playUIClip(UIClipType.CLICK);
    }

    /// <summary>
    /// Saves the selection and moves to the level map.
    /// </summary>
    public void handleJugglerSelected(Juggler jug)
    {
        playerVals.setCurrentJuggler(jug.jugglerId);
        handleStart();
    }

    private IEnumerator scheduledPlayLost(float t)
    {
        yield return new WaitForSeconds(t);
        SoundEngine.getInstance().playEffectClip(GameplayEffect.LOST);
    }

    /// <summary>
    /// Locked levels only play the click, with no other response.
    /// </summary>
    public void handleLevelPressed(int lev)
    {
        Debug.Log("Get level" + playerVals.getLevel(normalLevels) + " " + lev);
        if(playerVals.isLevelUnlocked(lev,normalLevels))
        {
            playLevel(lev);   
        }
        playClick();
    }

    public void handleStart()
    {
        guiController.showScreen(GameScreen.MAP_SCREEN);
        playClick();
    }

    /// <summary>
    /// Resets the per-run continue flag and sets currentLevel before initEnv, because initEnv
    /// builds the level from currentLevel. A level of -1, passed by playEndless, starts endless
    /// mode.
    /// </summary>
    protected void playLevel(int lev)
    {
        continued = false;
        guiController.showScreen(GameScreen.IN_GAME_SCREEN);
        currentLevel = lev;
        playing = true;
        SoundEngine.getInstance().playMusic(MusicType.LEVEL1);
        initEnv(false);
    }
    
    /// <summary>
    /// In endless mode the jingle still plays, but no level banner is shown.
    /// </summary>
    public void handleNewLevel(int level)
    {
        SoundEngine.getInstance().playUIClip(UIClipType.NEW_LEVEL);
        if (!environment.isEndless())
        {
            guiController.showNewLevel(level);
        }
    }

	/// <summary>
	/// Hint code for the in-game screen: 1 before the first hit, 2 after exactly one hit, and 0
	/// once more hits are made or when no level is running.
	/// </summary>
	public int needShowPalec()
	{
		if(playing)
		{
			if(environment.getHits() == 0)
			{
				return 1;
			}
			
			if(environment.getHits() == 1)
			{
				return 2;
			}
		}
		return 0;
	}

    /// <summary>
    /// Callers must set currentLevel and normalLevels first, because init reads both. forUI builds
    /// the non-playable backdrop used by menus. The loss flag and grab counter are reset for the
    /// new environment.
    /// </summary>
    public void initEnv(bool forUI = false)
    {
        if(environment != null)
            Destroy(environment.gameObject);

        GameObject env = Instantiate(envPrefab);
        environment = env.GetComponent<Environment>();
        environment.init(currentLevel, currentMode,getCurrentJuggler(), forUI,normalLevels);
        updateScore(environment.getScore());
        guiController.showNewLevel(currentLevel);
        losted = false;
        grabbed = 0;
    }

    /// <summary>
    /// When the count reaches the environment's target, the completion screen is scheduled.
    /// scheduledShowCompleted only acts if the environment is finished and not yet done, so
    /// scheduling it from here and from handleLevelCompleted still shows it once.
    /// </summary>
    public void ballGrabbed(Ball bl)
    {
        Debug.Log("Ball grabbed " + Time.time);
        grabbed++;
        SoundEngine.getInstance().playUIClip(UIClipType.GRAB);

        if(grabbed == environment.getBallsToGrab())
        {
            StartCoroutine(scheduledShowCompleted(0.5f,currentLevel));
        }
    }

    /// <summary>
    /// After a gift hero it opens the shop to show the new juggler. Otherwise it returns to
    /// wherever claimFreeGift was pressed from.
    /// </summary>
    public void backFromGift()
    {
        if(giftHero != null)
        {
            openShop();
            giftHero = null;
        }
       else if (prevScreen == GameScreen.START_SCREEN)
        {
            backHome();
        }
        else
        {
            guiController.showScreen(GameScreen.END_SCREEN);
        }
    }

    /// <summary>
    /// Swaps the displayed juggler in the menu environment. The first ball is parented to it so the
    /// ball moves with the juggler, and locked heroes are marked so the display can show them as
    /// locked.
    /// </summary>
    public void onJugglerShown(Juggler jug, bool scale = false)
    {
        environment.createJuggler(jug.gameObject,true);

        environment.hideScopes(true);

        environment.currentBalls[0].transform.parent = environment.juggler.transform;
        
        if (!playerVals.isJugglerUnlocked(jug.jugglerId))
        {
            environment.juggler.setLocked();
        }
    }

    /// <summary>
    /// Stops play, records the level on the leaderboard and adds the run's hits to the lifetime
    /// total. Stored progress is only ever raised: finishing level 2 with progress 5 leaves it at
    /// 5, while progress 2 becomes 3. The completion screen follows after 3 s so the applause and
    /// balls-to-goal animation can play.
    /// </summary>
    public void handleLevelCompleted(int level)
    {
        playing = false;
        environment.stop();
        environment.setBallsToDest();
        SoundEngine.getInstance().stopMusic();
        SoundEngine.getInstance().playEffectClip(GameplayEffect.NEXT_LEVEL);

        int curlevel = playerVals.getLevel(normalLevels);

        LeaderboardType ltype = LeaderboardType.LEVELS;
        if(!normalLevels)
        {
            ltype = LeaderboardType.MASTER_LEVELS;
        }

        LeaderboardsAccessor.instance.submitScore(ltype, currentLevel);

        playerVals.increaseTotalJumps(environment.getHits());
        int totalJumps = playerVals.getTotalJumps();

        LeaderboardsAccessor.instance.submitScore(LeaderboardType.THROWS, totalJumps);

        if (curlevel < currentLevel + 1)
        {
            playerVals.setLevel(currentLevel + 1, normalLevels);
        }
        submitLevelAchievement(currentLevel, normalLevels);

        guiController.inGameScreen.showLevelCompleted();
        SoundEngine.getInstance().playPlayerEffect(PlayerEffect.APPLAUSE);
        environment.setFinished();
        StartCoroutine(scheduledShowCompleted(3f, level));
    }

    /// <summary>
    /// Level indices are zero-based, so 0, 4, 9 and 19 are the first, fifth, tenth and twentieth
    /// levels. The master set has no first-level achievement.
    /// </summary>
    protected void submitLevelAchievement(int lev,bool normal)
    {
        if (normal)
        {
            if (lev == 0)
            {
                LeaderboardsAccessor.instance.unlockAchievement(AchievementType.FIRST_LEVEL);
            }else if(lev == 4)
            {
                LeaderboardsAccessor.instance.unlockAchievement(AchievementType.NORMAL_LEVELS_5);
            }else if(lev == 9)
            {
                LeaderboardsAccessor.instance.unlockAchievement(AchievementType.NORMAL_LEVELS_10);
            }else if(lev == 19)
            {
                LeaderboardsAccessor.instance.unlockAchievement(AchievementType.NORMAL_LEVELS_20);
            }
        }
        else if(lev == 4)
        {
            LeaderboardsAccessor.instance.unlockAchievement(AchievementType.MASTER_LEVELS_5);
        }else if(lev == 9)
        {
            LeaderboardsAccessor.instance.unlockAchievement(AchievementType.MASTER_LEVELS_10);
        }else if(lev == 19)
        {
            LeaderboardsAccessor.instance.unlockAchievement(AchievementType.MASTER_LEVELS_20);
        }
    }
    
    /// <summary>
    /// The rating dialog is skipped if the player has left the given screen before the delay ends.
    /// </summary>
    private IEnumerator scheduledShowRate(float time,GameScreen gameScr)
    {
        yield return new WaitForSeconds(time);
        if(guiController.getCurrentScreen() == gameScr)
        {
            NPBinding.Utility.RateMyApp.AskForReview();
        }
    }

    /// <summary>
    /// Acts only once per environment: the done flag set here blocks any second scheduled call. The
    /// next level's preview image comes from that level's own miniature, or else from its first
    /// ball prefab, or else from the default ball. The last level gets no preview and last is set
    /// to true.
    /// </summary>
    private IEnumerator scheduledShowCompleted(float time,int level)
    {
        yield return new WaitForSeconds(time);
        if (!environment.isDone() && !playing && environment.isFinished())
        {
            environment.setDone();
            bool last = false;
            GameObject nextMiniature = null;
            if(level < environment.levels.Length - 1)
            {
                last = false;
                nextMiniature = environment.ballPrefab.GetComponent<Ball>().levelMiniature;
                LevelData nextlev = environment.levels[level + 1];
                if(nextlev.levelMiniature != null)
                {
                    nextMiniature = nextlev.levelMiniature;
                }
                else
                {
                if (nextlev.ballPrefabs.Count > 0)
                {
                    Ball nextb = nextlev.ballPrefabs[0].GetComponent<Ball>();
                    if (nextb.levelMiniature != null)
                    {
                        nextMiniature = nextb.levelMiniature;
                    }
                }
            }
            }
            else
            {
                last = true;
            }
            Debug.Log("Showing end " + Time.time);
            guiController.showLevelCompleted(level, nextMiniature, environment.getStars(),last,environment.isNormal());
            guiController.updateStars(playerVals.getTotalCoins());

            // After level 3 and after every sixth level from 6 on, a rating is offered. Other
            // levels above 3 may show an interstitial. Levels 1 and 2 schedule a notification if
            // none is pending, and level 0 triggers nothing.
            if (level == 3)
            {
                StartCoroutine(scheduledShowRate(0.7f, GameScreen.LEVEL_COMPLETED));
            }
            else if (level > 3)
            {
                if (level % 6 == 0)
                {
                    StartCoroutine(scheduledShowRate(0.7f, GameScreen.LEVEL_COMPLETED));
                }
                else 
                {
                    if(playerVals.hasAds())
                    { 
                        adsManager.showInterstitialIfNeeded();
                        adsManager.cacheInterstitial();
                    }
                }
            }
            else if (level > 0 && !notifs.HasScheduled())
            {
                StartCoroutine(scheduledShowNotification(0.7f));
            }
            
        }
    }

    private IEnumerator scheduledShowNotification(float time)
    {
        yield return new WaitForSeconds(time);
        notifs.ScheduleNotification();
    }

    public void onStarCollected()
    {
        environment.increaseStars(1);
        SoundEngine.getInstance().playSpecialEffect(SpecialEffect.COIN);
    }

    /// <summary>
    /// Persists the coins and refreshes the balance display in one step. The video rewards use it
    /// for that reason.
    /// </summary>
    public void increaseTotalStars(int num)
    {
        playerVals.increaseTotalCoins(num);
        guiController.updateStars(playerVals.getTotalCoins());
    }
    
    /// <summary>
    /// Moves on to the next level when there is one, and otherwise returns to the level map.
    /// </summary>
    public void prepareNextLevel()
    {
        if (currentLevel + 1 < environment.levels.Length)
        {
            currentLevel = currentLevel + 1;
            
            playLevel(currentLevel);
        }
        else
        {
            handleStart();
        }

        playClick();
    }

    /// <summary>
    /// Input is polled before the back key, and the free-gift countdown only updates outside a
    /// level.
    /// </summary>
    void Update()
    {
        handleInput();

        if (!playing)
        {
            updateRemainingTimeFreeGift();
        }

        handleBack();
    }

    public void updateScore(int scr)
    {
        guiController.updateScore(scr);
    }

    /// <summary>
    /// Every remaining handler is polled. Each press is ignored unless a level is running.
    /// </summary>
    protected void handleInput()
    {
        
        for (int i = 0; i < inputHandlers.Count; i++)
        {
            if (inputHandlers[i].leftPressed() && playing)
            {
				environment.handleLeft();
            }

            if (inputHandlers[i].rightPressed() && playing)
            {
                environment.handleRight();
            }
        }
    }

    public void playEndless()
    {
        playLevel(-1);
        playClick();
    }

    /// <summary>
    /// A gameplay environment is replaced by a menu one. A menu environment is rebuilt only if the
    /// selected juggler changed, for example in the shop. Music restarts if it was stopped by a
    /// loss or a level end.
    /// </summary>
    public void backHome()
    {   
        if (!environment.isUI())
        {
            initEnv(true);
            environment.juggler.hideScopes(true);
        }
        else
        {
            int newCurrentJugglerId = playerVals.getCurrentJugglerId();

            if (environment.juggler.jugglerId != newCurrentJugglerId)
            {
                initEnv(true);
                environment.juggler.hideScopes(true);
            }
        }

        if (SoundEngine.getInstance().isMusicStopped())
        {
            SoundEngine.getInstance().playMusic(MusicType.DEFAULT);
        }
        
        guiController.showScreen(GameScreen.START_SCREEN);

		playClick();
    }

    public void showPalec(bool left)
    {
        guiController.inGameScreen.showPalec(left);
    }

    public void hidePalec(bool left)
    {
        guiController.inGameScreen.hidePalec(left);
    }

    public bool isPalecVisible(bool left)
    {
        return guiController.inGameScreen.isPalecVisible(left);
    }

    /// <summary>
    /// Rebuilds a menu environment when arriving from gameplay, so the shop has a juggler to
    /// display.
    /// </summary>
    public void openShop()
    {
        playClick();

        if (!environment.isUI())
        {
            initEnv(true);
            environment.juggler.hideScopes(true);
        }

        if (SoundEngine.getInstance().isMusicStopped())
        {
            SoundEngine.getInstance().playMusic(MusicType.DEFAULT);
        }

        guiController.showScreen(GameScreen.SHOP_SCREEN);
    }

    public void openLeaderboards()
    {
        LeaderboardsAccessor.instance.showLeaderboards();
    }
  
    /// <summary>
    /// Product ids are the juggler prefix followed by the hero id. Heroes that are already unlocked
    /// and an uninitialised purchaser are both ignored.
    /// </summary>
    public void unlockCurrentHeroByPurchase()
    {
        if (!playerVals.isJugglerUnlocked(environment.juggler.jugglerId))
		{
			if(purchaser.IsInitialized())
				purchaser.buyNonConsumable(Purchaser.jugglerHeroPrefix + environment.juggler.jugglerId);
		}
    }

    public void unlockCurrentHeroByLike()
    {
        if (!playerVals.isJugglerUnlocked(environment.juggler.jugglerId))
        {
            likeGame();
        }
    }

    /// <summary>
    /// Purchase callback for consumable coin packs. It credits the amount and updates the display.
    /// </summary>
    public void onMoneyAdded(int val)
    {
        playerVals.increaseTotalCoins(val);
        updateTotalCoins();
    }

    /// <summary>
    /// Shared by store purchases and the like reward. It also awards the all-characters achievement
    /// when this was the last locked hero.
    /// </summary>
    public void onHeroPurchased(int heroid)
    {
        playerVals.unlockHero(heroid);
        guiController.shop.focusJuggler(heroid);

        SoundEngine.getInstance().playSpecialEffect(SpecialEffect.UNLOCKED);

        if(!hasJugglersToUnlock())
        {
            LeaderboardsAccessor.instance.unlockAchievement(AchievementType.ALL_CHARACTERS);
        }
    }

    public void removeAds()
    {
        if (purchaser.IsInitialized())
        {
            purchaser.buyNonConsumable(ProductsNonConsumable.REMOVE_ADS);
        }
    }

    public void buyAllLevels()
    {
        if(purchaser.IsInitialized())
        {
            purchaser.buyNonConsumable(ProductsNonConsumable.ALL_LEVELS);
        }
    }

    public bool hasAllLevels()
    {
        // && binds tighter than ||, so this reads as (normal level 20 unlocked and master level 20
        // unlocked) or the all-levels purchase flag.
        return playerVals.isLevelUnlocked(20, true) && playerVals.isLevelUnlocked(20, false) || (bool)playerVals.allLevelesUnlocked;
    }
    
    /// <summary>
    /// Purchase callback. After an all-levels purchase made from the turbo unlock screen, it goes
    /// straight to the level map.
    /// </summary>
    public void onNonConsumablePurchased(ProductsNonConsumable product,int index,string ident = "")
    {
        if (product == ProductsNonConsumable.ALL_LEVELS)
        {
            playerVals.setAllLevelsUnlocked();
            guiController.mapScreen.update();
            guiController.hideAllLevels();
            if (guiController.getCurrentScreen() == GameScreen.UNLOCK_TURBO)
            {
                handleStart();
            }
        }
        else if (product == ProductsNonConsumable.REMOVE_ADS)
        {
            playerVals.setAdsRemoved();
            guiController.hideNoAds();
        }
    }

    public void onPurchaseFail(string mess)
    {
        Debug.Log("Purchase failed! " + mess);
    }

    public void onInAppsInitialised()
    {
        Debug.Log("Purchaes inited!");
        guiController.setOnPurchasesReady();
    }

    public void onPurchasesRestored()
    {
        Debug.Log("Purchases restored!");
    }

    public void onPurchasesRestoredFailed()
    {
        Debug.Log("Purchases restore failed!");
    }

    public void restart()
    {
        playLevel(currentLevel);
        playClick();
    }

    /// <summary>
    /// Ignores restarts requested within 0.5 s of a loss.
    /// </summary>
    protected void checkRestart()
    {
        if ((Time.time - lostTime) > 0.5f)
        {
            restart();
        }
    }

    /// <summary>
    /// Opens the app page when the named package is installed, and otherwise opens the web page.
    /// </summary>
    public void showFacebook()
    {
        if(checkPackageAppIsPresent("com.facebook.katana"))
        {
            StartCoroutine(OpenFacebookPage());
        }
        else
        {
            Application.OpenURL(facebookUrl);
        }
    }


    /// <summary>
    /// Uses Android JNI calls to walk the installed package list and compare each name exactly. It
    /// only works on Android.
    /// </summary>
    private bool checkPackageAppIsPresent (string package) 
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject installedPackages = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
 
        int numInstalledPackages = installedPackages.Call<int>("size");
 
        for (int i = 0; i < numInstalledPackages; i++) {
            AndroidJavaObject PackageInfo = installedPackages.Call<AndroidJavaObject>("get", i);
            string currentPackage = PackageInfo.Get<string>("packageName");
            if(currentPackage.CompareTo(package) == 0)
            {
                return true;
            }
 
        }
 
       return false;
    }

    /// <summary>
    /// Set by OnApplicationPause. OpenFacebookPage uses it after its one-second wait to tell
    /// whether the app link actually took the player out of the game.
    /// </summary>
    private bool leftApp;
  
    protected string facebookUrl = "https://www.facebook.com/example.game";
    protected string facebookApp = "fb://profile/000000000000000";

    private IEnumerator OpenFacebookPage()
	{
		bool hadException = false;
		leftApp = false;
		try{
			Application.OpenURL(facebookApp);
		}catch
		{
			hadException = true;
		}
		  
		// Wait a sec to make sure the app had a chance to pause our game (kind of optional)
		yield return new WaitForSeconds (1f);
		// If the URL call threw, or the game was never paused within the second, the app did not
		// open and the web page is used instead.
		if(hadException)
		{
			Application.OpenURL(facebookUrl);
		}
		else
        { 
			if (leftApp) {
				// Worked! Reset the bool.
				leftApp = false;
			} else {
				// App did not open. Load the website.
				Application.OpenURL(facebookUrl);
			}
		}
	}

    private void OnApplicationPause()
    {
        leftApp = true;
    }

    /// <summary>
    /// Only flags the reward. The hero is granted when focus returns (see OnApplicationFocus).
    /// </summary>
    public void likeGame()
    {
        unlockFacebook = true;
        showFacebook();
    }

    /// <summary>
    /// Grants hero id 18 unless it is already unlocked, so repeated likes never grant it twice.
    /// </summary>
    protected IEnumerator scheduledUnlockFB(float t)
    {
        yield return new WaitForSeconds(t);
        if (!playerVals.isJugglerUnlocked(18))
        {
            onHeroPurchased(18);
        }
    }

    private bool unlockFacebook = false;

	/// <summary>
	/// Fires when the player comes back from the like page. Clearing the flag first means one like
	/// gives one scheduled unlock.
	/// </summary>
	protected void OnApplicationFocus(bool hasFocus)
	{
       
        if(hasFocus && unlockFacebook)
        {
            unlockFacebook = false;
            StartCoroutine(scheduledUnlockFB(0.7f));
        }
	}

    /// <summary>
    /// Always lets the plugin show its rating dialog. The timing is controlled by
    /// scheduledShowRate.
    /// </summary>
    public bool CanShowRateMyAppDialog()
    {
        return true;
    }

    public void OnBeforeShowingRateMyAppDialog()
    {

    }

    protected int lastGiftValue = 0;

    /// <summary>
    /// The shared level number is one-based, so finishing index 2 shares level 3. The share call
    /// waits 0.5 s so the share overlay can appear first.
    /// </summary>
    public void shareLevelCompleted()
    {
        playClick();
        int level = currentLevel + 1;
        guiController.showShare(level, true);
        StartCoroutine(scheduledShareLevel(level, 0.5f));
    }

    public void shareEndless()
    {
        playClick();
        int score = playerVals.getBestScore();
        guiController.showShare(score, false);
        StartCoroutine(scheduledShareEndless(score, 0.5f));
    }

    IEnumerator scheduledShareLevel(int lev,float t)
    {
        yield return new WaitForSeconds(t);
        socialHandler.shareLevelResult(lev, onShared);
    }

    IEnumerator scheduledShareEndless(int scr,float t)
    {
        yield return new WaitForSeconds(t);
        socialHandler.shareEndlessResult(scr, onShared);
    }

    private void onShared()
    {
        playClick();
        guiController.hideShare();
    }

    public SocialHandler socialHandler;
    
    /// <summary>
    /// Formats seconds, truncated, for the gift countdown. Under 5 minutes it shows minutes and
    /// zero-padded seconds, so 125 gives "2:05". From 5 minutes it shows whole minutes, so 400
    /// gives "6 MIN". Hours appear once minutes exceed 60, so 7500 gives "02:05 H". Exactly 60
    /// minutes still gives "60 MIN".
    /// </summary>
    public static string formatTime(float val)
    {
        int ival = (int)val;
        stringBuild = new StringBuilder();

        int minutes = ival / 60;
        int seconds = ival - minutes * 60;
        int hours = 0;
        if(minutes > 60)
        {
            hours = minutes / 60;
            minutes = minutes - hours * 60;
        }

       

        if(hours == 0)
        {
            string semiCol = seconds < 10 ? ":0": ":";
            stringBuild.Append(minutes);
            if(minutes < 5)
            { 
                stringBuild.Append(semiCol);
                stringBuild.Append(seconds);
            }
            else
            {
                stringBuild.Append(" MIN");
            }
        }
        else
        { 
            string semiCol = minutes < 10 ? ":0" : ":";
            string coma = hours < 10 ? "0" : string.Empty;
            stringBuild.Append(coma);
            stringBuild.Append(hours);
            stringBuild.Append(semiCol);
            stringBuild.Append(minutes);
            stringBuild.Append(" H");
        }

        return stringBuild.ToString();
    }
}
