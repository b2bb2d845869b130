/*
 * Each Update checks whether more than two seconds have passed since the last punch, then starts a
 * scale and rotation punch. With the 0.1 start value, the first punch fires once Time.time passes
 * 2.1.
 */
using UnityEngine;
using DG.Tweening;

public class GiftButton : MonoBehaviour {

	public RectTransform tr;

	protected float lastPunchTime = 0.1f;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time - lastPunchTime > 2f){
			tr.DOPunchScale(new Vector3(0.2f, 0.2f, 0f), 1.7f, 4, 1f);
			tr.DOPunchRotation(new Vector3(0f, 0f, 5f), 1.4f, 4, 1f);
			lastPunchTime = Time.time;
		}
	}
}
