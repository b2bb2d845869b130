/*
 * Routes the game's screen switching and shared overlays. showScreen hides the screen stored in
 * currentScreen, records the new one and shows the View found in screens at the enum's integer
 * value. It then sets the no-ads, all-levels and plus-stars overlays by screen and store state.
 * setOnPurchasesReady reapplies those overlay rules once the purchaser is ready. Other methods
 * forward data to the individual screens, or store a screen to come back to.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using BRARIVEL.FaceGuess.Presentation;
using GameToolkit.Localization;

public class GUIController : MonoBehaviour {

	/// <summary>
	/// Indexed by casting a GameScreen to int, so its order must match the enum; null entries are
	/// skipped when showing and hiding.
	/// </summary>
	public View[] screens;
	GameScreen currentScreen;

	public InGameScreen inGameScreen;
	public LevelCompletedScreen levelCompeted;
	public EndScreen endScreen;
	public MapScreen mapScreen;
	public ShopScreen shop;
	public GiftScreen giftScreen;
	public LosujScreen losujScreen;
	public ContinueScreen continueScreen;

	public CanvasScaler canvScl;
	protected float referenceIPhoneHeight = 1200f;

	public Text stars;

	public GameObject leaderboardsSmall;


	public Text[] freeGiftTimes;
	public Button[] freegifts;
	/// <summary>
	/// Tracks the gift buttons' current state, so each loop below runs only when that state changes
	/// and not on every timer update.
	/// </summary>
	protected bool freegiftsAvail = true;

	public View noAds;
	public View allLevels;

	public RectTransform[] toShiftBottom;

	public MoreStarsButton[] moreStars;

	/// <summary>
	/// Shared by the more-stars and options paths, so backFromMoreStars returns to whichever screen
	/// was stored last.
	/// </summary>
	protected GameScreen toBackScr;


	public GameObject plusStars;

	public ShareScreen shareScreen;

	public LocalizedText localizedFreeGift;

	public void showShare(int scr, bool levels){
		shareScreen.Show();
		shareScreen.init(scr, levels);
	}

	public void hideShare(){
		shareScreen.Hide();
	}

	public void updateStars(int st){
		stars.text = st.ToString();
	}

	public void showMoreStarsScreen(){
		toBackScr = currentScreen;
		showScreen(GameScreen.MORE_STARS);
	}

	public void showOptions(){
		toBackScr = currentScreen;
		showScreen(GameScreen.OPTIONS);
	}

	public void backFromMoreStars(){
		showScreen(toBackScr);
	}

	public void showRandomize(bool flag){
		if (flag){
			losujScreen.Show();
		}else{
			losujScreen.Hide();
		}
	}

	public void showContinue(){
		showScreen(GameScreen.CONTINUE_SCREEN);
	}

	public void initLevels(LevelData[] levels, GameObject defMiniature, bool normal){
		mapScreen.init(levels, defMiniature, normal);
	}

	public void init(LevelData[] levels, GameObject defMiniature){


		mapScreen.init(levels, defMiniature, true);

		shop.init(GameEngine.instance.jugglers);

	}

	public GameScreen getCurrentScreen(){
		return currentScreen;
	}

	/// <summary>
	/// Keeps the reference width, sets the reference height to 1200, and lowers each listed
	/// element's anchored position by 40 units.
	/// </summary>
	public void prepareForIPhoneX(){
		canvScl.referenceResolution = new Vector2(canvScl.referenceResolution.x, referenceIPhoneHeight);
		for (int i = 0; i < toShiftBottom.Length; i++){
			toShiftBottom[i].anchoredPosition -= new Vector2(0f, 40f);
		}
	}

	public void showLevelCompleted(int level, GameObject nextItemPref, int stars, bool allLevels, bool normal){
		showScreen(GameScreen.LEVEL_COMPLETED);
		levelCompeted.init(level, nextItemPref, stars, allLevels, normal);
	}

	/// <summary>
	/// Writes the countdown text into every label. On the first call after gifts were available, it
	/// disables every gift button and its GiftButton punch animation.
	/// </summary>
	public void updateRemainingTimeFreeGift(string val){
		foreach (Text t in freeGiftTimes){
			t.text = val;
		}
		if (freegiftsAvail){
			freegiftsAvail = false;
			for (int i = 0; i < freegifts.Length; i++){
				freegifts[i].interactable = false;
				freegifts[i].GetComponent<GiftButton>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Replaces the countdown with the localized free-gift text, and re-enables the buttons only if
	/// they were disabled.
	/// </summary>
	public void showFreeGifts(){
		foreach (Text t in freeGiftTimes){
			t.text = localizedFreeGift.Value;
		}
		if (!freegiftsAvail){
			freegiftsAvail = true;
			for (int i = 0; i < freegifts.Length; i++){
				freegifts[i].interactable = true;
				freegifts[i].GetComponent<GiftButton>().enabled = true;
			}
		}

	}



	/// <summary>
	/// Waits timeout seconds, 0.5 by default, before switching to the end screen.
	/// </summary>
	public void showGameOver(int remScr, int levSt, int levDest, float fact, int stars, bool endless, float timeout = 0.5f){
		StartCoroutine(scheduledShowEnd(timeout, remScr, levSt, levDest, fact, stars, endless));

	}



	protected IEnumerator scheduledShowEnd(float time, int remScr, int levSt, int levDest, float fact, int stars, bool endless){
			yield return new WaitForSeconds(time);
		Debug.Log("showing end");
		// The screen is shown before init fills its labels and starts its progress animation.
		showScreen(GameScreen.END_SCREEN);
		endScreen.init(remScr, levSt, levDest, fact, stars, endless);
	}

	public void updateScore(int scr){
		inGameScreen.updateScore(scr);
	}

	public void showNewLevel(int lev){
			inGameScreen.showLevel(lev);
	}

	public void showScreen(GameScreen scr){
		// Must run before currentScreen changes, since it hides the screen stored there.
		hideCurrentScreen();
		currentScreen = scr;

		if (screens[(int)scr] != null){
			screens[(int)scr].Show();
		}
		// The no-ads offer appears only on the start, end and level-completed screens, and only
		// while the player has ads and the purchaser is initialized. Every other screen hides it.
		if (scr == GameScreen.START_SCREEN || scr == GameScreen.END_SCREEN || scr == GameScreen.LEVEL_COMPLETED){
			if (GameEngine.instance.playerVals.hasAds() &&  GameEngine.instance.purchaser.IsInitialized()){
				noAds.Show();
			}
		}else{
			if (noAds.isVisible()){
				noAds.Hide();
			}
		}
		// The all-levels offer appears only on the map, while not all levels are owned and the
		// purchaser is initialized.
		if (scr == GameScreen.MAP_SCREEN){
			if (!GameEngine.instance.hasAllLevels() &&  GameEngine.instance.purchaser.IsInitialized()){
				allLevels.Show();
			}
		}else{
			if (allLevels.isVisible()){
				allLevels.Hide();
			}
		}
		// Plus-stars is hidden during play. On other screens it is turned on only once the
		// purchaser is initialized, and otherwise left as it was.
		if (scr == GameScreen.IN_GAME_SCREEN){
			plusStars.SetActive(false);
		}else{
			if (GameEngine.instance.purchaser.IsInitialized()){
				plusStars.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Writes the all-levels price and passes the purchaser to each more-stars button for its
	/// price. For the current screen it also shows overlays that showScreen skipped while the
	/// purchaser was not initialized.
	/// </summary>
	public void setOnPurchasesReady(){
		unlockTurboPrice.text = GameEngine.instance.purchaser.getProductPrice(ProductsNonConsumable.ALL_LEVELS);
		if (currentScreen == GameScreen.START_SCREEN || currentScreen == GameScreen.END_SCREEN || currentScreen == GameScreen.LEVEL_COMPLETED){
			if (GameEngine.instance.playerVals.hasAds() &&  GameEngine.instance.purchaser.IsInitialized()){
				noAds.Show();
			}
			if (GameEngine.instance.purchaser.IsInitialized()){
				plusStars.SetActive(true);
			}
		}
		if (currentScreen == GameScreen.MAP_SCREEN){
			if (!GameEngine.instance.hasAllLevels() &&  GameEngine.instance.purchaser.IsInitialized()){
				allLevels.Show();
			}
			if (GameEngine.instance.purchaser.IsInitialized()){
				plusStars.SetActive(true);
			}
		}

		for (int i = 0; i < moreStars.Length; i++){
			moreStars[i].init(GameEngine.instance.purchaser);
		}

	}

	public void hideAllLevels(){
		allLevels.Hide();
	}

	public void hideNoAds(){
		noAds.Hide();
		// If the no-ads offer goes away while the continue screen is up, that screen is told to
		// update its ad state.
		if (currentScreen == GameScreen.CONTINUE_SCREEN){
			continueScreen.updateToAds();
		}
	}

	public void hideCurrentScreen(){
		if (screens[(int)currentScreen] != null){
			screens[(int)currentScreen].Hide();
		}
		
	}

	public Text unlockTurboPrice;


}
