/*
 * Controls the map camera. init sets the orthographic size from the aspect ratio, and scaleUp and
 * scaleDown start a 0.25 s zoom between two sizes that Update interpolates each frame. The follow
 * methods attach a CameraCenter to a target, wait for it and remove it. Touch input is blocked for
 * the length of each zoom.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ViewCameraController : MonoBehaviour
{
    private CameraCenter _cameraCenter;
    private float simpleSize, scaledSize;

    private bool _scaleActive;
    private readonly float _duration = 0.25f;
    private float _from;
    private float _to;
    private float _currentTime;
    private Action _completeHandler;


    public void init()
    {
        // Both sizes scale with the aspect ratio, and scaledSize is the smaller one, so scaleUp
        // zooms in.
        simpleSize = 0.6075f * CheckerAspectRatio.getAspectRation();
        scaledSize = 0.435f * CheckerAspectRatio.getAspectRation();

        camera.orthographicSize = simpleSize;
    }

    public float getDuration() { return _duration; }

    public void recenter(GameObject go)
    {
        recenter(go.transform);
    }

    public void recenter(Transform tr)
    {
        transform.position = new Vector3(tr.position.x,
                                         tr.position.y,
                                         transform.position.z);
    }

    public void activationFollow(GameObject go)
    {
        _cameraCenter = go.AddComponent<CameraCenter>();
        _cameraCenter.init(transform);
    }

    /// <summary>
    /// Requires a prior activationFollow, because _cameraCenter is set only there.
    /// </summary>
    public void deactivationFollow()
    {
        _cameraCenter.enabled = false;
        Destroy(_cameraCenter);
    }

    public IEnumerator waitFollow()
    {
        yield return StartCoroutine(_cameraCenter.waitFollow());
    }

    public void scaleUp(Action completeHandler)
    {
        EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());
        EventDispatcher.Instance.Dispatch("EnableShadowMap", new EventArgs());

        _from = simpleSize;
        _to = scaledSize;
        _currentTime = 0;

        _scaleActive = true;
        // The handler runs once when the zoom ends, and a new call replaces any handler still
        // pending.
        _completeHandler = completeHandler;
    }

    public void scaleDown(Action completeHandler)
    {
        EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());
        EventDispatcher.Instance.Dispatch("DisableShadowMap", new EventArgs());

        _from = scaledSize;
        _to = simpleSize;
        _currentTime = 0;

        _scaleActive = true;
        _completeHandler = completeHandler;
    }

    void Update()
    {
        if (_scaleActive == true)
        {
            _currentTime += Time.deltaTime;
            // Clamping before the blend below makes the last frame land exactly on the target
            // size.
            if (_currentTime >= _duration)
            {
                _currentTime = _duration;
                _scaleActive = false;
                EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());

                if (_completeHandler != null)
                {
                    _completeHandler();
                    _completeHandler = null;
                }
            }

            // A linear blend from _from to _to: at _currentTime 0 it gives _from, at 0.125 the
            // average, and at the clamped 0.25 exactly _to.
            camera.orthographicSize = ((_duration - _currentTime) * _from + _currentTime * _to) / _duration;
        }
    }
}
