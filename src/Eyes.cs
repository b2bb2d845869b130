/*
 * Tags a face part object with the emotion it displays.
 */
using UnityEngine;

public class Eyes : MonoBehaviour {

	public Emotion emotion;

	public Eyes() {

	}
		
}
