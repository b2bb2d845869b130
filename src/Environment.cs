/*
 * Runs one juggling session: init picks the level data, builds the juggler with its first ball and
 * places the spawn points, then each left or right press that its Scope accepts counts a hit in
 * onScore. Endless mode counts score up, while levels mode counts down from the level's required
 * score to completion. When the current step needs more balls, addNextBall spawns one after a
 * computed delay and throws it in. Time scale changes are blended over frames by handleTimeScale
 * through changeTime, startTimeScale and destTimeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Environment : MonoBehaviour {

	public Transform jugglerPosition;

	public Juggler juggler;

	public GameObject ballPrefab;
	protected int score;

	public Transform leftSpawn;
	public Transform rightSpawn;

	protected int level;

	protected float destTimeScale;
	protected float startTimeScale;

	protected GameMode currentMode;
	protected int currentLevel;
	public LevelData[] levels;

	public LevelData[] extremeLevels;

	public LevelData endlessLevel;
	protected LevelData currentLevelData;

	protected float currentFlyTime = 1.0f;

	protected int hits;

	protected bool inited;

	protected bool addingBall;

	protected int nextBallScore = 5;
	protected int scoreDiff = 5;

	protected float[] levelTimeScales = {0.95f, 0.85f, 0.73f, 0.7f, 0.65f, 0.6f};

	/// <summary>
	/// Starts at 1 so no blend runs until something resets it to 0.
	/// </summary>
	protected float changeTime = 1.0f;

	protected float uiJugglerScale = 3.5f;

	public List<Ball> currentBalls = new List<Ball>();

	private Transform topLeft;
	private Transform bottomRight;

	public StarProducer starProducer;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt stars;

	protected Vector3 jugglerScale = Vector3.one;

	public GameObject[] scenery;

	protected bool uiEnv;

	protected bool done;
	protected bool finished;

	protected float[] timeouts = {1.0f, 1.0f, 0.8f, 0.7f, 0.6f, 0.5f, 0.4f, 0.3f, 0.25f};

	protected bool normal;

	protected int prevAddHits;
	protected bool continuation;

	public void init(int level, GameMode mode, Juggler jugglerPrefab, bool forUI, bool norm) {

		normal = norm;
		Debug.Log("NORMAL : " + normal + " " + Time.time);

		currentMode = mode;
		currentLevel = level;
		// Extreme play swaps the whole level table, so currentLevel indexes extremeLevels.
		if(!normal) {
			levels = extremeLevels;
		}
			
		if(currentLevel >= 0) {
			currentLevelData = levels[currentLevel];
		} else {
			currentLevelData = endlessLevel;
			currentMode = GameMode.ENDLESS;
			// Index 0 is left out here; the UI environment shows scenery 0.
			currentLevelData.sceneryIndex = 1 + (int) (Random.value * (scenery.Length - 1));
			currentLevelData.sceneryType = (int) (Random.value * 3);
		}

		// Level data must be initialised and assigned before createJuggler, because addBall reads
		// its prefab list.
		currentLevelData.init(currentMode == GameMode.ENDLESS);

		createJuggler(jugglerPrefab.gameObject, forUI);
		levelTimeScales =  currentLevelData.getLevelTimeScales();
		// Play starts at the level's first time scale; the field's own defaults are replaced by
		// the level's table.
		Time.timeScale = levelTimeScales[0];

		if(currentMode == GameMode.LEVELS) {
			score =  currentLevelData.score;
		}

		topLeft = GameEngine.instance.sceneCamera.topLeft;
		bottomRight = GameEngine.instance.sceneCamera.bottomRight;

		// Spawn points sit one unit beyond the camera's topLeft and bottomRight x, keeping their y
		// and z.
		leftSpawn.transform.position = new Vector3(topLeft.position.x - 1, leftSpawn.transform.position.y, leftSpawn.transform.position.z);
		rightSpawn.transform.position = new Vector3(bottomRight.position.x + 1, rightSpawn.transform.position.y, rightSpawn.transform.position.z);

		inited = true;
		starProducer.init();

		uiEnv = forUI;

		if(forUI) {
			activateScenery(0);
		} else {
			activateScenery(currentLevelData.sceneryIndex, currentLevelData.sceneryType);
		}


	}


	public bool isNormal () {
		return normal;
	}

	public void hideScenery() {
	}

	public void showScenery() {
	}

	public bool isEndless() {
		return currentMode == GameMode.ENDLESS;
	} 

	public bool isUI() {
		return uiEnv;
	}

	protected void activateScenery(int sc, int sceneryType = -1) {
		bool act = false;
		// -1 picks a random index from 1 up; only the active scenery gets init with sceneryType.
		if(sc == -1) { sc = 1 + (int) (Random.value * (scenery.Length - 1)); }
		for (int i = 0; i < scenery.Length; i++) {
			act = sc == i;
			scenery[i].SetActive(act);
			if(act) {
				Scenery scen = scenery[i].GetComponent<Scenery>();
				if(scen != null) {
					scen.init(sceneryType);
				}
			}
		}
	}

	public int getStars() {
		return stars;
	}

	public void increaseStars(int sr) {
		stars += sr;
		GameEngine.instance.increaseTotalStars(sr);
	}

	public Vector3 getUIJugglerScale() {
		return Vector3.one * uiJugglerScale;
	}

	public void createJuggler(GameObject prefab, bool forUI) {
		// Existing balls and juggler are destroyed first so recreating the juggler leaves no
		// strays.
		for(int i = 0; i < currentBalls.Count; i++) {
			Destroy(currentBalls[i].gameObject);
		}
		currentBalls.Clear();
		if(juggler != null) {
			Destroy(juggler.gameObject);
		}
		GameObject go = Instantiate(prefab);
		juggler = go.GetComponent<Juggler>();
		juggler.transform.position = jugglerPosition.position;
		juggler.transform.parent = transform;
		Debug.Log("Creating juggler " + juggler.jugglerId + " " + Time.time);
		if(forUI) {
			juggler.transform.localScale = Vector3.one * uiJugglerScale;
			if(GameEngine.instance.playerVals.isJugglerUnlocked(juggler.jugglerId)) {
				juggler.setAutoJuggling();
			}
		}

		addBall(juggler.leftScope.ballSpawnPoint.position, forUI, juggler.ballPrefab);
		if(forUI) {
			// In the UI the single ball follows the juggler's transform, shrunk to 0.23 and thrown
			// at 68°.
			currentBalls[0].transform.parent = juggler.transform;
			currentBalls[0].transform.localScale = 0.23f * Vector3.one;
			currentBalls[0].setThrowAngle(68f);
		}

		juggler.showOczy(Emotion.NORMAL);
	}

	public LevelData getCurrentLevelData() {
		return currentLevelData;
	}


	public bool isFinished() {
		return finished;
	}

	public void setFinished() {
		finished = true;
	}

	public void hideJuggler(bool immed) {
		if(immed) {
			juggler.gameObject.SetActive(false);
		} else {
			juggler.transform.DOScaleY(0, 0.3f);
		}
		for(int i = 0; i < currentBalls.Count; i++) {
			currentBalls[i].gameObject.SetActive(false);
		}
	}

	public void showJuggler() {
		juggler.transform.DOScaleY(uiJugglerScale, 0.3f);
		for(int i = 0; i < currentBalls.Count; i++) {
			currentBalls[i].gameObject.SetActive(true);
		}
	}

	public int getCurrentRequiredScore() {
		return currentLevelData.score;
	}

	public int getHits() {
		return hits;
	}

	protected Ball addBall(Vector3 pos, bool forUI = false, GameObject ballPr = null) {
		GameObject ballPref = ballPrefab;
		if(forUI) {
			if(ballPr != null) {
				ballPref = ballPr;
			}
		} else {
			// Game balls rotate through the level's prefab list when it has entries; otherwise
			// ballPrefab is used.
			if(currentLevelData.ballPrefabs.Count > 0) {
				ballPref = currentLevelData.getBallPrefab();
			}
		}
		GameObject bGo = Instantiate(ballPref);
		Ball ball = bGo.GetComponent<Ball>();
		ball.transform.parent = transform;
		ball.transform.position = pos;
		currentBalls.Add(ball);
		// The index passed is the ball's list position, so the first ball is 0; Ball uses it for
		// its model and grab offset.
		ball.init(juggler.leftScope.destTransform, juggler.rightScope.destTransform, currentBalls.Count - 1, currentLevelData.ballPrefabs.Count);

		return ball;
	}

	public int getScore() {
		return score;
	}

	public void hideScopes(bool immed = false) {
		juggler.hideScopes(immed);
	}

	public void handleLeft() {
		if(juggler.handlePressed(true, currentLevelData.shouldBeUp(hits), shouldBeGrabbed())) {
			onScore(true);
			GameEngine.instance.updateScore(score);
			// hits was already incremented by onScore, so the first accepted left press starts the
			// Korpus; handleRight never does.
			if(hits == 1) {
				juggler.start();
			}
		}
	}

	public bool shouldBeGrabbed() {
		bool levelsMode = currentMode == GameMode.LEVELS;
		// Levels mode asks presses to grab once the remaining count drops to the level's ball
		// maximum: with 20 required and 3 balls, from score 3 on.
		if(levelsMode && score <= currentLevelData.getBallsMax()) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Both modes spawn a ball only when the step needs more than are present, none is being added,
	/// and, after a continue, at least two hits have passed since the last add (prevAddHits 10
	/// allows hit 12). Otherwise a step with its own time scale starts a blend to it.
	/// </summary>
	protected void onScore(bool left) {

		SoundEngine.getInstance().playEffectClip(GameplayEffect.THROW);

		hits++;
		if(currentMode == GameMode.ENDLESS) {
			score++;

			starProducer.handleScore(hits);

			int balls = currentLevelData.getBallsNumber(hits);
			float destTs = currentLevelData.getTimeScale(hits);
			if(balls > currentBalls.Count && !addingBall && (!continuation || hits - prevAddHits > 1)) {
				StartCoroutine(addNextBall(currentBalls.Count, left, destTs));
				GameEngine.instance.handleNewLevel(level);
			} else {
				//Level changed
				if(destTs != -1) {
					changeTime = 0.0f;
					startTimeScale = Time.timeScale;
					destTimeScale = destTs;
				}
			}
		} else {
			score--;
			// Reaching zero completes the level: the time scale blends toward 1.5 and the star and
			// ball logic is skipped.
			if(score == 0) {
				changeTime = 0.0f;
				startTimeScale = Time.timeScale;
				destTimeScale = 1.5f;
				GameEngine.instance.handleLevelCompleted(currentLevel);
				return;
			}
			starProducer.handleScore(hits);

			int balls = currentLevelData.getBallsNumber(hits);
			float destTs = currentLevelData.getTimeScale(hits);
			if(balls > currentBalls.Count && !addingBall && (!continuation || hits - prevAddHits > 1)) {
				StartCoroutine(addNextBall(currentBalls.Count, left, destTs));
			} else {
				//Level changed
				if(destTs != -1) {
					changeTime = 0.0f;
					startTimeScale = Time.timeScale;
					destTimeScale = destTs;
				}
			}
		}
	}

	public void handleLost() {
		juggler.handleLost();
	}

	/// <summary>
	/// The ball appears on the spawn side and flies to the other, so sc is its destination Scope.
	/// Its launch waits on the last ball flying to that Scope: 2.5 / max balls, clamped to
	/// 0.3..1.0, minus that ball's flight so far, not below 0; with no such ball, 0.5 s. Example: 4
	/// max balls gives 0.625, less 0.2 s already flown, 0.425 s.
	/// </summary>
	private IEnumerator addNextBall(int balls, bool left, float destTs) {
		addingBall = true;

		prevAddHits = hits;

		int maxB = currentLevelData.getBallsMax();

		// Later normal levels, endless and extreme play spawn from a random side.
		if(currentLevel > 5 || currentLevel < 0 || !normal) {
			left = Random.value > 0.5f;
		}

		Scope sc = !left ? juggler.leftScope : juggler.rightScope;
		float startTime = 0.0f;
		Ball bl = sc.getLastFlyingBall(out startTime);
		float timeout = 0.5f;
		if(bl != null) {
			Debug.Log("Has time and start : " + Time.time + " " + startTime);
			float flightTime = Time.time - startTime;
			timeout = 1.0f;
			if(maxB > 1) {
				maxB = Mathf.Clamp(maxB, 1, 6);
				timeout = 2.5f/maxB;
			}

			timeout = Mathf.Clamp(timeout, 0.3f, 1.0f);
			timeout -= flightTime;
			timeout = Mathf.Clamp(timeout, 0, 5);
		}
		Debug.Log("Determined timeout: " + left + " " + timeout);
		Vector3 pos = left ? leftSpawn.position : rightSpawn.position;
		Ball ball = addBall(pos);
		// The ball is registered with its future launch time and kept inactive until the wait
		// ends.
		sc.addFlyingBall(ball, Time.time + timeout);
		ball.gameObject.SetActive(false);
		yield return new WaitForSeconds(timeout);
		SoundEngine.getInstance().playUIClip(UIClipType.NEW_LEVEL);
		changeTime = 0.0f;
		startTimeScale = Time.timeScale;
		if(destTs == -1) {
			// With no custom scale, the speed follows the table entry for the new ball count,
			// capped at the last entry: 3 balls with LevelData's table gives 0.8.
			destTimeScale = levelTimeScales[(currentBalls.Count) < levelTimeScales.Length ? currentBalls.Count : levelTimeScales.Length - 1];
		} else {
			destTimeScale = destTs;
		}
		ball.gameObject.SetActive(true);
		ball.fly(!left, false, true);
		addingBall = false;
		juggler.showOczy(Emotion.SURPRISED);
	}

	public void handleContinue() {
		juggler.leftScope.clearBalls();
		juggler.rightScope.clearBalls();
		for(int i = 0; i < currentBalls.Count; i++) {
			Destroy(currentBalls[i].gameObject);
		}
		currentBalls.Clear();
		juggler.showScopes();
		juggler.start();
		juggler.showOczy(Emotion.NORMAL);

		bool left = Random.value > 0.5f;

		// continuation makes later adds in onScore wait for a gap of two hits after this one.
		continuation = true;

		// The restart is one ball with no custom scale, so the time scale follows the one-ball
		// table entry.
		StartCoroutine(addNextBall(currentBalls.Count, left, -1));

	}

	public int getBallsToGrab() {
		return currentLevelData.getBallsMax();
	}

	void Update() {
		handleTimeScale();
	}

	public bool isDone() {
		return done;
	}

	public void setDone() {
		done = true;
	}

	public void setBallsToDest() {
		// Each ball grabs now or on its next Scope entry; the juggler then stops and hides its
		// scopes.
		for(int i = 0; i < currentBalls.Count; i++) {
			currentBalls[i].setGoToDest();
		}
		juggler.handleDone();
	}

	public void stop() {
		juggler.stop();
	}

	private void handleTimeScale() {
		if(changeTime < 1.0f && Time.timeScale != 0) {
			// Blend lasts 0.2 s of scaled time, since deltaTime is scaled; a pause (0) holds it.
			changeTime += Time.deltaTime * 5.0f;
			// Lerp caps at 1, so the blend ends exactly on destTimeScale: from 0.9 toward 0.7, a
			// 0.1 s frame makes changeTime 0.5 and the scale 0.8.
			Time.timeScale = Mathf.Lerp(startTimeScale, destTimeScale, changeTime);
		} 
	}

	public void handleRight() {
		if(juggler.handlePressed(false, currentLevelData.shouldBeUp(hits), shouldBeGrabbed())) {
			onScore(false);
			GameEngine.instance.updateScore(score);
		}
	}
}
