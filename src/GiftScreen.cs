/*
 * Plays the free-gift reveal in timed stages. init resets the skeleton and value label and starts
 * two timers. At 0.5 s the frozen skeleton animation starts playing. At 1.5 s the value label
 * grows, or for a value of -1 a gift unlock runs. 0.4 s later the skeleton moves to outGift, coins
 * update and value gifts show the double button. Show and Hide shrink and restore the juggler and
 * scenery around the screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using BRARIVEL.FaceGuess.Presentation;
using Spine.Unity;

public class GiftScreen : View {

	int val;

	public Text value;

	public RectTransform rct;

	public SkeletonAnimation skelet;

	/// <summary>
	/// True for any value other than -1. It is set after the coroutines start, which is still in
	/// time because both wait before reading it.
	/// </summary>
	bool money;

	public Transform inGift;
	public Transform outGift;

	public View bottomButtons;
	public GameObject doubleButton;

	protected float scaleFact = 1.1f;	

	public void init(int v){
		doubleButton.SetActive(false);
			skelet.transform.localScale = Vector3.zero;
			skelet.transform.DOScale(Vector3.one * 0.6f, 0.4f);

			val = v;
			skelet.AnimationState.ClearTrack(0);
			skelet.transform.position = inGift.position;

			value.text = "+" + val.ToString();

			rct.localScale = Vector3.zero;
			Debug.Log("INITED" + Time.time);

			skelet.AnimationState.SetAnimation(0, "animation", false);

			// A near-zero time scale holds the animation at its start until scheduledPrezent sets
			// it back to 1.
			skelet.AnimationState.TimeScale = 0.01f;

			StartCoroutine(scheduledPrezent(0.5f));

			StartCoroutine(scheduledScale(1.5f));
		SoundEngine.getInstance().pauseMusic();

		if (v != -1){
			money = true;
		}else{
			money = false;
		}


	}

	protected float scale = 1.5f;

	public override void Show(){
		base.Show();
		GameEngine.instance.getEnvironment().juggler.transform.DOScale(Vector3.zero, 0.2f);
		GameEngine.instance.getEnvironment().hideScenery();
		GameEngine.instance.sceneCamera.goToPosition(CameraPosition.UI);
	}

	public override void Hide(bool force = false){
		base.Hide(force);
		bottomButtons.Hide();
		skelet.transform.DOScale(Vector3.zero, 0.2f);
		// The juggler grows back from the zero scale set in Show to the environment's UI scale.
		Vector3 to = GameEngine.instance.getEnvironment().getUIJugglerScale();
		GameEngine.instance.getEnvironment().juggler.transform.DOScale(to, 0.2f);
		GameEngine.instance.getEnvironment().showScenery();
	}

	IEnumerator scheduledPrezent(float time)
	{
		yield return new WaitForSeconds(time);
		skelet.AnimationState.TimeScale = 1f;
	}

	IEnumerator scheduledScale(float time)
	{
		yield return new WaitForSeconds(time);
		Debug.Log("Scaling: " + Time.time);
		
		if (money){
			rct.DOScale(Vector3.one * scale, 0.2f);
		}else{
			GameEngine.instance.unlockFromGift();
		}
		StartCoroutine(scheduledPunchScale(0.4f));
		SoundEngine.getInstance().playUIClip(UIClipType.FREE_GIFT);
		SoundEngine.getInstance().playPlayerEffect(PlayerEffect.APPLAUSE);
		bottomButtons.Show();
	}

	IEnumerator scheduledPunchScale(float time)
	{
		yield return new WaitForSeconds(time);
		if (money){
			rct.DOPunchScale(new Vector3(0.2f, 0.2f, 1f), 2f, 5, 1f);
			
		}
		skelet.transform.DOMove(outGift.position, 0.3f);
		SoundEngine.getInstance().playSpecialEffect(SpecialEffect.COIN);			
		GameEngine.instance.updateTotalCoins();
		if (money){
			doubleButton.SetActive(true);
		}
	}

}
