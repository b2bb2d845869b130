/*
 * Runs the timed offer to continue after a miss. init fills the labels and starts a coroutine that
 * begins the countdown 0.3 seconds later. Update then drains the clock image over clockTime
 * seconds and plays a click every tickTime. When the clock empties, handleWindowEnd stops counting
 * and reports to GameEngine. Show forces Time.timeScale to 1 so WaitForSeconds and Time.time
 * advance even if the game was paused, and Hide restores the saved scale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GameToolkit.Localization;
using DG.Tweening;
using BRARIVEL.FaceGuess.Presentation;

public class ContinueScreen : View {
	public Image clockImage;
	public ProgressBar progress;
	public Text stLev;
	public Text endLev;
	public Text missTitle;
	public Text score;
	public GameObject forStars;
	public GameObject forFree;
	public GameObject freeconts;

	public LocalizedText missingLoc;
	public LocalizedText scoreLoc;
	public LocalizedText endLoc;
	
	protected float 	clockTime = 5;
	protected float		tickTime = 0.5f;
	protected float 	showTime;
	protected bool		counting;
	protected float		lastTick;
	protected float 	currentTimeScale;

	public void updateToAds(){
		bool ads = GameEngine.instance.playerVals.hasAds();
		forStars.SetActive(ads);
		freeconts.SetActive(ads && GameEngine.instance.purchaser.IsInitialized());
		forFree.SetActive(!ads);
	}

	public void init(int levCur, int levNext, float prog, int scr) {
		counting = false;
		updateToAds();
		score.text = scr.ToString();
		clockImage.fillAmount = 1;
		// A levCur of -1 hides the progress bar and blanks both level labels.
		if (levCur != -1) {
			missTitle.text = missingLoc.Value;
			progress.gameObject.SetActive(true);
			progress.setProgress(prog);
			stLev.text = (levCur+1).ToString();
			// Levels show one-based, so levCur 2 and levNext 3 read "3" to "4". Equal levels
			// switch to the score title and end label instead.
			if (levNext != levCur) {
				endLev.text = (levNext+1).ToString();
			} else {
				missTitle.text = scoreLoc.Value;
				endLev.text = endLoc.Value;
			}
		} else {
			progress.gameObject.SetActive(false);
			stLev.text = string.Empty;
			endLev.text = string.Empty;
		}
		StartCoroutine(scheduledStartCount(0.3f));
	}

	public void purchaseUnlimited() {
		pause();
		GameEngine.instance.removeAds();
	}

	public void pause() {
		counting = false;
	}

	IEnumerator scheduledStartCount(float t) {
		yield return new WaitForSeconds(t);
		counting = true;
		showTime = Time.time;
	}

	public override void Show ()
	{
		base.Show();
		currentTimeScale = Time.timeScale;
		Time.timeScale = 1;
	}

	public override void Hide (bool force = false)
	{
		base.Hide(force);
		counting = false;
		Time.timeScale = currentTimeScale;
	}

	protected void Update() {
		if (isVisible()) {
			if (counting) {
				// With clockTime 5, two seconds after showTime gives 1 - 2/5 = 0.6, and the value
				// is clamped at 0.
				float ptr = 1 - (Time.time - showTime) / clockTime;
				if (ptr <= 0) {
					ptr = 0;
					handleWindowEnd();
				}
				if (Time.time - lastTick >= tickTime) {
					lastTick = Time.time;
					SoundEngine.getInstance().playUIClip(UIClipType.CLICK);
				}

				clockImage.fillAmount = ptr;
			}
		}
	}

	protected void handleWindowEnd() {
		counting = false;
		GameEngine.instance.handleContinueEnded();
	}
}
