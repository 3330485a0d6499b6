/*
 * Swaps one UISprite between its enabled, disabled and pressed names as the component is enabled,
 * disabled or pressed, and raises event_buttonClick on click only while enabled.
 */
using UnityEngine;

/// <summary>
/// Window button: shows its enabled, disabled or pressed sprite and reports clicks while enabled.
/// </summary>
public class BaseButton : MonoBehaviour
{
    public delegate void ButtonEventHandler(BaseButton button);
    public event ButtonEventHandler event_buttonClick;

    public string enabledSpriteName;
    public string disabledSpriteName;
    public string pressedSpriteName;
    public UISprite sprite;
    public UILabel label;

    void Awake()
    {
        // Falls back to the first child UISprite, and with no enabled name set takes the sprite's
        // current name as the enabled one.
        if (sprite == null)
        {
            sprite = GetComponentInChildren<UISprite>();
        }
        if (string.IsNullOrEmpty(enabledSpriteName) && sprite != null)
        {
            enabledSpriteName = sprite.spriteName;
        }
    }

    void OnEnable()
    {
        ApplySprite();
    }

    void OnDisable()
    {
        ApplySprite();
    }

    public void ApplySprite()
    {
        // An empty name leaves the sprite as it is, so a button with no disabledSpriteName keeps
        // its look when disabled.
        string spriteName = enabled ? enabledSpriteName : disabledSpriteName;
        if (sprite != null && !string.IsNullOrEmpty(spriteName))
        {
            sprite.spriteName = spriteName;
        }
    }

    public void setSprite(string spriteName)
    {
        // While disabled the new name is not shown; it appears on enabling.
        enabledSpriteName = spriteName;
        ApplySprite();
    }

    void OnPress(bool isPressed)
    {
        if (!enabled)
        {
            return;
        }
        if (isPressed && sprite != null && !string.IsNullOrEmpty(pressedSpriteName))
        {
            sprite.spriteName = pressedSpriteName;
        }
        else
        {
            ApplySprite();
        }
    }

    void OnClick()
    {
        if (enabled && event_buttonClick != null)
        {
            event_buttonClick(this);
        }
    }
}
