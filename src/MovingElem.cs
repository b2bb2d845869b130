/*
 * Bobs animated forever between the y values of botTr and topTr. Start moves it down, and each
 * finished tween flips down and starts the next, so it goes bottom, top, bottom, each leg taking
 * moveTime.
 */
using UnityEngine;
using DG.Tweening;

public class MovingElem : MonoBehaviour {

	public RectTransform animated;

	public RectTransform botTr;
	public RectTransform topTr;

	public float moveTime = 0.3f;

	protected bool down = true;

	// Use this for initialization
	void Start () {
		animated.DOAnchorPosY(botTr.localPosition.y, moveTime).OnComplete(onDone);
	}

	void onDone(){
		down = !down;
		animated.DOAnchorPosY(down ? botTr.localPosition.y : topTr.localPosition.y, moveTime).OnComplete(onDone);
	} 
}
