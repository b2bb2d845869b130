/*
 * Hero shop screen that pages through a list of jugglers by index, wrapping at both ends. init
 * must run before Show or any paging; it takes the list and starts at GameEngine's current
 * juggler. Every move calls updateJuggler, which rewrites the name, position label and price and
 * sets which unlock or play buttons are visible. GameEngine is then told which juggler is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using BRARIVEL.FaceGuess.Presentation;
using UnityEngine.UI;

public class ShopScreen : View {

public Text heroName;
public Text heroNumber;

	protected List<Juggler> jugglers;
	/// <summary>
	/// Index into jugglers; IndexOf gives -1 when the juggler isn't in the list, and the lookup
	/// that follows then throws.
	/// </summary>
	protected int jugglerIndex;

	public GameObject unlockButton;

	public GameObject unlockByMoneyButton;
	public GameObject unlockByLikeButton;
	public GameObject playButton;

	public Text heroPrice;
	public GameObject newHeroSign;

	// Use this for initialization
	public void init (List<Juggler> juggs) {
		jugglers = juggs;
		Juggler jug = GameEngine.instance.getCurrentJuggler ();
		jugglerIndex = jugglers.IndexOf (jug);

		updateJuggler (jugglers [jugglerIndex]);
	}


	public void selectCurrentPlayer() {
		GameEngine.instance.handleJugglerSelected (jugglers [jugglerIndex]);
		GameEngine.instance.playClick();
	}

	public void focusJuggler(int id) {
		// id must match a juggler in the list; otherwise getJuggler returns null and the index
		// becomes -1.
		Juggler jug = getJuggler(id);
		jugglerIndex = jugglers.IndexOf (jug);
		GameEngine.instance.onJugglerShown (jugglers [jugglerIndex], false);
		updateView ();
	}

	protected Juggler getJuggler(int id) {
		for (int i = 0; i < jugglers.Count; i++) {
			if (jugglers[i].jugglerId == id) {
				return jugglers[i];
			}
		}
		return null;
	}

	public void updateView() {
		updateJuggler (jugglers[jugglerIndex]);
	}

	public override void Show() {
		base.Show ();

		GameEngine.instance.sceneCamera.goToPosition (CameraPosition.SHOP);
		GameEngine.instance.onJugglerShown (jugglers [jugglerIndex], true);

		newHeroSign.SetActive (GameEngine.instance.canBuyNewHero ());
	}

	public void updateNextHeroSign() {
		newHeroSign.SetActive (GameEngine.instance.canBuyNewHero ());
	}

	public override void Hide(bool force = false) {
		base.Hide (force);

	}

	protected void updateJuggler(Juggler jug) {
		heroName.text = jug.jugglerName;
		// One-based position, so index 2 of 5 reads "3/5".
		heroNumber.text = string.Empty + (jugglerIndex + 1) + "/" + jugglers.Count;

		bool unlocked = GameEngine.instance.playerVals.isJugglerUnlocked (jug.jugglerId);
		Debug.Log ("Unlocked: " + unlocked);
		
		bool hasToUnlock = GameEngine.instance.hasJugglersToUnlock();
		unlockButton.SetActive (hasToUnlock);
		playButton.SetActive (unlocked);

		// Locked heroes show either the like or the money unlock button, chosen by unlockedByLike;
		// unlocked heroes show neither.
		if (!unlocked) {
			if (jug.unlockedByLike) {
				unlockByMoneyButton.SetActive (false);
				unlockByLikeButton.SetActive (true);
			} else {
				unlockByMoneyButton.SetActive (true);
				unlockByLikeButton.SetActive (false);
			}
		} else {
			unlockByMoneyButton.SetActive (false);
			unlockByLikeButton.SetActive (false);				
		}

		string price = GameEngine.instance.purchaser.getHeroPrize(jug.jugglerId);

		// A null price leaves the previous hero's price text in place.
		if (price != null) {
			heroPrice.text = price;
		}

	
	}

	public void showNextJuggler() {
		// Wraps forward: with 5 jugglers, index 4 goes to 0.
		if (jugglerIndex < jugglers.Count - 1) {
			jugglerIndex++;
		} else {
			jugglerIndex = 0;
		}
		updateJuggler (jugglers[jugglerIndex]);
		GameEngine.instance.onJugglerShown (jugglers [jugglerIndex], false);
		GameEngine.instance.playClick();
	}



	public void showPrevJuggler() {
		// Wraps backward: index 0 goes to the last one, Count - 1.
		if (jugglerIndex > 0) {
			jugglerIndex--;
		} else {
			jugglerIndex = jugglers.Count - 1;
		}
		updateJuggler (jugglers[jugglerIndex]);
		GameEngine.instance.onJugglerShown (jugglers [jugglerIndex], false);
		GameEngine.instance.playClick();
	}

}
