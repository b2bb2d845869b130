/*
 * Holds a level's step table, ball prefabs and time scale table and answers Environment's per-hit
 * queries. Step lookups scan data from the end and return the last step whose hitsDone has been
 * reached, which relies on data being in ascending hitsDone order.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelData : MonoBehaviour {

	public int score;

	public int sceneryIndex = -1;
	public int sceneryType = -1;

	public List<BallsData> data;

	public List<GameObject> ballPrefabs;

	public GameObject levelMiniature;

	protected int currentBallInd;

	public int baseUp;
	public int baseDiff = 3;

	protected int nextUp;

	public int upMin;

	public bool allowRandomSide = false;

	private bool endless = false;

	protected float[] levelTimeScales = {1.1f, 1.0f, 0.9f, 0.8f, 0.75f, 0.7f, 0.65f, 0.6f, 0.55f, 0.5f, 0.49f};

	public void init(bool endle = false) {
		if(baseUp > 0) {
			nextUp = upMin + baseUp + (int) (Random.value * baseDiff);
		}

		endless = endle;

		List<GameObject> templist = new List<GameObject>();
		List<GameObject> remainingSpecial = new List<GameObject>();
		// Endless order: two of the first four prefabs, in random order, lead, then all remaining
		// prefabs follow shuffled; this needs at least four prefabs.
		if(endless) {
			for(int i = 0; i < 4; i++) {
				remainingSpecial.Add(ballPrefabs[i]);
			}
			for(int i = 0; i < 2; i++) {
				int jj = Mathf.Min((int) (Random.value * remainingSpecial.Count), remainingSpecial.Count - 1);
				templist.Add(remainingSpecial[jj]);
				ballPrefabs.Remove(remainingSpecial[jj]);
				remainingSpecial.RemoveAt(jj);
			}
			while(ballPrefabs.Count > 0) {
				int jj = Mathf.Min((int) (Random.value * ballPrefabs.Count), ballPrefabs.Count - 1);
				templist.Add(ballPrefabs[jj]);
				ballPrefabs.RemoveAt(jj);
			}
			ballPrefabs = templist;
		}
	}

	public float[] getLevelTimeScales() {
		return levelTimeScales;
	}

	public int getBallsNumber(int hits) {
		// With steps at 0, 10 and 25 hits for 1, 2 and 3 balls, hit 12 gives 2; below every step
		// gives 1.
		for(int i = data.Count - 1; i >= 0; i--) {
			if(hits >= data[i].hitsDone) {
				return data[i].ballsNumber;
			}
		}
		return 1;
	}

	public float getTimeScale(int hits) {
		for(int i = data.Count - 1; i >= 0; i--) {
			if(hits >= data[i].hitsDone) {
				return data[i].customTimeScale;
			}
		}
		return -1.0f;
	}

	public GameObject getBallPrefab() {
		GameObject go = ballPrefabs[currentBallInd];
		currentBallInd++;
		// Wraps to the start so prefabs repeat in order.
		if(currentBallInd > ballPrefabs.Count - 1) {
			currentBallInd = 0;
		}
		return go;
	}

	public bool shouldBeUp(int hits) {
		if(baseUp > 0) {
			// An up throw comes about every baseUp to baseUp + baseDiff - 1 hits: with baseUp 5
			// and baseDiff 3, after one at hit 20 the next is 25 to 27.
			if(hits >= nextUp && nextUp > 0) {
				nextUp = hits + baseUp + (int) (Random.value * baseDiff);
				return true;
			}
		}
		return false;
	}

	public int getBallsMax() {
		int max = 1;
		for(int i = data.Count - 1; i >= 0; i--) {
			if(data[i].ballsNumber > max) {
				max = data[i].ballsNumber;
			}
		}
		return max;
	}
}
