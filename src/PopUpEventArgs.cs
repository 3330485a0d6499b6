using System;

/// <summary>
/// What every pop-up event carries: which pop-up, its layer, and how it and its shadow animate.
/// </summary>
public class PopUpEventArgs : EventArgs
{
    public enum PopUpAnimation
    {
        None,
        LeftSwipe,
        RightSwipe,
        UpSwipe,
        DownSwipe,
        IncScaleWithAlpha,
        DecScaleWithAlpha
    }

    public enum ShadowAnimation
    {
        None,
        Alpha,
        LeftSwipe,
        RightSwipe,
        UpSwipe,
        DownSwipe
    }

    public string id;
    public int layer;
    public float durationAnimation = 0.3f;
    public PopUpAnimation popUpAnimation = PopUpAnimation.None;
    public ShadowAnimation shadowAnimation = ShadowAnimation.None;
}
