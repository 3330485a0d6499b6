/*
 * Moves a bubble that came loose from the grid down and sideways until it touches a destroyer
 * trigger. Start adds score and schedules startFalling after a random delay of up to 0.2 s.
 * startFalling reparents the bubble to the falling parent and picks a random side and speed.
 * FixedUpdate then steps it every physics tick, walls flip its side, and the FallingDestroyer
 * layer triggers simpleDestroy.
 */
using UnityEngine;

public class FallingBubble : MonoBehaviour
{
	private Bubble _bubble;
	
	private float _forceX;
	private float _forceY;
	private Vector3 _speed = Vector3.zero;
	/// <summary>
	/// The sign of horizontal motion, -1 or 1.
	/// </summary>
	private float course;
	
	void Start ()
	{
        ScoreController.runtime.addScore(OverallConsts.ScoreSimpleDestroy);

        float delay = Random.Range(0f, 0.2f);
		Invoke("startFalling", delay);
	}
	
	private void startFalling ()
	{
        transform.parent = GameObjectStorages.runtime.FallingBubblesParent;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0f);
        bubble.changeLayer("Falling");
        
        bubble.sprite.ParentHasChanged();
		bubble.label.ParentHasChanged();
		bubble.sprite.depth = NGUIDepthConsts.FallingBubble;
		
		if (Random.Range(0, 2) == 0)
		{
			course = -1;
		}
		else
		{
			course = 1;
		}
		Rigidbody body = gameObject.GetComponent<Rigidbody>();
		if (body == null)
		{
			body = gameObject.AddComponent<Rigidbody>();
		}
		// Kinematic with gravity off, so the body is moved only by FixedUpdate and never by the
		// physics engine.
		body.useGravity = false;
		body.isKinematic = true;
		
		_forceX = Random.Range(0.9f, 1.1f);
		_forceY = Random.Range(2.3f, 2.38f);
		_speed = new Vector3(_forceX, -_forceY, 0f)  * 0.07f;
	}
	
	void FixedUpdate ()
	{
		// Until startFalling sets the speed and forces, they are all zero, so the bubble does not
		// move during the delay.
		if (GetComponent<Rigidbody>() != null)
		{
			var isRigidbody = PlayerPrefs.GetInt("PrefsRigidbody", 1);
			if (isRigidbody != 0)
		    {
				rigidbody.MovePosition(transform.position + new Vector3(_speed.x * course, _speed.y, 0f));
			}
		    else
		    {
				transform.position += new Vector3(_speed.x * course, _speed.y, 0f);
			}
			
			// Horizontal speed grows with _forceX and downward speed with _forceY squared, scaled
			// by 0.01. For example, _forceY = 2.35 adds about 0.055 * fixedDeltaTime downward each
			// tick.
			_speed += new Vector3(_forceX, -_forceY * _forceY, 0f) * Time.fixedDeltaTime * 0.01f;
	    }
	}

	void OnTriggerEnter (Collider other)
	{
		if (!enabled)
		{
			return;
		}
		if (other.gameObject.layer == LayerMask.NameToLayer("Walls"))
		{
			// The direction flips only when moving toward the wall that was hit, so repeated
			// triggers from the same wall cannot flip it back.
			if (other.gameObject.name == "leftWallsCollider" && course < 0 ||
				other.gameObject.name == "rightWallsCollider" && course > 0)
			{
				course *= -1;	
			}
			return;
		}
		if (other.gameObject.layer == LayerMask.NameToLayer("FallingDestroyer"))
		{
			gameObject.GetComponent<Bubble>().simpleDestroy(OverallConsts.ScoreSimpleDestroy, 0, Random.Range(0f, 0.3f), true, true, false);
		}
	}
	
	public Bubble bubble
	{
		get
		{
			if (_bubble == null)
			{
				_bubble = GetComponent<Bubble>();
			}
			return _bubble;
		}
	}
}
