/*
 * Marks the visible screen corners in world space at startup and moves the camera object between
 * preset positions.
 */
using UnityEngine;
using DG.Tweening;

public class SceneCamera : MonoBehaviour
{

    public Camera cam;

    public Transform topLeft;
    public Transform bottomRight;

    private LTDescr desc;

    public Transform[] positions;


    void Awake ()
    {
        topLeft.position = cam.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0));
        bottomRight.position = cam.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0));
    }

    public void goToPosition (CameraPosition pos) {
        // Stops any running tween on the transform so the new 0.3-second move replaces it.
        DOTween.Kill(gameObject.transform);
        gameObject.transform.DOMove(positions[(int)pos].position, 0.3f);
    }
}
