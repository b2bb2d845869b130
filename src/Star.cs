using UnityEngine;
using DG.Tweening;

/// <summary>
/// A collectable star on GameEngine.STAR_LAYER. hide marks it hidden at once, so a ball passing it
/// collects it only once, then shrinks it away; show grows it back to its scene size.
/// </summary>
public class Star : MonoBehaviour {

	protected bool hidden;

	protected Vector3 baseScale;

	protected float animTime = 0.3f;

	void Awake() {
		baseScale = transform.localScale;
	}

	public bool isHidden() {
		return hidden;
	}

	public void hide() {
		hidden = true;
		transform.DOScale(Vector3.zero, animTime);
	}

	public void show() {
		hidden = false;
		transform.DOScale(baseScale, animTime);
	}
}
