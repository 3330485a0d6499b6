/*
 * Tracks open pop-ups as a map from ID to a layer number and dispatches show and hide events for
 * them through EventDispatcher. Each opened pop-up gets a layer one above the current highest.
 * While a StartAnimationPopUp event has arrived with no EndAnimationPopUp after it, Open and Close
 * log an error and change nothing. Calling clear drops the lazily built single instance, so the
 * next access builds a fresh one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class PopUpManager
{
    private static PopUpManager _instance;

    public static PopUpManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PopUpManager();
            }
            return _instance;
        }
    }

    private bool _animationActive = false;
    private Dictionary<string, int> _layers = new Dictionary<string, int>();

    private PopUpManager()
    {
        // These two handlers are the only code that changes _animationActive.
        EventDispatcher.Instance.AddEventHandler("StartAnimationPopUp", (EventArgs eventArgs) =>
        {
            _animationActive = true;
        });
        EventDispatcher.Instance.AddEventHandler("EndAnimationPopUp", (EventArgs eventArgs) =>
        {
            _animationActive = false;
        });
    }

    public static void clear()
    {
        _instance = null;
    }

    public string getPeekID()
    {
        string peekPopUpID = string.Empty;
        // Returns the first key whose layer equals the MaxElement result, or an empty string if no
        // entry matches.
        int peekLayer = MathUtil.MaxElement(_layers);
        foreach (KeyValuePair<string, int> layerPair in _layers)
        {
            if (layerPair.Value == peekLayer)
            {
                peekPopUpID = layerPair.Key;
                break;
            }
        }
        return peekPopUpID;
    }

    public void Open(string popUpID, PopUpShowEventArgs eventArgs)
    {
        if (_layers.ContainsKey(popUpID))
        {
            Debug.LogError("PopUp alredy open: " + popUpID);
            return;
        }

        if (_animationActive)
        {
            Debug.LogError("PopUp animations now");
            return;
        }
        // Layers are not renumbered on close, so gaps can appear. For example, with {a:1, b:2},
        // closing a and then opening c gives c layer 3.
        int newLayer = MathUtil.MaxElement(_layers) + 1;
        _layers.Add(popUpID, newLayer);
        eventArgs.layer = newLayer;
        eventArgs.id = popUpID;

        // The generic event fires first, then the ID-specific one. Both carry the same args with
        // layer and id set.
        EventDispatcher.Instance.Dispatch("ShowPopUp", eventArgs);
        EventDispatcher.Instance.Dispatch("ShowPopUp" + popUpID, eventArgs);
    }

    public void Close(string popUpID, PopUpHideEventArgs eventArgs)
    {
        if (!_layers.ContainsKey(popUpID))
        {
            Debug.LogError("PopUp not open");
            return;
        }

        if (_animationActive)
        {
            Debug.LogError("PopUp animations now");
            return;
        }

        int layer = _layers[popUpID];
        _layers.Remove(popUpID);
        // Only layer is set here; id on the hide args is left as the caller passed it.
        eventArgs.layer = layer;

        EventDispatcher.Instance.Dispatch("HidePopUp", eventArgs);
        EventDispatcher.Instance.Dispatch("HidePopUp" + popUpID, eventArgs);
    }

    public bool isPeek(string popUpID)
    {
        if (!_layers.ContainsKey(popUpID))
        {
            return false;
        }
        // True only for an open pop-up whose layer equals the current maximum.
        return _layers[popUpID] == MathUtil.MaxElement(_layers);
    }

    public bool isOpen(string popUpID)
    {
        return _layers.ContainsKey(popUpID);
    }
}
