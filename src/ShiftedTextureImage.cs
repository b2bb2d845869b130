/*
 * Scrolls the UI Image's texture offset each frame at uvAnimationRate per second, wrapping each
 * axis at 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShiftedTextureImage : MonoBehaviour
{

    public Image _image;
    protected Vector2 uvOffset = Vector2.zero;

    public Vector2 uvAnimationRate = new Vector2 (0.3f, 0.3f);

    void Start ()
    {
    }
    
	// Update is called once per frame
	void Update () {

        if (uvOffset.x >= 1.0f) {
            uvOffset.x = 0;            
        }
        if (uvOffset.y >= 1.0f) {
            uvOffset.y = 0;
        }

        uvOffset += uvAnimationRate * Time.deltaTime;
		// Writes to the material actually used for drawing, through its _MainTex property.
		_image.materialForRendering.SetTextureOffset("_MainTex", uvOffset);

	}
}
