using UnityEngine;
using System.Collections;

public class HeadAnimation : MonoBehaviour
{
	private bool _clicked = false;
	private bool _active = false;
	private Vector3? _finalPosition = null;

	/// <summary>
	/// Walks the head across consecutive path points, one tween per segment. Backwards it uses the
	/// dots of the lower segment, hence dotsShift -1. A click on the touch block ends the walk
	/// early.
	/// </summary>
	public IEnumerator start(GameObject[] path, GameObject[] dots, bool forward)
	{
		int step = forward ? 1 : -1;
		int startIndex = forward ? 0 : path.Length - 1;
		int endIndex = forward ? path.Length - 1 : 0;
		int dotsShift = forward ? 0 : -1;

        this._finalPosition = new Vector3(path[endIndex].transform.position.x, path[endIndex].transform.position.y, transform.position.z);

		EventDispatcher.Instance.AddEventHandler("OnClickTouchBlock", stopImmidiate);

        var i = startIndex;
        // path needs at least one point. A single point gives startIndex equal to endIndex, so
        // nothing moves.
        while (i != endIndex)
        {
            if (_clicked)
                break;

            start(path[i], path[i + step], dots[i + dotsShift], forward);
            while (isPlaying())
            {
                yield return true;
            }

            i += step;
        }

		EventDispatcher.Instance.RemoveEventHandler("OnClickTouchBlock", stopImmidiate);

		_clicked = false;
		_finalPosition = null;
    }

	/// <summary>
	/// Dot children must be named "path" followed by their index (1..count-2). Backwards the index
	/// is mirrored: with 4 points, dot 1 goes to slot 2.
	/// </summary>
	private void start(GameObject from, GameObject to, GameObject dots, bool forward)
	{
		// — create points-array
		int countDots = 2 + dots.transform.childCount; 
		Vector3[] path = new Vector3[countDots];

		// — put from and to points on first and last place
		path[0] = from.transform.position;
		path[countDots - 1] = to.transform.position;

		// — put all another points. On their places. If path is forward, we move it forward, if it's backwards — we move it to backwards
		for (int i = 0; i < countDots - 2; i++) 
		{
			GameObject dot = dots.transform.GetChild(i).gameObject;
			string indexS = dot.name.Remove(0, 4); // delete "path"

			int index = int.Parse(indexS);
			index = forward ? index : countDots - index - 1;              // where to put dot: on current place (i) or on reversed place (countDots - i)

			path[index] = dot.transform.position;
		}

		// — transform positions on local positions
		transform.position = new Vector3(path[0].x, path[0].y, transform.position.z);
		Vector3 startPosition = transform.position;

		for (int i = 0; i < countDots; i++)
		{
			transform.position = new Vector3(path[i].x, path[i].y, transform.position.z);
			path[i] = transform.localPosition;
		}

		transform.position = startPosition;

		// — initialize spline-path
		Vector3[] splinePath = new Vector3[countDots + 1];

		for (int i = 0; i < 1; i++)		// пропускаем второй (i==1) тк его использовать нельзя. Spline.InterpConstantSpeed падает с ошибкой если normalize = 1 (второй)
		{
			splinePath[i] = path[i];
		}

		// Resamples at even arc spacing. For example, countDots 4 samples at 0.25, 0.5 and 0.75,
		// plus the exact endpoints.
		for (int i = 1; i < countDots; i++) 
		{
			splinePath[i] = Spline.InterpConstantSpeed(path, (float)i/countDots);
		}

		splinePath[countDots] = path[countDots - 1];

		// — move
		this._active = true;
		iTween.MoveTo(gameObject, iTween.Hash("oncomplete", "onComplete", "oncompletetarget", gameObject, 
		                                      "path", splinePath, 
		                                      "movetopath", false, 
		                                      "isLocal", true, 
		                                      "easetype", iTween.EaseType.linear, 
		                                      "speed", 200f));
	}
	
	private bool isPlaying()
	{
		return _active;
	}
	
	private void onComplete()
	{
		_active = false;
	}

	/// <summary>
	/// Stops the running tween and snaps to the final point of the whole walk, not of the current
	/// segment.
	/// </summary>
	private void stopImmidiate(System.EventArgs eventArgs)
	{
        onComplete();
		_clicked = true;

		var iTween = gameObject.GetComponent<iTween>();
		if (iTween != null)
		{
			iTween.enabled = false;
		}
        if (this._finalPosition.HasValue)
        {
            transform.position = this._finalPosition.Value;
        }
    }
}
