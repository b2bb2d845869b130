/*
 * Score-sharing screen; init shows the levels or the endless variant and writes the score label.
 */
using UnityEngine;
using BRARIVEL.FaceGuess.Presentation;
using UnityEngine.UI;

public class ShareScreen : View {


	public Text scoreLabel;

	public GameObject levelObject;
	public GameObject endlessObject;

	public void init(int score, bool levels) {
		levelObject.SetActive (levels);
		endlessObject.SetActive (!levels);
		scoreLabel.text = score.ToString();
	}
}
