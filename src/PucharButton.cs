/*
 * Toggles one purchase item between its locked and unlocked look, with exactly one of the two
 * objects active.
 */
using UnityEngine;

public class PucharButton : MonoBehaviour {

	public GameObject unlockedObj;
	public GameObject lockedObj;
	public PucharType pucharType;

	public void setUnlocked(bool fl) {
		unlockedObj.SetActive (fl);
		lockedObj.SetActive (!fl);
	}
}
