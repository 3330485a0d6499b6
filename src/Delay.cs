/*
 * Runs one callback after a delay that Update counts, then removes itself. addOperation arms it,
 * addTime extends the wait, Now fires the callback early and Dell cancels it.
 */
using UnityEngine;

public class Delay : MonoBehaviour {

    public delegate void Function();

    private float _time;
    private float curTime = 0;
    private Function _deferredAction;

    void Update()
    {
        curTime += Time.deltaTime;
        if (curTime > _time)
        {
            Now();
        }
    }

    public void addOperation(float time, Function action)
    {
        _time = time;
        curTime = 0;
        _deferredAction = action;
    }

    public void addTime(float time)
    {
		_time += time;
    }

    public void Now()
    {
        // Destroy only takes effect at the end of the frame, so the deadline is pushed far out to
        // stop Update from firing the callback a second time in the meantime.
        _time += 100f;
        if (_deferredAction != null)
        {
            _deferredAction();
           
        }
         Destroy(this);
    }

    public void Dell()
    {
        _time += 100f;
         _deferredAction = null;
        
        Destroy(this);
    }
}
