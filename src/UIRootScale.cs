using UnityEngine;

/// <summary>
/// Fits a window made for a 640x960 screen to the screen; a pop-up keeps the scale of the window
/// under it, so the scale is only taken when isPopUp is false.
/// </summary>
public class UIRootScale : MonoBehaviour
{
    public static bool isPopUp = false;
    public static float originalScaleX = 1f;
    public static float originalScaleY = 1f;

    void Awake()
    {
        if (!isPopUp)
        {
            originalScaleX = Screen.width / 640f;
            originalScaleY = Screen.height / 960f;
        }
    }
}
