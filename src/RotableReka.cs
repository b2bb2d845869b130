using UnityEngine;
using DG.Tweening;

/// <summary>
/// The arm, on its pivot; its local up points along the arm. handleHit turns it toward an arriving
/// ball, at most maxAngle from its rest angle; takeSwing turns it by swingAngle (STATE1) and back to
/// rest (STATE2), then it is RELEASED. A turn toward a ball does not break into a swing.
/// </summary>
public class RotableReka : MonoBehaviour {

	public float maxAngle = 20f;
	// The sign picks which way is down for this arm.
	public float swingAngle = -30f;

	protected float goTime = 0.05f;
	protected float swingTime = 0.08f;

	protected float baseRot;

	protected RotateState state = RotateState.RELEASED;

	void Awake() {
		baseRot = transform.eulerAngles.z;
	}

	public void handleHit(Vector3 pos) {
		if(state != RotateState.RELEASED) {
			return;
		}
		Vector3 dir = pos - transform.position;
		// The angle at which the arm's up axis points at the ball.
		float ang = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f;
		float delta = Mathf.Clamp(Mathf.DeltaAngle(baseRot, ang), -maxAngle, maxAngle);
		transform.DORotate(new Vector3(0, 0, baseRot + delta), goTime);
	}

	public void takeSwing() {
		DOTween.Kill(transform);
		state = RotateState.STATE1;
		transform.DORotate(new Vector3(0, 0, baseRot + swingAngle), swingTime).OnComplete(onSwung);
	}

	protected void onSwung() {
		state = RotateState.STATE2;
		transform.DORotate(new Vector3(0, 0, baseRot), swingTime).OnComplete(onReleased);
	}

	protected void onReleased() {
		state = RotateState.RELEASED;
	}
}
