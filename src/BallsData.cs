/*
 * Ball count and time scale (-1 for none) that apply from hitsDone hits on.
 */
using UnityEngine;

public class BallsData : MonoBehaviour {

	public int ballsNumber;
	public int hitsDone;
	public float customTimeScale = -1.0f;

	public BallsData() {
	}
}
