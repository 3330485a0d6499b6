/*
 * Copies this object's transform, game object and legacy animation, rigidbody and collider
 * references into private fields during Awake.
 */
using UnityEngine;

public class BaseObject : MonoBehaviour 
{
	private Transform transform;
	private GameObject gameObject;
	private Animation animation;
	private Rigidbody rigidbody;
	private Collider collider;

	
	private void Awake()
	{
		transform = base.transform;
		gameObject = base.gameObject;
		animation = base.animation;
		rigidbody = base.rigidbody;
		collider = base.collider;
	}
}
