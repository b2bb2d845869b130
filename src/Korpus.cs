/*
 * Rocks the body between +maxRot and -maxRot degrees with a rotate tween that queues the next one
 * on completion, until stop sets stopped and turns it back to zero. Every few completed swings it
 * bobs nogi entry 0 or 1; playHit dips it by maxMove and back.
 */
using UnityEngine;
using DG.Tweening;

public class Korpus : MonoBehaviour {

	public Transform korpus;

	protected bool stopped;

	protected bool left = true;
	public float maxRot = 2.0f;

	protected float rotateTime = 0.48f;

	protected float maxMove = 0.03f;
	protected float moveTime = 0.24f;


	protected Tweener desc;

	protected Ease ease = Ease.OutCubic;


	protected float baseP;

	public Noga[] nogi;

	private int nextHit;

	private int baseHit = 3;
	private int hitDiff = 3;

	private int hits;

	void Awake() {
		baseP = korpus.transform.localPosition.y;
	}

	public void start() {
		stopped = false;

		if(desc != null) {
			DOTween.Kill(korpus.transform);
		}

		// Tween lengths are multiplied by Time.timeScale so that, with tweens on scaled time, a
		// swing stays near 0.48 real seconds.
		float rot = rotateTime * Time.timeScale;
		desc = korpus.transform.DORotate(new Vector3(0, 0, maxRot), rot).SetEase(ease).OnComplete(onRotated);
		baseP = korpus.transform.localPosition.y;
		Debug.Log("Started rot " + Time.time);

		// The first bob comes after 3 to 5 swings, or 6 if Random.value is exactly 1.
		nextHit = baseHit + (int) (Random.value * hitDiff);
	}

	protected void onRotated() {
		if(!stopped) {
			hits++;

			if(hits >= nextHit) {
				if(nogi.Length > 0) {
					int leg = Random.value > 0.5f ? 0 : 1;
					nogi[leg].playUp();
					nextHit = hits + baseHit + (int) (Random.value * hitDiff);
				}
			}

			left = !left;
			float rot = rotateTime * Time.timeScale;
			desc = korpus.transform.DORotate(left ? new Vector3(0, 0, maxRot) : new Vector3(0, 0, -maxRot), rot).SetEase(ease).OnComplete(onRotated);
		}
	}

	public void playHit() {
		korpus.transform.DOLocalMoveY(baseP - maxMove, rotateTime/2).OnComplete(onMoved);
	}

	private void onMoved() {
		korpus.transform.DOLocalMoveY(baseP, rotateTime/2);
	}

	public void stop() {
		if(desc != null) {
			DOTween.Kill(korpus.transform);
		}
		stopped = true;
		korpus.transform.DORotate(new Vector3(0, 0, 0), rotateTime);
	}
}
