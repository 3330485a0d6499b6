/*
 * Fades a map shadow in and out in response to the EnableShadowMap and DisableShadowMap events,
 * which ViewCameraController raises when zooming in and out. Each fade is a 0.25 s alpha animation
 * on an AnimationShadow component added in Awake.
 */
using System;
using UnityEngine;

public class ShadowMap : MonoBehaviour
{
    private AnimationShadow _animationShadow;

    void Awake()
    {
        _animationShadow = gameObject.AddComponent<AnimationShadow>();

        EventDispatcher.Instance.AddEventHandler("EnableShadowMap", show);
        EventDispatcher.Instance.AddEventHandler("DisableShadowMap", hide);
    }

    /// <summary>
    /// Handlers here are tied to the object's lifetime, not to its enabled state, so a disabled
    /// ShadowMap still fades.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveEventHandler("EnableShadowMap", show);
        EventDispatcher.Instance.RemoveEventHandler("DisableShadowMap", hide);
    }


    private void show(EventArgs eventArgs)
    {
        PopUpEventArgs showEventArgs = new PopUpEventArgs();
        showEventArgs.durationAnimation = 0.25f;
        showEventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;

        _animationShadow.show(showEventArgs);
    }

    private void hide(EventArgs eventArgs)
    {
        PopUpEventArgs hideEventArgs = new PopUpEventArgs();
        hideEventArgs.durationAnimation = 0.25f;
        hideEventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;

        _animationShadow.hide(hideEventArgs);
    }
}
