/*
 * Launches a bubble upward in a random arc, bounces it off the side walls, and pops it for a score
 * when its lifetime ends or when it falls into a FallingDestroyer trigger. init must be called to
 * set the score and start the lifetime timer. Setting enabled to false before destroy makes the
 * pop run once.
 */
using UnityEngine;
using System.Collections;

public class FireworkBubble : MonoBehaviour
{
	private float _course;
	
	private float _forceX;
	private float _forceY;
	private Vector3 _speed;

	private bool forDestroy = false;
	
	private Bubble _bubble;
	private int _score;
	
	void Awake ()
	{
		// A Rigidbody must already be attached. It is made kinematic so that only FixedUpdate
		// moves it.
		Rigidbody body = gameObject.GetComponent<Rigidbody>();
		body.useGravity = false;
		body.isKinematic = true;
		
		_course = 1f;
		_forceY = 36f;
		
		// The magnitude goes into the speed and the sign into _course; for example, -5 gives speed
		// 5 to the left. The range of -8 to 30 makes rightward launches more likely.
		float forceVal = Random.Range(-8f, 30f);
		if (forceVal < 0f)
		{
			_course *= -1;
			forceVal *= -1;
		}
		float forceYVal = Random.Range(36f, 49f);
		_speed = new Vector3(forceVal, forceYVal, 0f);
		
		_bubble = GetComponent<Bubble>();
	}
	
	public void init (float lifeTime, int index)
	{
		// Indices 0–2 score 350, 3–5 score 450, and 6 or more score 550. Negative indices also get
		// 350.
		if (index < 3)
		{
			_score = 350;
		}
		else if (index < 6)
		{
			_score = 450;
		}
		else
		{
			_score = 550;
		}
		StartCoroutine(destroyWithDelay(lifeTime));
	}
	
	private IEnumerator destroyWithDelay (float lifeTime)
	{
		yield return new WaitForSeconds(lifeTime);
		if (enabled)
		{
			enabled = false;
			destroy();
		}
	}
	
	private void destroy ()
	{
        ParticleCreator.runtime.createParticle(_bubble.particleFalling, GameObjectStorages.runtime.FallingBubblesParent, transform);
        ScoreController.runtime.addScore(_score);
		ScoreCreator.runtime.createSimpleScore(_score, gameObject.layer, transform.parent, transform.localPosition);
		SoundController.SoundPlay("bubble_pop", false, false);
		Destroy(gameObject);
	}
	
	void FixedUpdate ()
	{
		transform.localPosition += new Vector3(_speed.x * _course, _speed.y, 0f);
		_speed += new Vector3(0, -_forceY, 0f) * Time.fixedDeltaTime;
		
		// The destroyer trigger counts only after the bubble has passed the top of its arc and is
		// moving down.
		if (!forDestroy && _speed.y < 0)
		{
			forDestroy = true;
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
			if (other.gameObject.name == "leftWallsCollider" && _course < 0 ||
				other.gameObject.name == "rightWallsCollider" && _course > 0)
			{
				_course *= -1;	
			}
		}
		if (forDestroy && other.gameObject.layer == LayerMask.NameToLayer("FallingDestroyer"))
		{
			enabled = false;
			destroy();
		}
	}
}
