/*
 * Drives the in-play HUD: the score and level labels, two finger hints in palce, and a briefly
 * shown level-completed animation. Showing the screen moves the camera to its default position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using BRARIVEL.FaceGuess.Presentation;
using GameToolkit.Localization;

public class InGameScreen : View {

	public Text scoreLabel;
	public Text levelLabel;
	public View animationInfo;
	public View[] palce;

	public LocalizedText levelText;
	public LocalizedText endlessText;

	/// <summary>
	/// A negative level shows the endless text. Otherwise the zero-based level is shown plus one,
	/// so lev 0 shows 1.
	/// </summary>
	public void showLevel(int lev){
		if (lev >= 0){
			levelLabel.text = levelText.Value + " " + (lev + 1);
		}else{
			levelLabel.text = endlessText.Value;
		}

	}

	public override void Show(){
		base.Show();
		GameEngine.instance.sceneCamera.goToPosition(CameraPosition.DEFAULT);
	}

	/// <summary>
	/// In palce, index 0 is the left hint and index 1 the right, so the array needs at least two
	/// entries.
	/// </summary>
	public void showPalec(bool left){
		Debug.Log("Show palec: " + left + " " + Time.time);
		int i = left ? 0 : 1;
		palce[i].gameObject.SetActive(true);
	}

	public void hidePalec(bool left){
		int i = left ? 0 : 1;
		palce[i].gameObject.SetActive(false);
	}

	public bool isPalecVisible(bool left){
		int i = left ? 0 : 1;
		return palce[i].gameObject.activeInHierarchy;
	}


	/// <summary>
	/// Clears both hints and the animation so none of them carry over to the next screen.
	/// </summary>
	public override void Hide(bool force = false){
		base.Hide(force);
		palce[0].gameObject.SetActive(false);
		palce[1].gameObject.SetActive(false);
		animationInfo.Hide();
	}

	/// <summary>
	/// The animation hides itself after 1.5 seconds.
	/// </summary>
	public void showLevelCompleted(){
		animationInfo.Show();
		StartCoroutine(scheduledHide(1.5f));
	}

	IEnumerator scheduledHide(float t)
	{
		yield return new WaitForSeconds(t);
		animationInfo.Hide();
	}

	public void updateScore(int scr){
		scoreLabel.text = scr.ToString();
	}
}
