/*
 * Drives a shot bubble from launch until it lands in the grid. createMovingBubble builds and
 * scales the bubble and attaches this component. init fixes a constant-speed velocity toward a
 * target point, and startMoving prepares physics, collider and drawing and sets the moving flag.
 * After that, FixedUpdate advances the bubble each physics step and reflects it off the side
 * walls. The first trigger contact with a bubble or the roof disables the component and hands it
 * to the grid controller.
 */
using System;
using UnityEngine;

public class MovingBubble:MonoBehaviour {
    private const float SpeedMoving = 18f;
    private Bubble _bubble;
    private Vector3 _speed;
    private bool moving;

    public Bubble bubble {
        get {
            if (_bubble == null) {
                _bubble = GetComponent<Bubble>();
            }
            return _bubble;
        }
    }

    private SphereCollider _collider;

    public void init(int x, int y) {
        var dx = (x - GameScreenConsts.AimingPoint.x);
        var dy = (y - GameScreenConsts.AimingPoint.y);
        // This scales the direction to length SpeedMoving. Example: a target 3 right and 4 up of
        // AimingPoint has distance 5, so mult is 3.6 and the speed is (10.8, 14.4).
        var mult = SpeedMoving / Mathf.Sqrt(dx * dx + dy * dy);
        dx *= mult;
        dy *= mult;
        _speed = new Vector3(dx, dy, 0);
        // init must run before startMoving, because startMoving reads _collider.
        _collider = gameObject.GetComponent<SphereCollider>();
    }

    public void startMoving() {
        gameObject.AddComponent<UIPanel>();

        var rigidbody = gameObject.GetComponent<Rigidbody>();
        rigidbody.useGravity = false;
        // The body is kinematic with no gravity, so motion comes only from FixedUpdate while
        // trigger contacts still fire.
        rigidbody.isKinematic = true;

        _collider.radius = GameScreenConsts.MovingBubbleColliderRadius * bubble.sprite.transform.localScale.x;
        // The collider centre is shifted forward along the flight direction by the radius
        // difference times the diameter, so contact is felt at the leading edge.
        _collider.center = _speed.normalized * GameScreenConsts.DiameterBubble
            * (GameScreenConsts.BubbleColliderRadius - GameScreenConsts.MovingBubbleColliderRadius);

        bubble.sprite.depth = NGUIDepthConsts.MovingBubble;
        bubble.changeLayer("MovingBubble");
        // Moves the bubble 5 units toward negative local z for the flight.
        transform.localPosition -= new Vector3(0, 0, 5);
        moving = true;

        GoalsController.runtime.getGoal().shootBubbleEvent();
    }

    private void FixedUpdate() {
        if (!moving || !enabled)
            return;

        if (rigidbody != null) {
            const string prefsRigidbody = "PrefsRigidbody";
            //value 0-> simple translate
            //value 1-> movePosition
            bool isRigidBody = PlayerPrefs.GetInt(prefsRigidbody, 1) != 0;
            if (isRigidBody) {
                rigidbody.MovePosition(transform.position + _speed * Time.fixedDeltaTime);    
            } else {
                transform.position += _speed * Time.fixedDeltaTime;
            }
        }

        float leftPoint = -GameScreenConsts.WidthGameFieldPhysic / 2;
        float rightPoint = -leftPoint;

        if ((transform.localPosition.x < leftPoint && _speed.x < 0) ||
            (transform.localPosition.x > rightPoint && _speed.x > 0)) {
            // The overshoot is reflected back inside the wall: x becomes sign(x) * (2 * right -
            // |x|). Example: with rightPoint 5 and x 5.4, x becomes 4.6.
            transform.localPosition =
                new Vector3(
                    rightPoint * Math.Sign(transform.localPosition.x) + Math.Sign(transform.localPosition.x)*(rightPoint-Math.Abs(transform.localPosition.x)),
                    transform.localPosition.y,
                    transform.localPosition.z);
            _speed.x *= -1;
            // The collider offset is mirrored so it stays on the leading side after the horizontal
            // direction flips.
            _collider.center = new Vector3(-_collider.center.x,_collider.center.y, _collider.center.z);
            // The hit particle is placed a third of a diameter beyond the wall that was struck.
            var position = new Vector3(Math.Sign(transform.localPosition.x) * (rightPoint + GameScreenConsts.DiameterBubble/3), transform.localPosition.y,
                transform.localPosition.z);
            var particle = ParticleCreator.runtime.createParticle(ParticleReferantial.getOtherParticle("hit"),
                transform.parent,
                position);
            // The particle's first angle is 180 when the bubble now moves right and 0 when it
            // moves left.
            particle.transform.localRotation = Quaternion.Euler(90 + 90* ((_speed.x > 0) ? 1: -1), 90, 90);

            GoalsController.runtime.getGoal().bounceBubbleEvent();
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (!enabled)
            return;
        if (other.gameObject.layer ==
            LayerMask.NameToLayer("Bubble")) {
            // Disabling first stops FixedUpdate and makes any later trigger return early, so the
            // grid receives this bubble only once.
            enabled = false;
            var collisionBubble = other.gameObject.GetComponent<Bubble>();

            var gridController = collisionBubble.getGridController();
            gridController.addMovingBubble(this, collisionBubble);
        } else if (other.gameObject.layer ==
                   LayerMask.NameToLayer("Roof")) {
            enabled = false;
            var bubble = gameObject.GetComponent<Bubble>();
            var gridController = bubble.getGridController();
            // A roof contact passes null because there is no bubble to attach to.
            gridController.addMovingBubble(this, null);
        }
    }

    public static MovingBubble createMovingBubble(BubbleCreator bubbleCreator, BubblesGridController gridController, int indexBubble, Vector3 localPosition) {
        var bubbleGO = bubbleCreator.createBubble(indexBubble).gameObject;
        // Rescales from the in-hand size to the grid size.
        bubbleGO.transform.localScale *= GameScreenConsts.ScaleBubbleGrid / GameScreenConsts.ScaleLemur;
        bubbleGO.transform.localPosition = localPosition;
        bubbleGO.GetComponent<Bubble>().sprite.depth = NGUIDepthConsts.BubbleInHand;
        bubbleGO.GetComponent<Bubble>().setGridController(gridController);
        return bubbleGO.AddComponent<MovingBubble>();
    }
}
