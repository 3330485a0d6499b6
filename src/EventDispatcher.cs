/*
 * Routes named events to registered handlers through one lazily created shared instance. Dispatch
 * calls a name's handlers at once. UpdateDispatch holds an event until its delay has counted down,
 * and QueueDispatch holds one until a handler exists for its name. Both held lists are processed
 * only when something calls Update each tick, delayed events first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDispatcher
{
    /// <summary>
    /// Each name maps to one combined delegate. Removing every handler can leave a null value under
    /// a key that still exists, so callers check for null as well as for the key.
    /// </summary>
    readonly Dictionary<string, Action<EventArgs>> _registeredEvents = new Dictionary<string, Action<EventArgs>>();

    static EventDispatcher _instance = null;

    public static EventDispatcher Instance
    {
        get
        {
            // The instance is created on first access and then reused for every later call.
            if (_instance == null)
            {
                _instance = new EventDispatcher();
            }

            return _instance;
        }
    }

    public void Dispatch(string eventName, EventArgs args)
    {
        // An unknown name or a null delegate drops the event without any notice, unlike
        // QueueDispatch, which keeps it.
        if (_registeredEvents.ContainsKey(eventName))
        {
            if (_registeredEvents[eventName] != null)
            {
                _registeredEvents[eventName](args);
            }
        }
    }

    class EventInfo
    {
        public string EventName { get; set; }

        public EventArgs Args { get; set; }

        public float Delay { get; set; }
    }

    readonly List<EventInfo> _updateEvents = new List<EventInfo>();

    /// <summary>
    /// The delay shrinks by Time.fixedDeltaTime on each Update call. For example, with a delay of
    /// 0.05 and a step of 0.02, the value goes 0.03, 0.01, -0.01, and the event fires on the fourth
    /// Update. A delay of 0 fires on the next Update.
    /// </summary>
    public void UpdateDispatch(string eventName, EventArgs args, float delay = 0)
    {
        EventInfo info = new EventInfo
        {
            EventName = eventName,
            Args = args,
            Delay = delay,
        };

        _updateEvents.Add(info);
    }

    readonly List<EventInfo> _queueEvents = new List<EventInfo>();

    /// <summary>
    /// The event stays queued until a non-null handler is registered for its name, then fires on
    /// the next Update.
    /// </summary>
    public void QueueDispatch(string eventName, EventArgs args)
    {
        EventInfo info = new EventInfo
        {
            EventName = eventName,
            Args = args,
            Delay = 0
        };

        _queueEvents.Add(info);
    }

    public void AddEventHandler(string eventName, Action<EventArgs> action)
    {
        if (_registeredEvents.ContainsKey(eventName))
        {
            _registeredEvents[eventName] += action;
        }
        else
        {
            _registeredEvents.Add(eventName, action);
        }
    }

    public void RemoveEventHandler(string eventName, Action<EventArgs> action)
    {
        if (_registeredEvents.ContainsKey(eventName))
        {
            _registeredEvents[eventName] -= action;
        }
    }

    public void Update()
    {
        Update(UpdateDispatch, _updateEvents);
        Update(QueueFunc, _queueEvents);
    }

    private void Update(Func<EventInfo, bool> action, List<EventInfo> list)
    {
        if (list.Count == 0)
        {
            return;
        }

        // The snapshot lets handlers add new events while this loop runs without changing the list
        // being enumerated. Events added this way are handled on a later Update.
        List<EventInfo> removeList = new List<EventInfo>();
        List<EventInfo> currentList = new List<EventInfo>();

        foreach (var info in list)
        {
            currentList.Add(info);
        }

        foreach (var info in currentList)
        {
            if (action(info))
            {
                removeList.Add(info);
            }
        }

        foreach (var eventInfo in removeList)
        {
            list.Remove(eventInfo);
        }

        removeList.Clear();
    }

    bool UpdateDispatch(EventInfo info)
    {
        if (info.Delay <= 0)
        {
            Dispatch(info.EventName, info.Args);
            return true;
        }
        else
        {
            // The step is fixedDeltaTime whichever loop calls Update.
            info.Delay -= Time.fixedDeltaTime;
            return false;
        }
    }

    bool QueueFunc(EventInfo info)
    {
        string eventName = info.EventName;

        if (_registeredEvents.ContainsKey(eventName))
        {
            if (_registeredEvents[eventName] != null)
            {
                _registeredEvents[eventName](info.Args);

                return true;
            }
        }
        // Returning false keeps the event so it is retried on each Update.
        return false;
    }
}
