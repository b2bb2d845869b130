/*
 * Lifts its object by upDel and lowers it back to the height captured in Start, scaling both
 * halves of moveTime by Time.timeScale.
 */
using UnityEngine;
using DG.Tweening;


public class Noga : MonoBehaviour {

	protected float baseY;

	protected float moveTime = 0.24f;
	protected float upDel = 0.09f;

	void Start () {
		baseY = transform.localPosition.y;
	}

	public void playUp() {
		float rot = moveTime * Time.timeScale;
		transform.DOLocalMoveY(baseY + upDel, rot/2).OnComplete(onUp);
	}

	private void onUp() {
		float rot = moveTime * Time.timeScale;
		transform.DOLocalMoveY(baseY, rot/2);
	}
}
