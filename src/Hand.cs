using UnityEngine;

public class Hand : MonoBehaviour {

	public RotableReka rotable;

	protected float maxScope = 0.3f;

	protected float goTime = 0.05f;
	public void handleBall(Vector3 pos) {
		// Offset is capped at maxScope but is not used further; only the hit position reaches the
		// arm.
		Vector3 sc = pos - transform.position;
		float mag = Mathf.Min(sc.magnitude, maxScope);
		sc.Normalize();

		sc = sc * mag;


		rotable.handleHit(pos);
	}

	public void takeSwing() {
		rotable.takeSwing();
	}

}
