/*
 * Scrolls the renderer's main texture offset each frame at uvAnimationRate units per second.
 */
using UnityEngine;

public class ShiftedTexture : MonoBehaviour
{

    public Renderer renderer;
    protected Vector2 uvOffset = Vector2.zero;

    public Vector2 uvAnimationRate = new Vector2 (0.3f, 0.3f);

    void Start ()
    {
    }
    
	// Update is called once per frame
	void Update () {

        // Resets each axis to 0 once it reaches 1, before adding this frame's step.
        if (uvOffset.x >= 1.0f) {
            uvOffset.x = 0;            
        }
        if (uvOffset.y >= 1.0f) {
            uvOffset.y = 0;
        }

        uvOffset += uvAnimationRate * Time.deltaTime;
        renderer.material.mainTextureOffset = uvOffset;

    }
}
