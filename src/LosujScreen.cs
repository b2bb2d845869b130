/*
 * Runs a randomize animation. toRandom slides from startTr over and over, each slide 1.2 times
 * longer than the one before. Then it gets a punch and the engine is told the randomizing has
 * ended.
 */
using UnityEngine;
using DG.Tweening;
using BRARIVEL.FaceGuess.Presentation;
using System.Collections;

public class LosujScreen : View {

	public RectTransform toRandom;

	public RectTransform startTr;

	public RectTransform destTr;

	public RectTransform centerPos;

	protected float currentTime;

	protected int toSpawn;

	protected float firstTime = 0.23f;

	protected float timeScale = 1.2f;

	protected int itemsNum = 7;

	public override void Show(){
		base.Show();
		toSpawn = itemsNum;
		toRandom.anchoredPosition = startTr.anchoredPosition;
		StartCoroutine(scheduledStart(0.2f));
	}

	IEnumerator scheduledStart(float time)
	{
		yield return new WaitForSeconds(time);
		// Seven slides in total: 0.23 s, then 0.276 s, 0.331 s and so on, with the seventh taking
		// about 0.687 s.
		currentTime = firstTime;
		toRandom.DOAnchorPos(destTr.anchoredPosition, currentTime, false).OnComplete(onEnd);
		SoundEngine.getInstance().playEffectClip(GameplayEffect.WHOOSH);
	}

	void onEnd(){
		toSpawn--;
		if (toSpawn > 0){
			currentTime *= timeScale;
			toRandom.anchoredPosition = startTr.anchoredPosition;
			// While toSpawn is above 1 the slide ends at destTr. The seventh slide, run when
			// toSpawn is 1, ends at centerPos.
			Vector3 to = toSpawn > 1 ? destTr.anchoredPosition : centerPos.anchoredPosition;
			toRandom.DOAnchorPos(to, currentTime, false).OnComplete(onEnd);
			SoundEngine.getInstance().playEffectClip(GameplayEffect.WHOOSH);
		}else{
		// Reached once toSpawn hits 0 after the seventh slide.
		toRandom.DOPunchScale(new Vector3(0.1f, 0.1f, 0f), 0.5f, 3, 1f);
			GameEngine.instance.onRandomizeEnd();

		}
	}

	IEnumerator scheduledHide(float time)
	{
		yield return new WaitForSeconds(time);
		GameEngine.instance.onRandomizeEnd();
	}
}
