using UnityEngine;

/// <summary>
/// A level backdrop with several variants; init shows one of them and hides the rest.
/// </summary>
public class Scenery : MonoBehaviour {

	public GameObject[] variants;

	/// <summary>
	/// -1 picks a variant at random.
	/// </summary>
	public void init(int type) {
		if(type == -1) {
			type = (int) (Random.value * variants.Length);
		}
		for(int i = 0; i < variants.Length; i++) {
			variants[i].SetActive(i == type);
		}
	}
}
