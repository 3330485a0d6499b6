/*
 * Acts as a pooled score label. init reactivates it, restarts its scale and alpha tweens, sets the
 * text, keeps it inside the main camera view, and after destroyDelay seconds hands the object back
 * to the given ScorePool. count goes up with each init and is not lowered in this class.
 */
using UnityEngine;

public class ScorePopupLabel : MonoBehaviour 
{
	public float destroyDelay = 1f;
	
	private float _delay;
	
	private UILabel label;
	private TweenScale tweenScale;
	private TweenAlpha tweenAlpha;
	
	public static int count = 0;
	
	private bool isDestroyInThisCycle;
	
	private ScorePool _scorePool;
	
	public void init(string text, ScorePool scorepool)
	{
		_scorePool = scorepool;
		
		gameObject.SetActive(true);
		count++;
		
		_delay = 0;
		label = GetComponent<UILabel>();
		
		tweenScale = GetComponent<TweenScale>();
        tweenScale.Reset();
        tweenScale.enabled = true;

		tweenAlpha = GetComponent<TweenAlpha>();
        tweenAlpha.Reset();
        tweenAlpha.enabled = true;

        label.text = text;
        label.ParentHasChanged();

        label.restrictWithinCamera(Camera.main);

		Invoke("destroy", destroyDelay);
	}
	
	private void destroy()
	{
		_scorePool.Push(gameObject);
	}
}
