/*
 * Start screen whose Show moves the camera to the UI position and flags when a new hero can be
 * bought.
 */
using UnityEngine;
using BRARIVEL.FaceGuess.Presentation;
using UnityEngine.UI;

public class StartScreen : View {

	public GameObject newHeroSign;

	public override void Show() {
		base.Show ();
		GameEngine.instance.sceneCamera.goToPosition (CameraPosition.UI);

		newHeroSign.SetActive (GameEngine.instance.canBuyNewHero ());

	}


}
