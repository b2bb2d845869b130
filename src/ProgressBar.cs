/*
 * Drives a horizontal bar by resizing a mask whose width at Awake counts as full progress (1.0).
 * setProgress jumps at once, while animateProgress lerps from the current width over a time
 * proportional to the change.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {


	public RectTransform mask;
	protected float maxWidth = 0;
	protected float destWidth;

	protected float currentSpeed = 0;
	public float fulTime = 1f;
	protected float currentFactor = 0;
	/// <summary>
	/// Starts above 1, so Update does nothing until animateProgress resets it to 0.
	/// </summary>
	protected float animateTime = 2;
	protected float startWidth;

	// Use this for initialization
	void Awake () {
		maxWidth = mask.rect.width;
	}


	public void setProgress(float t) {
		currentFactor = t;

		float width = currentFactor * maxWidth;

		mask.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, width);

		destWidth = width;
		startWidth = width;
	}

	public void animateProgress(float dest) {
		destWidth = dest *maxWidth;
		startWidth = mask.rect.width;
		animateTime = 0;


		if (dest != currentFactor) {
			// The full span takes fulTime seconds: going from 0.2 to 0.7 with fulTime 1 gives
			// speed 2, so the lerp finishes in 0.5 s.
			currentSpeed =  1 / ((Mathf.Abs(dest - currentFactor ) * fulTime ));
		} else {
			currentSpeed = 1;
		}


		currentFactor = dest;
	}

	
	// Update is called once per frame
	void Update () {
		if (animateTime <= 1) {
			animateTime += Time.deltaTime * currentSpeed;

			float width = Mathf.Lerp(startWidth, destWidth, animateTime);
			
			mask.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, width);
		}
	}
}
