/*
 * Purchases screen built on View. Showing it refreshes each button's unlock state and the
 * total-jumps label, and hides the juggler. Hiding refocuses the shop on the current juggler and
 * brings the juggler back.
 */
using UnityEngine;
using BRARIVEL.FaceGuess.Presentation;
using UnityEngine.UI;

public class PucharsScreen : View {

	public PucharButton[] pucharObjects;
	public Text totalScore;

	public override void Show() {
		base.Show ();

		for (int i = 0; i < pucharObjects.Length; i++) {
			pucharObjects[i].setUnlocked(GameEngine.instance.isPucharUnlocked( pucharObjects[i].pucharType));
		}

		totalScore.text = GameEngine.instance.playerVals.getTotalJumps().ToString();
		GameEngine.instance.getEnvironment ().hideJuggler (false);
	}

	public override void Hide(bool force = false) {
		base.Hide (force);
		GameEngine.instance.guiController.shop.focusJuggler (GameEngine.instance.getEnvironment ().juggler.jugglerId);
		// Only the y scale is zeroed, keeping x and z, before showJuggler is called.
		GameEngine.instance.getEnvironment ().juggler.transform.localScale = new Vector3 (GameEngine.instance.getEnvironment ().juggler.transform.localScale.x, 0, GameEngine.instance.getEnvironment ().juggler.transform.localScale.z);
		GameEngine.instance.getEnvironment ().showJuggler ();
	}
}
