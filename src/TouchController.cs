using UnityEngine;

/// <summary>
/// Turns the pointer into aiming and shooting: pressing on the game field (above the aiming point)
/// draws the aiming line while held, releasing there shoots the bubble in the lemur's hand. Only
/// while the lemur is ready and nothing covers the field: no pop-up, no in-game boost pop-up, and
/// no collider under the pointer but the field's own (a button or touch block takes the touch).
/// </summary>
public class TouchController : MonoBehaviour
{
    private static readonly string[] FieldLayers = { "Bubble", "Roof", "Walls", "FallingDestroyer", "Falling", "MovingBubble" };

    public AimingController aimingController;
    /// <summary> Where shots leave from: x = 0 on the field's centre line, at the lemur's scale. </summary>
    public Transform shotStart;

    private BubblesGridController _gridController;
    private BubbleCreator _bubbleCreator;
    private QueueBubbles _queueBubbles;
    private LemurController _lemurController;
    private BirdController _birdController;
    private UndoController _undoController;
    private bool _aiming;

    public void init(BubblesGridController gridController, QueueBubbles queueBubbles, LemurController lemurController,
                     BirdController birdController, UndoController undoController)
    {
        _gridController = gridController;
        _bubbleCreator = gridController.GetComponent<BubbleCreator>();
        _queueBubbles = queueBubbles;
        _lemurController = lemurController;
        _birdController = birdController;
        _undoController = undoController;
    }

    void Update()
    {
        if (!canShoot())
        {
            stopAiming();
            return;
        }
        Vector3 pointer = Input.mousePosition;
        if (Input.GetMouseButtonDown(0) && isOnField(pointer))
        {
            _aiming = true;
        }
        if (!_aiming)
        {
            return;
        }
        bool upward = pointer.y > GameScreenConsts.AimingPoint.y;
        if (Input.GetMouseButtonUp(0) || !Input.GetMouseButton(0))
        {
            stopAiming();
            if (upward)
            {
                shoot((int)pointer.x, (int)pointer.y);
            }
        }
        else if (upward)
        {
            aimingController.draw((int)pointer.x, (int)pointer.y, _queueBubbles.getCurrentColor());
        }
        else
        {
            aimingController.stopDraw();
        }
    }

    private bool canShoot()
    {
        return _lemurController.isReady() && PopUpManager.Instance.getPeekID() == string.Empty && IngameBoostPopup.runtime == null;
    }

    /// <summary> Nothing but the field's own colliders lies under the pointer. </summary>
    private bool isOnField(Vector3 pointer)
    {
        Camera uiCamera = UICamera.mainCamera;
        int fieldMask = 0;
        foreach (string layer in FieldLayers)
        {
            fieldMask |= 1 << LayerMask.NameToLayer(layer);
        }
        RaycastHit hit;
        return !Physics.Raycast(new Ray(uiCamera.ScreenToWorldPoint(pointer), Vector3.forward), out hit, float.MaxValue, ~fieldMask);
    }

    private void stopAiming()
    {
        if (_aiming)
        {
            _aiming = false;
            aimingController.stopDraw();
        }
    }

    /// <summary> Touches are blocked until the bubble lands (BubblesGridController.addMovingBubble frees them). </summary>
    private void shoot(int x, int y)
    {
        EventDispatcher.Instance.Dispatch("EnableTouchBlock", new System.EventArgs());
        _undoController.saveState();
        _lemurController.throwBubble();
        _birdController.shot();
        int index = _queueBubbles.getCurrent();
        _queueBubbles.shift();

        MovingBubble movingBubble = MovingBubble.createMovingBubble(_bubbleCreator, _gridController, index, Vector3.zero);
        Transform bubbleTransform = movingBubble.transform;
        Vector3 scale = bubbleTransform.localScale;
        bubbleTransform.parent = shotStart;
        bubbleTransform.localScale = scale;
        bubbleTransform.localPosition = Vector3.zero;
        movingBubble.init(x, y);
        movingBubble.startMoving();
    }
}
