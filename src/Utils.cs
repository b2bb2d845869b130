/*
 * getRandom scales Random.value onto min..max, so 0.5 with 2 and 6 gives 4.
 */
using UnityEngine;

public class Utils : MonoBehaviour {

	public Utils()
	{
	}

	public static float getRandom(float min, float max)
	{
		return min + UnityEngine.Random.value*(max-min);
	}

}
