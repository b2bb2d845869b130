using UnityEngine;

/// <summary>
/// Spins its RectTransform around Z at speed degrees per second, independent of frame rate.
/// </summary>
public class Rotable : MonoBehaviour {

	public RectTransform rt;
	public float speed = 30f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		rt.Rotate (new Vector3 (0, 0, Time.deltaTime * speed));
	}
}
