// Stand-in for iTween, the Unity tween library: a small working replacement that moves, shakes and
// counts a value over scaled time, linearly, and calls back by message. Each tween is a component
// on the tweened object, so it stops with the object and waits while the object is inactive.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
    public enum EaseType { linear }

    static readonly List<iTween> running = new List<iTween>();
    Dictionary<string, object> args;
    string kind;
    float time, elapsed;
    Vector3 from;
    bool isLocal;

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    /// <summary>Shakes up to x and y around the start, and leaves the object back at its start.</summary>
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
    /// <summary>Sends onupdate the value from "from" to "to" each frame.</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

    /// <summary>Ends every tween, with no callback.</summary>
    public static void Stop() {
        foreach (var t in running) Destroy(t);
        running.Clear();
    }

    static void Launch(GameObject target, string kind, Hashtable hash) {
        var t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = new Dictionary<string, object>(System.StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in hash) t.args[(string)e.Key] = e.Value;
        t.time = t.Float("time", 1);
        t.isLocal = t.args.TryGetValue("islocal", out var local) && (bool)local;
        t.from = t.isLocal ? target.transform.localPosition : target.transform.position;
        running.Add(t);
    }

    float Float(string key, float fallback) => args.TryGetValue(key, out var v) ? System.Convert.ToSingle(v) : fallback;

    void LateUpdate() {
        if (!running.Contains(this)) return;
        elapsed = System.Math.Min(elapsed + Time.deltaTime, time);
        float p = time > 0 ? elapsed / time : 1;
        if (kind == "value") {
            Callback("onupdate", Float("from", 0) + (Float("to", 0) - Float("from", 0)) * p);
        }
        else {
            var pos = from;
            if (kind == "move") {
                pos.x += (Float("x", from.x) - from.x) * p;
                pos.y += (Float("y", from.y) - from.y) * p;
            }
            else if (p < 1) {
                pos.x += Random.Range(-1f, 1f) * Float("x", 0) * (1 - p);
                pos.y += Random.Range(-1f, 1f) * Float("y", 0) * (1 - p);
            }
            if (isLocal) transform.localPosition = pos;
            else transform.position = pos;
        }
        if (p < 1) return;
        running.Remove(this);
        Destroy(this);
        Callback("oncomplete", args.TryGetValue("oncompleteparams", out var value) ? value : null);
    }

    /// <summary>Sends the named callback to its target, else to the tweened object.</summary>
    void Callback(string key, object value) {
        if (!args.TryGetValue(key, out var method)) return;
        var target = args.TryGetValue(key + "target", out var t) ? (GameObject)t : gameObject;
        target.SendMessage((string)method, value);
    }
}
