using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// One hand's catch zone: a trigger collider on this object or on a child outside visuals. Balls
/// report entering and leaving it. A press throws (or grabs) a ball that has arrived; a ball not
/// thrown while in the zone falls through it to the ground.
/// </summary>
public class Scope : MonoBehaviour {

	public bool left;

	public Transform ballSpawnPoint;
	public Transform destTransform;

	public Hand hand;

	public Transform visuals;

	protected List<Ball> balls = new List<Ball>();

	// Balls launched towards this hand and their launch times, until they arrive.
	protected Dictionary<Ball, float> flyingBalls = new Dictionary<Ball, float>();

	protected bool auto;

	protected Vector3 visualsScale;

	protected float hideTime = 0.3f;

	void Awake() {
		visualsScale = visuals.localScale;
	}

	void Update() {
		// The menu hero throws each ball the frame after it arrives.
		if(auto && getBallToThrow() != null) {
			handlePressed(false, false);
		}
	}

	public void setAuto() {
		auto = true;
	}

	public void addBall(Ball ball) {
		if(!balls.Contains(ball)) {
			balls.Add(ball);
		}
		flyingBalls.Remove(ball);
		hand.handleBall(ball.transform.position);
		// 1 asks for the left finger, 2 for the right.
		int palec = GameEngine.instance.needShowPalec();
		if((palec == 1 && left) || (palec == 2 && !left)) {
			GameEngine.instance.showPalec(left);
		}
	}

	public void removeBall(Ball ball) {
		balls.Remove(ball);
	}

	public void addFlyingBall(Ball ball, float startTime) {
		flyingBalls[ball] = startTime;
	}

	/// <summary>
	/// The ball in the air towards this hand launched last, or null (startTime 0) when none is.
	/// </summary>
	public Ball getLastFlyingBall(out float startTime) {
		Ball last = null;
		startTime = 0;
		foreach(KeyValuePair<Ball, float> fb in flyingBalls) {
			if(fb.Key != null && fb.Key.isInAir() && (last == null || fb.Value > startTime)) {
				last = fb.Key;
				startTime = fb.Value;
			}
		}
		return last;
	}

	/// <summary>
	/// The hand swings on every press; returns false when no ball waits in the zone.
	/// </summary>
	public bool handlePressed(bool shouldGrab, bool up) {
		hand.takeSwing();
		Ball ball = getBallToThrow();
		if(ball == null) {
			return false;
		}
		if(GameEngine.instance.isPalecVisible(left)) {
			GameEngine.instance.hidePalec(left);
		}
		if(shouldGrab) {
			ball.setGoToDest();
		} else {
			// An up throw comes back to this hand; others go to the other one.
			ball.fly(up ? left : !left, up, false);
		}
		return true;
	}

	/// <summary>
	/// The ball that arrived first of those still in the zone; balls in the air or grabbed are
	/// skipped.
	/// </summary>
	protected Ball getBallToThrow() {
		BallState arrived = left ? BallState.LEFT : BallState.RIGHT;
		for(int i = 0; i < balls.Count; i++) {
			if(balls[i] != null && balls[i].currentState == arrived) {
				return balls[i];
			}
		}
		return null;
	}

	public void clearBalls() {
		balls.Clear();
		flyingBalls.Clear();
	}

	public void hide() {
		visuals.DOScale(Vector3.zero, hideTime);
	}

	public void hideImmed() {
		DOTween.Kill(visuals);
		visuals.localScale = Vector3.zero;
	}

	public void show() {
		visuals.DOScale(visualsScale, hideTime);
	}
}
