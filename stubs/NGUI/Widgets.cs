// Stand-in for the NGUI 2.x interface library's widgets and panels: they keep their text, sprite name, texture,
// colour, alpha, depth and clipping, so the console player can print them; nothing is drawn.
using System.Linq;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mDepth;
    UIPanel mPanel;

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }

    /// <summary>The panel that draws this widget: the nearest one up the hierarchy.</summary>
    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
                for (Transform t = transform; t != null && mPanel == null; t = t.parent) mPanel = t.GetComponent<UIPanel>();
            return mPanel;
        }
        set { mPanel = value; }
    }

    /// <summary>Alpha as drawn: the widget's own times its panel's.</summary>
    public float finalAlpha { get { return alpha * (panel != null ? panel.alpha : 1f); } }

    public void ParentHasChanged() { mPanel = null; }
    public virtual void MakePixelPerfect() { }
    public virtual Texture mainTexture { get; set; }
    public virtual Vector2 relativeSize { get { return Vector2.one; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }

    /// <summary>Size of the printed text in units of the label's scale: about half a unit a character, one a line.</summary>
    public override Vector2 relativeSize
    {
        get
        {
            string[] lines = mText.Split('\n');
            return new Vector2(Mathf.Max(1, lines.Max(l => l.Length)) * 0.5f, lines.Length);
        }
    }

    /// <summary>Moves the label back inside the camera's view if it has left it.</summary>
    public void restrictWithinCamera(Camera cam)
    {
        if (cam == null) return;
        Vector3 v = cam.WorldToViewportPoint(transform.position);
        Vector3 clamped = new Vector3(Mathf.Clamp01(v.x), Mathf.Clamp01(v.y), v.z);
        if (clamped != v) transform.position = cam.ViewportToWorldPoint(clamped);
    }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;

    public override Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] Vector4 mClipRange = Vector4.zero;

    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
    public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
}

/// <summary>Base of the tweens and the draggable panel: time that ignores the time scale.</summary>
public class IgnoreTimeScale : MonoBehaviour
{
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
    public UIWidget widgetContainer;
    public Vector2 relativeOffset = Vector2.zero;
}
