// The player's commands, one a line: tap NAME, touch X Y, move X Y, release, key escape, wait S, show [NAME],
// scene, pause, resume, quit. After each command it prints what the game logged as an error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Commands
{
    readonly TextWriter output;
    int errorsShown;

    public Commands(TextWriter output) { this.output = output; }

    /// <summary>Runs one command line; false once the player should stop.</summary>
    public bool Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "tap": tap(rest); break;
            case "touch": pointer(words, true); break;
            case "move": pointer(words, true); break;
            case "release": Input.SimulatePointer(Input.mousePosition, false); Engine.Step(); break;
            case "key":
                if (rest != "escape") { output.WriteLine("unknown key: " + rest); break; }
                Input.SimulateKey(KeyCode.Escape);
                Engine.Step();
                break;
            case "wait":
                float seconds;
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { output.WriteLine("wait needs seconds"); break; }
                Engine.Run(seconds);
                break;
            case "show": show(rest); break;
            case "scene": output.WriteLine("scene " + Application.loadedLevelName); break;
            case "pause": application(true); break;
            case "resume": application(false); break;
            case "quit": Application.Quit(); printErrors(); return false;
            default: output.WriteLine("unknown command: " + words[0]); break;
        }
        printErrors();
        return !Engine.quitRequested;
    }

    public void printErrors()
    {
        for (; errorsShown < Engine.errors.Count; errorsShown++) output.WriteLine("error: " + Engine.errors[errorsShown]);
    }

    /// <summary>The app goes to the background or comes back, as on the device.</summary>
    static void application(bool background)
    {
        Engine.Broadcast("OnApplicationPause", background);
        Engine.Broadcast("OnApplicationFocus", !background);
        Engine.Step();
    }

    void pointer(string[] words, bool pressed)
    {
        float x, y;
        if (words.Length < 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
        {
            output.WriteLine(words[0] + " needs X Y in screen pixels");
            return;
        }
        Input.SimulatePointer(new Vector2(x, y), pressed);
        Engine.Step();
    }

    /// <summary>An active object by name or path; of several, the one nearest the viewer (the topmost pop-up's).</summary>
    public static GameObject Find(string name)
    {
        return Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>())
            .Where(t => t.name == name || path(t).EndsWith("/" + name) || path(t) == name)
            .OrderBy(t => t.position.z).Select(t => t.gameObject).FirstOrDefault();
    }

    /// <summary>
    /// As a finger on the object would: NGUI's camera sends the click to the frontmost collider at that point, so
    /// an object with no enabled collider cannot be tapped, and a touch block in front takes the tap.
    /// </summary>
    void tap(string name)
    {
        GameObject go = Find(name);
        if (go == null) { output.WriteLine("no active object " + name); return; }
        Collider own = go.GetComponent<Collider>();
        if (own == null || !own.enabled) { output.WriteLine(path(go.transform) + " cannot be tapped"); return; }
        Collider front = Physics.OverlapPoint(go.transform.position);
        GameObject target = front != null ? front.gameObject : go;
        output.WriteLine("tap " + path(target.transform));
        UICamera.Tap(target);
        Engine.Step();
    }

    static string path(Transform t) { return t.parent == null ? t.name : path(t.parent) + "/" + t.name; }

    /// <summary>The open pop-ups (topmost last), then every active label's text and sprite's name under name.</summary>
    void show(string name)
    {
        output.WriteLine("pop-ups: " + string.Join(", ", OpenPopUps()));
        IEnumerable<GameObject> roots = Engine.Roots;
        if (name != "")
        {
            GameObject go = Find(name);
            if (go == null) { output.WriteLine("no active object " + name); return; }
            roots = new[] { go };
        }
        foreach (GameObject root in roots)
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                UILabel label = t.GetComponent<UILabel>();
                if (visible(label)) output.WriteLine(path(t) + ": \"" + label.text.Replace("\n", "\\n") + "\"");
                UISprite sprite = t.GetComponent<UISprite>();
                if (visible(sprite) && sprite.spriteName != "") output.WriteLine(path(t) + ": [" + sprite.spriteName + "]");
            }
    }

    static bool visible(UIWidget w) { return w != null && w.enabled && w.finalAlpha > 0.01f; }

    /// <summary>The ids of PopUpID that PopUpManager has open, lowest layer first.</summary>
    public static List<string> OpenPopUps()
    {
        var open = typeof(PopUpID).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.IsLiteral && f.FieldType == typeof(string))
            .Select(f => (string)f.GetValue(null)).Where(id => PopUpManager.Instance.isOpen(id)).ToList();
        var layers = (Dictionary<string, int>)typeof(PopUpManager).GetField("_layers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PopUpManager.Instance);
        return open.OrderBy(id => layers[id]).ToList();
    }
}
