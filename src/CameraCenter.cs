using System.Collections;
using UnityEngine;

/// <summary>
/// Put on the object that the map camera follows; moves the camera given to init after it, in x and y.
/// </summary>
public class CameraCenter : MonoBehaviour
{
	private Transform _view;
	/// <summary>
	/// Share of the remaining distance covered per second, so the camera eases in and lags behind a moving target.
	/// </summary>
	private readonly float _speed = 8f;
	private readonly float _closeEnough = 0.001f;

	public void init(Transform target)
	{
		_view = target;
	}

	void LateUpdate()
	{
		if (_view == null)
			return;
		Vector3 to = targetPosition();
		_view.position = distance() <= _closeEnough ? to : Vector3.Lerp(_view.position, to, _speed * Time.deltaTime);
	}

	/// <summary>
	/// Ends when the camera is on the object, or when following stops.
	/// </summary>
	public IEnumerator waitFollow()
	{
		while (this != null && enabled && _view != null && distance() > _closeEnough)
			yield return null;
	}

	Vector3 targetPosition()
	{
		return new Vector3(transform.position.x, transform.position.y, _view.position.z);
	}

	float distance()
	{
		return Vector3.Distance(_view.position, targetPosition());
	}
}
