// Stand-in for NGUI 2.x's input side: the UI camera turns a touch on a collider into OnPress(true), OnClick and
// OnPress(false) on its object, and the button helpers and draggable panels that the game configures.
using System.Linq;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public bool useMouse = true;
    public bool useTouch = true;

    static GameObject pressed;

    /// <summary>The camera of the first active UI camera.</summary>
    public static Camera mainCamera
    {
        get
        {
            UICamera ui = FindObjectOfType<UICamera>();
            return ui != null ? ui.GetComponent<Camera>() : null;
        }
    }

    /// <summary>A click as NGUI's camera sends it: OnPress(true), OnClick, OnPress(false).</summary>
    public static void Tap(GameObject go)
    {
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        if (go != null) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        if (go != null) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
    }

    void Update()
    {
        if (this != FindObjectOfType<UICamera>() || (!useMouse && !useTouch)) return;
        if (Input.GetMouseButtonDown(0))
        {
            Collider hit = Physics.OverlapPoint(GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition));
            pressed = hit != null ? hit.gameObject : null;
            if (pressed != null) pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        }
        else if (Input.GetMouseButtonUp(0) && pressed != null)
        {
            GameObject go = pressed;
            pressed = null;
            Collider hit = Physics.OverlapPoint(GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition));
            if (hit != null && hit.gameObject == go) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            if (go != null) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>Sends functionName to target when its object is clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        GameObject go = target != null ? target : gameObject;
        if (!string.IsNullOrEmpty(functionName)) go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Scales its object to `pressed` while held, back to `hover` on release.</summary>
public class UIButtonScale : MonoBehaviour
{
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    Vector3 mScale;
    bool mStarted;

    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        if (!mStarted) { mStarted = true; mScale = transform.localScale; }
        transform.localScale = isPressed ? Vector3.Scale(mScale, pressed) : Vector3.Scale(mScale, hover);
    }
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
}

/// <summary>A scrolled panel: MoveRelative shifts its content and clipping by the same amount.</summary>
public class UIDraggablePanel : IgnoreTimeScale
{
    public Vector3 currentMomentum = Vector3.zero;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector4 cr = p.clipRange;
            p.clipRange = new Vector4(cr.x - relative.x, cr.y - relative.y, cr.z, cr.w);
        }
    }
}

/// <summary>
/// Centres the draggable panel above it on its own object (the game's local variant): moves the panel by the
/// object's offset with a spring of springStrength, then calls onFinished; oneShot removes it afterwards.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    public bool oneShot;
    public bool inited;

    UIDraggablePanel mPanel;
    Vector3 mTarget;
    bool mMoving;

    void Start() { Recenter(); }

    public void Recenter()
    {
        mPanel = draggablePanelAbove();
        if (mPanel == null) return;
        Vector3 offset = mPanel.transform.InverseTransformPoint(transform.position);
        mTarget = mPanel.transform.localPosition - Vector3.Scale(offset, mPanel.transform.localScale);
        mMoving = true;
    }

    UIDraggablePanel draggablePanelAbove()
    {
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            UIDraggablePanel p = t.GetComponent<UIDraggablePanel>();
            if (p != null) return p;
        }
        return null;
    }

    void Update()
    {
        if (!mMoving || mPanel == null) return;
        Vector3 pos = mPanel.transform.localPosition;
        Vector3 step = Vector3.Lerp(pos, mTarget, Mathf.Clamp01(springStrength * Time.deltaTime)) - pos;
        if ((mTarget - pos).magnitude < 1f) step = mTarget - pos;
        mPanel.MoveRelative(step);
        if ((mTarget - mPanel.transform.localPosition).magnitude > 1e-3f) return;
        mMoving = false;
        if (onFinished != null) onFinished();
        if (oneShot) Destroy(this);
    }
}
