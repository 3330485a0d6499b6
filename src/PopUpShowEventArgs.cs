using UnityEngine;

/// <summary>
/// Opening a pop-up: the shadow and the touch block behind it are on unless turned off.
/// </summary>
public class PopUpShowEventArgs : PopUpEventArgs
{
    public Color32 colorShadow = new Color32(0, 0, 0, 180);
    public bool turnShadow = true;
    public bool turnTouchBlock = true;
}
