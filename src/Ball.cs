/*
 * Runs one ball through its states: fly sets a ballistic arc toward a hand's destination or a
 * random push straight up, registers the ball as flying with that side's Scope and marks it AIR.
 * Trigger callbacks then set LEFT or RIGHT on entering a Scope, LOST on reaching the ground, or
 * collect a star. setGoToDest grabs at once, or, while the ball is in the air, on its next Scope
 * entry.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	public BallState currentState;

	protected Transform leftPoint;
	protected Transform rightPoint;

	protected LTDescr desc;

	protected float v0 = 8.0f;
	protected float throwAngle = 77f;
	protected float xspeed;
	protected float yspeed;
	protected bool flying;

	protected float flyingTime;
	protected Vector3 startPos;
	protected float destFlyTime;

	public float rotateSpeed = 180.0f;

	public Rigidbody2D rigid;
	public Collider2D collid;

	public GameObject[] models;

	protected float minStr = 7.0f;
	protected float maxStr = 8.0f;

	protected Transform currentDest;
	protected bool shouldBeGrabed;

	private int ballIndex;

	protected bool started;

	public GameObject levelMiniature;

	protected Juggler juggler;

	public void init(Transform leftStart, Transform rightStart, int bind, int ballPrefabsNumber) {
		ballIndex = bind;
		leftPoint = leftStart;
		rightPoint = rightStart;
		// Models cycle by index: with 3 models, ball 4 shows model 1, and every other model is
		// deactivated.
		int ind = ballIndex %  models.Length;
		for(int i = 0; i < models.Length; i++) {
			models[i].SetActive(i == ind);
		}
		juggler = GameEngine.instance.getEnvironment().juggler;
	}

	public void setThrowAngle(float ang) {
		throwAngle = ang;
	}

	public void fly(bool left, bool up, bool newBall) {
		currentDest = left ? leftPoint : rightPoint;

		// A newly added ball flies 10% lower, e.g. 77° becomes 69.3°, giving a flatter arc.
		float tA = throwAngle;
		if (newBall) {
			tA *= 0.9f;
		}


		Vector3 velVec = BallisticVel(currentDest, tA);

		if(up) {
			// An up throw discards the ballistic velocity for a vertical speed between minStr and
			// maxStr; currentDest is still set, so a later grab goes to that side.
			velVec =  Vector3.up * ((Random.value) * (maxStr - minStr) + minStr);
		}

		Scope scope = left ? juggler.leftScope : juggler.rightScope;
		if(scope != null) {
			scope.addFlyingBall(this, Time.time);
		}

		rigid.bodyType = RigidbodyType2D.Dynamic;
		rigid.velocity = velVec;
		currentState = BallState.AIR;

		if (rotateSpeed > 0) {
			rigid.AddTorque(rotateSpeed);
		}

		started = true;

	}

	public void setGoToDest() {

		if (currentState != BallState.AIR) {
			handleGrab();
		} else {
			shouldBeGrabed = true;
		}

	}

	protected void handleGrab() {
		shouldBeGrabed = false;
		if(rigid != null && currentDest != null) {
			rigid.velocity = Vector2.zero;
			rigid.bodyType = RigidbodyType2D.Kinematic;
			// The offset spreads grabbed balls sideways by index: ball 3 gives (1 - 0.5) * 2 * 3 *
			// 0.03 = 0.09 to the right, ball 2 gives -0.06, ball 0 none.
			LeanTween.move(gameObject, currentDest.position + (ballIndex % 2 - 0.5f) * 2.0f * ballIndex * 0.03f * Vector3.right, 0.1f).setOnComplete(ballGrabbed);
		}
		currentState = BallState.GRABBED;
	}

	void Update() {
		if(started && currentState != BallState.LOST) {
		}
	}

	protected void ballGrabbed() {
		rigid.angularVelocity = 0;
		// Doubles the grab offset (ball 3 ends 0.18 to the right) before GameEngine is told the
		// ball is caught.
		LeanTween.move(gameObject, currentDest.position + (ballIndex % 2 - 0.5f) * 2.0f * ballIndex * 0.06f * Vector3.right, 0.1f);
		GameEngine.instance.ballGrabbed(this);
	}

	/// <summary>
	/// Returns a launch velocity that reaches target at the given elevation angle under
	/// Physics.gravity. Example: target 2 units to the side at equal height, 77° and gravity 9.81:
	/// direction (2, 8.66), speed sqrt(2 * 9.81 / sin 154°) ≈ 6.7.
	/// </summary>
	private Vector3 BallisticVel(Transform target, float angle)
	{
		var dir = target.position - transform.position;  // get target direction
		var h = dir.y;  // get height difference
		dir.y = 0;  // retain only the horizontal direction
		var dist = dir.magnitude;  // get horizontal distance
		var a = angle * Mathf.Deg2Rad;  // convert angle to radians
		dir.y = dist * Mathf.Tan(a);  // set dir to the elevation angle
		dist += h / Mathf.Tan(a);  // correct for small height differences
							  // calculate the velocity magnitude
		var vel = Mathf.Sqrt(dist * Physics.gravity.magnitude / Mathf.Sin(2 * a));
		return vel * dir.normalized;
	}

	public bool isInAir() {
		return currentState == BallState.AIR;
	}

	protected void OnTriggerEnter2D(Collider2D other) {
		Scope scope = other.gameObject.GetComponentInParent<Scope>();
		if(scope != null) {
			scope.addBall(this);
			if(scope.left) {
				currentState = BallState.LEFT;
			} else {
				currentState = BallState.RIGHT;
			}
			if(shouldBeGrabed) {
				handleGrab();
			}
		}  else if(other.gameObject.layer == GameEngine.GROUND_LAYER) {
			handleGround();
		} else if(other.gameObject.layer == GameEngine.STAR_LAYER) {
			Star star = other.gameObject.GetComponentInParent<Star>();
			if(!star.isHidden()) {
				GameEngine.instance.onStarCollected();
				star.hide();
			}
		}
	}

	protected void handleGround() {
		GameEngine.instance.handleLost();
		collid.isTrigger = false;
		gameObject.layer = 11;
		currentState = BallState.LOST;

	}

	protected void OnTriggerExit2D(Collider2D other) {
		Scope scope = other.gameObject.GetComponentInParent<Scope>();
		if(scope != null) {
			scope.removeBall(this);
		}
	}
}
