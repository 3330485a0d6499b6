/*
 * Spins the object about Z by Speed degrees per frame in a randomly chosen direction; unless Loop
 * is set, it resets after a full turn and waits Delay seconds before spinning again.
 */
using UnityEngine;

public class Rotation360 : MonoBehaviour {
	
	public float Delay;
	public float Speed;
	public bool Loop;
	
	private float mDelay;
	private float mAngle;
	
	// Use this for initialization
	void Start () {
		
		Speed *= Random.value > 0.5f?-1:1;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (mDelay>0)
		{
			mDelay-=Time.deltaTime;
			mAngle = 0;
		}
		else if (Mathf.Abs(mAngle)>360 && !Loop)
		{
			mDelay = Delay;
			mAngle = 0;
			transform.localRotation = Quaternion.identity;
		}
		else
		{
			mAngle+=Speed;
			transform.Rotate(new Vector3(0,0,Speed));
		}
	}
}
