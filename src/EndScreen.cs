/*
 * Fills the end-of-run screen with score, level labels, stars and a delayed progress-bar
 * animation, and keeps its localized labels current. init stores the run mode and level pair, and
 * the locale-change handler added in Start reuses them to rebuild the same texts in the new
 * language. Endless runs hide the progress bar and show the best score and share object. Level
 * runs show the missing-score title and clear the best-score text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using BRARIVEL.FaceGuess.Presentation;
using GameToolkit.Localization;

public class EndScreen : View {

	public Text scoreLabel;

	public Text levelCurrent;

	public Text levelNext;

	public Text starsLabel;

	public ProgressBar progress;

	public Text bestScr;

	public Text title;

	public GameObject newHeroSign;

	public GameObject endlessShare;

	public LocalizedText bestLoc;

	public LocalizedText scoreLoc;

	public LocalizedText lvlLoc;

	public LocalizedText endLoc;

	public LocalizedText missingLoc;

	/// <summary>
	/// Set by init and read again by the locale handler to choose the title and best-score texts.
	/// </summary>
	protected bool endless;

	/// <summary>
	/// Guards Start so the locale handler is subscribed once per instance.
	/// </summary>
	protected bool addedToLocale;

	protected int curLev;

	protected int curNextLev = 1;

	/// <summary>
	/// Levels are zero-based and shown plus one, so level 2 with levelN 3 shows 3 and 4. When level
	/// equals levelN, the next label shows the end text instead.
	/// </summary>
	public void init(int remainingScore, int level, int levelN, float factor, int stars, bool end){
		endless = end;
		curLev = level;
		curNextLev = levelN;
		scoreLabel.text = remainingScore.ToString();
		levelCurrent.text = lvlLoc.Value + " " +  (level + 1).ToString();
		if (level != levelN){
			levelNext.text = lvlLoc.Value + " " + (levelN + 1).ToString();
		}else{
			levelNext.text = endLoc.Value;
		}
		endlessShare.SetActive(endless);
		starsLabel.text = "+" + stars;
		// Reset to empty so the animation started half a second later fills from zero.
		progress.setProgress(0f);
		StartCoroutine(scheduledAnimate(0.5f, factor));
		progress.gameObject.SetActive(!endless);
		if (endless){
			title.text = scoreLoc.Value;
			bestScr.text = bestLoc.Value + " " + GameEngine.instance.playerVals.getBestScore();
		}else{
			title.text = missingLoc.Value;
			bestScr.text = string.Empty;
		}
	}

	void Start(){
		if (!addedToLocale){
			// Rebuilds the same labels as init from the stored endless flag and level pair, so the
			// texts follow a language change while the screen is up.
			Localization.Instance.LocaleChanged += (sender, e) => 
			{
				Debug.Log("Application locale has changed from " + e.PreviousLanguage + " to " + e.CurrentLanguage);
				if (endless){
					title.text = scoreLoc.Value;
					bestScr.text = bestLoc.Value + " " + GameEngine.instance.playerVals.getBestScore();
				}else{
					title.text = missingLoc.Value;
					bestScr.text = string.Empty;
				}
				levelCurrent.text = lvlLoc.Value + " " +  (curLev + 1).ToString();
				if (curLev != curNextLev){
					levelNext.text = lvlLoc.Value + " " + (curNextLev + 1).ToString();
				}else{
					levelNext.text = endLoc.Value;
				}

			};
			addedToLocale = true;
		}

	}

	public override void Show(){
		base.Show();
		newHeroSign.SetActive(GameEngine.instance.canBuyNewHero());
	}

	/// <summary>
	/// Waits t seconds, then animates the bar from its reset value up to factor.
	/// </summary>
	IEnumerator scheduledAnimate(float t, float factor)
	{
		yield return new WaitForSeconds(t);
		progress.animateProgress(factor);
	}
}
