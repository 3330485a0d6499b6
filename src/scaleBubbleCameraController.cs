/*
 * Fits the bubble camera to the screen's height-to-width ratio relative to 1.5, changing both its
 * viewport height and its orthographic size.
 */
using UnityEngine;

public class scaleBubbleCameraController : MonoBehaviour 
{
    void Start()
    {
        float screenAspect = (float)Screen.height / (float)Screen.width;
        // E.g. 1920 high by 1080 wide gives 1.778 and a delta of 0.278, so the rect height is
        // about 0.941 and the size about 10.35.
        float aspectDelta = screenAspect - 1.5f; //1.5f = 3/2 aspect ratio

        Camera cam = GetComponent<Camera>();

        float rectY = 0.93f + aspectDelta * 0.04f;
        cam.rect = new Rect(0, 0, 1f, rectY);


        float orthoSize = 8.54f + aspectDelta * 6.5f;
        cam.orthographicSize = orthoSize;
    }
}
