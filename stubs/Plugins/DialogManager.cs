// Stand-in for the native dialog plugin (DialogManager): no dialog is shown and nobody is asked; each dialog is
// recorded (DialogManager.shown) and answered on the next frame with its first button (true).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogManager : MonoBehaviour
{
    /// <summary>The messages of the dialogs the game opened, in order.</summary>
    public static readonly List<string> shown = new List<string>();

    static DialogManager instance;
    int lastId;

    public static DialogManager Instance
    {
        get
        {
            if (instance != null) return instance;
            var go = new GameObject("DialogManager");
            DontDestroyOnLoad(go);
            return instance = go.AddComponent<DialogManager>();
        }
    }

    public int ShowSubmitDialog(string msg, Action<bool> del) { return show(msg, del); }
    public int ShowSelectDialog(string msg, Action<bool> del) { return show(msg, del); }

    int show(string msg, Action<bool> del)
    {
        shown.Add(msg);
        StartCoroutine(answer(del));
        return ++lastId;
    }

    static IEnumerator answer(Action<bool> del)
    {
        yield return null;
        if (del != null) del(true);
    }
}
