/*
 * Passes ball hit positions and swing requests straight to its RotableReka.
 */
using UnityEngine;

public class Hand : MonoBehaviour {

	public RotableReka rotable;

	protected float maxScope = 0.3f;

	protected float goTime = 0.05f;
	public void handleBall(Vector3 pos) {
		rotable.handleHit(pos);
	}

	public void takeSwing() {
		rotable.takeSwing();
	}

}
