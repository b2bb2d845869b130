/*
 * Holds the player's persistent progress and settings and runs the free-gift countdown. Each
 * setting lives in the values array at the index of its ValueType, and the typed accessors cast to
 * and from the ObscuredInt or ObscuredBool held there. Awake loads the stored values, derives the
 * unlocked juggler list and flags, sets the gift timer from the saved last-gift time and
 * increments the run count. Update counts the timer down, focus and pause changes recompute it
 * from the wall clock, and setFreeGiftGiven restarts it.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class PlayerVals : MonoBehaviour {
	public static PlayerVals instance;

	/// <summary>
	/// Order must match the ValueType enum, because every accessor indexes this array with the enum
	/// cast to int.
	/// </summary>
	public StoredValue[] values;



    /// <summary>
    /// Gift value by number of gifts already given; getFreeGiftBaseValue uses the last entry once
    /// the count passes the end.
    /// </summary>
    protected int[] giftsBases = {110, 60, 50, 70, 40, 80, 90, 60, 50, 70, 100, 60, 40, 50};
	/// <summary>
	/// Wait in seconds before the next free gift, indexed by gifts already given: 60 after none,
	/// 300 after one, and 6*60*60 = 21600 for every count from 21 on.
	/// </summary>
	protected float[] freeGiftTimeouts = { 60f, 5f*60f, 10f*60f, 15f*60f, 30f*60f, 30f * 60f, 30f*60f, 60*60f, 60 * 60f, 60f * 60f, 
								 3f* 60*60f, 3f * 60 * 60f, 3f * 60 * 60f, 4 * 60 * 60f, 4f * 60 * 60f, 4f * 60 * 60f, 4f * 60 * 60f, 
								 5f*60*60f, 5f*60*60f, 5f*60*60f, 5f*60*60f, 6*60*60f };

	protected List<int> unlockedJugglers;
	public ObscuredBool allJugglersUnlocked;

	protected float freeGiftTimeout;
	protected float lastGiftTime;
	protected ObscuredBool freeGiftAvailable;
	protected ObscuredFloat remainingTime;
	protected ObscuredInt giftsGiven;

	public ObscuredBool allLevelesUnlocked;
	protected ObscuredBool adsRemoved;


	protected ObscuredString remTimeKey = "fohiuisdfhuidsaiuhwee3qe";

	public void loadPrefs() {

		for (int i = 0; i < values.Length; i++) {
			values[i].load ();
		}

		// Juggler 0 is added if missing, so it is in the list after every load.
		unlockedJugglers = (List<int>) getValue (ValueType.UNLOCKED_JUGGLERS);
		if (!unlockedJugglers.Contains (0)) {
			unlockedJugglers.Add (0);
		}
        // giftsGiven must be loaded before getFreeGiftTimeout, and the timeout before
        // setRemainingTime, which compares elapsed time against it.
        giftsGiven = (ObscuredInt) getValue(ValueType.GIFTS_GIVEN);

		freeGiftTimeout = getFreeGiftTimeout ();
		setRemainingTime ();
		allLevelesUnlocked = allLevelesUnlocked || (ObscuredBool) getValue (ValueType.ENDLESS_BOUGHT);

		adsRemoved = (ObscuredBool) getValue (ValueType.ADS_REMOVED);

		// Counts this load as a run, so a count of 0 becomes 1 on the first launch.
		int numRuns = getRunsNumber();
		setValue(ValueType.RUNS_NUMBER, numRuns+1, true);
	}

	public void storeCurrentLanguage(SystemLanguage lang) {
		setValue(ValueType.CURRENT_LANGUAGE, (int)lang, true);
	}

	public SystemLanguage getStoredLanguage() {
		ObscuredInt val = (ObscuredInt) getValue (ValueType.CURRENT_LANGUAGE);
		return (SystemLanguage) (int) val;
	}

	public int getRunsNumber() {
		return (ObscuredInt) getValue (ValueType.RUNS_NUMBER);
	}

	public void setAdsTracking(bool fl) {
		setValue (ValueType.ADS_TRACKING_OPT_OFF, !fl);
	}
	public bool hasAdsTracking() {
		return !(ObscuredBool)getValue (ValueType.ADS_TRACKING_OPT_OFF);
	}


	public void setAdsRemoved() {
		adsRemoved = true;
		setValue (ValueType.ADS_REMOVED, true);
	}

	public bool hasAds() {
		return !adsRemoved;
	}

	public void setAllLevelsUnlocked() {
		allLevelesUnlocked = true;
		setValue (ValueType.ENDLESS_BOUGHT, true);
	}

	public void unlockHero (int id) {
		if (!unlockedJugglers.Contains (id)) {
			unlockedJugglers.Add (id);
			saveValue (ValueType.UNLOCKED_JUGGLERS);
		}
	}

	public List<int> getUnlockedHeroes(){
		return unlockedJugglers;
	}

	/// <summary>
	/// Sound and music are stored as off flags, so setters and getters negate: setMusic(true)
	/// stores MUSIC_OFF as false.
	/// </summary>
	public void setMusic (bool fl) {
		setValue (ValueType.MUSIC_OFF, !fl, true);
	}

	public void setSound (bool fl){
		setValue (ValueType.SOUND_OFF, !fl, true);
	}

	public bool getSound () {
		return !(ObscuredBool)getValue (ValueType.SOUND_OFF);
	}

	public bool getMusic () {
		return !(ObscuredBool)getValue (ValueType.MUSIC_OFF);
	}

	protected float getFreeGiftTimeout () {
		if (giftsGiven < freeGiftTimeouts.Length) {
			return freeGiftTimeouts [giftsGiven];
		}
		return freeGiftTimeouts[freeGiftTimeouts.Length-1];
	}

	protected void setRemainingTime() {

		// When the stored time is 0, FromFileTime(0) gives the file-time epoch, so the elapsed
		// time exceeds any timeout and the gift is available; the current time is then saved as
		// the new reference.
		long storedLong = ObscuredPrefs.GetLong(remTimeKey);
        DateTime lastGiftDate = DateTime.FromFileTime(storedLong);
		DateTime now = DateTime.Now;
        TimeSpan difference = now.Subtract(lastGiftDate);
        double timePassedSinceLastGift = difference.TotalSeconds;

        if (storedLong == 0) {
            ObscuredPrefs.SetLong(remTimeKey, now.ToFileTime());
        }

		// Example: with a 60-second timeout and 40 seconds elapsed, the gift is unavailable and 20
		// seconds remain.
		if (timePassedSinceLastGift >= freeGiftTimeout) {
			freeGiftAvailable = true;
			remainingTime = 0;
		} else {
			freeGiftAvailable = false;
			remainingTime = (float)(freeGiftTimeout - timePassedSinceLastGift);

        }


	}

	/// <summary>
	/// Update does not run while the app is paused, so the countdown is recomputed from the saved
	/// wall-clock time when focus or pause state changes.
	/// </summary>
	void OnApplicationFocus( bool hasFocus )
	{
		setRemainingTime();
	}

	void OnApplicationPause( bool pauseStatus )
	{
		setRemainingTime();
	}

	public int getFreeGiftBaseValue() {
		int normVal = giftsBases [giftsBases.Length - 1];
		if (giftsGiven < giftsBases.Length) {
			normVal = giftsBases [giftsGiven];
		}
		Debug.Log("Returning: "+normVal+" "+giftsGiven);
		return normVal;
	}

	public bool shouldShowFreeGift() {
		return freeGiftAvailable;
	}

	public int getGiftsGiven() {
		return giftsGiven;
	}

	public float getRemainingTime() {
		return remainingTime;
	}

	void Update () {
		updateRemainingTime();
	}

	/// <summary>
	/// Advances to the next timeout before saving, then stamps the current time: going from 0 to 1
	/// gifts sets a 300-second wait.
	/// </summary>
	public void setFreeGiftGiven () {
		giftsGiven++;
		freeGiftTimeout = getFreeGiftTimeout ();
        setValue(ValueType.GIFTS_GIVEN, (int)giftsGiven, true);
        DateTime firstGiftDate = DateTime.Now;
        ObscuredPrefs.SetLong(remTimeKey, firstGiftDate.ToFileTime());
        remainingTime = freeGiftTimeout;
		freeGiftAvailable = false;
	}

	/// <summary>
	/// Clamps at 0 so the countdown stops there, and marks the gift available on the frame it
	/// reaches 0.
	/// </summary>
	protected void updateRemainingTime() {
		if (!freeGiftAvailable) {
			remainingTime -= Time.deltaTime;
			if (remainingTime < 0) {
				remainingTime = 0;
			}
			if (remainingTime == 0) {
				freeGiftAvailable = true;
			}
		}
	}

    void Awake () {
		instance = this;
		loadPrefs ();
	}



	public void increaseTotalJumps(int jumps) {
		int iTotalJ = getTotalJumps ();
		iTotalJ += jumps;
		setValue (ValueType.JUMPS, iTotalJ, true);
	}

	public int getTotalJumps() {
		return (ObscuredInt) getValue (ValueType.JUMPS);
	}

	public void setCurrentJuggler(int id) {
		setValue (ValueType.JUGGLER, id, true);
	}

	public int getCurrentJugglerId() {
		return (ObscuredInt) getValue (ValueType.JUGGLER);
	}

	public bool isJugglerUnlocked(int id) {
		// Juggler 0 counts as unlocked even when missing from the list, and allJugglersUnlocked
		// overrides the list.
		return id == 0 || unlockedJugglers.Contains (id) || allJugglersUnlocked;
	}

	/// <summary>
	/// Adds to the in-memory list only; unlike unlockHero it does not call saveValue for
	/// UNLOCKED_JUGGLERS.
	/// </summary>
	public void unlockJuggler(int id) {
		if (!unlockedJugglers.Contains (id)) {
			unlockedJugglers.Add (id);
		}
	}

	public void setBestScore(int scr) {
		setValue (ValueType.BEST_SCORE, scr, true);
	}

	public void setLevel(int lev, bool normal) {
		if (normal) {
			setValue (ValueType.BEST_LEVEL, lev, true);
		} else {
			setValue (ValueType.BEST_EXTREME_LEVEL, lev, true);
		}
	}

	public bool isLevelUnlocked(int lev, bool normal) {
		// True when the best level reached in that mode is at least lev, or when all levels were
		// unlocked.
		return getLevel (normal) >= lev || allLevelesUnlocked;
	}

	public bool isEndlessUnlocked() {
		return (ObscuredBool)getValue (ValueType.ENDLESS_BOUGHT);
	}

	public bool canBuyEndless() {
		return getTotalCoins() >= 1000;
	}

	public void buyEndless(bool decrease = true) {
		if (decrease) {
			decreaseCoins(99);
		}
		setAllLevelsUnlocked();
	}

	public int getLevel(bool normal) {
		if (normal) {
			return (ObscuredInt) getValue (ValueType.BEST_LEVEL);
		} else {
			return (ObscuredInt)getValue (ValueType.BEST_EXTREME_LEVEL);
		}
	}

	public int getTotalCoins() {
		return (ObscuredInt) getValue (ValueType.MONEY);
	}

	public void increaseTotalCoins (int coins) {
		int PTmoney = getTotalCoins ();
		PTmoney += coins;
		setValue(ValueType.MONEY, PTmoney, true);
	}

	public void decreaseCoins (int val) {
		int PTMoney = getTotalCoins ();
		PTMoney -= val;
		setValue(ValueType.MONEY, PTMoney, true);
	}


	public int getBestScore() {
		return (ObscuredInt) getValue (ValueType.BEST_SCORE);
	}


	/// <summary>
	/// Every StoredValue saves as it is set, so the value persists whatever save says.
	/// </summary>
	public void setValue (ValueType t, object val, bool save = false) {
		values [(int)t].setValue (val);
	}

	public void saveValue (ValueType t) {
		values [(int)t].save ();
	}

	public void increaseValue (ValueType t, object val) {
		int initV = (ObscuredInt)values [(int)t].getValue ();
		values [(int)t].setValue (initV + (int)val);
	}

	protected object getValue (ValueType t) {
		return values[(int)t].getValue();
	}

    protected string getKey(ValueType t) {
        return (string)values[(int)t].storeKey;
    }

}
