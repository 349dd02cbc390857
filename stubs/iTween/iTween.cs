// Stand-in for the iTween tweening library: a tween is a component on its object, run by the
// engine's loop over scene time, with the keys and easing curves that the scripts use.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutExpo,
        easeOutBack,
        easeInBack,
        easeOutElastic
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    string kind;
    Hashtable args;
    bool running;
    float delay, duration, elapsed, done;
    Vector3 from, to;
    EaseType ease = EaseType.easeOutExpo;
    LoopType loop = LoopType.none;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => launch(target, "move", args);
    public static void ScaleTo(GameObject target, Hashtable args) => launch(target, "scale", args);
    public static void RotateAdd(GameObject target, Hashtable args) => launch(target, "rotate", args);

    /// <summary>Puts the object at the given scale at once, then tweens it back to where it was.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 current = target.transform.localScale;
        target.transform.localScale = vector(args, "scale", current);
        args["scale"] = current;
        args.Remove("x");
        args.Remove("y");
        args.Remove("z");
        launch(target, "scale", args);
    }

    /// <summary>
    /// Only the keys read by launch, setup, Update and apply take effect. Others that iTween
    /// honours, such as onstart or onupdate, are silently ignored.
    /// </summary>
    static void launch(GameObject target, string kind, Hashtable args)
    {
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.kind == kind)
                Destroy(running);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.delay = number(args, "delay", 0);
        // Enum.Parse throws for any ease name outside the five defined here, whereas iTween itself
        // offers many more ease types, such as easeInOutSine.
        if (get(args, "easetype") is object e)
            tween.ease = e is EaseType type ? type : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
        if (get(args, "looptype") is object l)
            tween.loop = l is LoopType type ? type : (LoopType)Enum.Parse(typeof(LoopType), l.ToString(), true);
    }

    static object get(Hashtable args, string key)
    {
        foreach (DictionaryEntry entry in args)
            if (string.Equals((string)entry.Key, key, StringComparison.OrdinalIgnoreCase))
                return entry.Value;
        return null;
    }

    static float number(Hashtable args, string key, float fallback)
    {
        object value = get(args, key);
        return value == null ? fallback : Convert.ToSingle(value);
    }

    static Vector3 vector(Hashtable args, string key, Vector3 current)
    {
        Vector3 v = get(args, key) is Vector3 given ? given : current;
        return new Vector3(number(args, "x", v.x), number(args, "y", v.y), number(args, "z", v.z));
    }

    bool local => get(args, "islocal") is bool b && b;

    void setup()
    {
        if (kind == "move")
            from = local ? transform.localPosition : transform.position;
        else if (kind == "scale")
            from = transform.localScale;
        to = kind == "rotate" ? (Vector3)get(args, "amount") : vector(args, kind == "move" ? "position" : "scale", from);
        float distance = kind == "rotate" ? to.magnitude : (to - from).magnitude;
        duration = get(args, "speed") != null ? distance / number(args, "speed", 1) : number(args, "time", 1);
    }

    void Update()
    {
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0)
                return;
            setup();
            running = true;
        }
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        apply(t >= 1 ? 1 : curve(t));
        if (t < 1)
            return;
        elapsed = 0;
        done = 0;
        if (loop == LoopType.pingPong && kind == "rotate")
            to = -to;
        else if (loop == LoopType.pingPong)
            (from, to) = (to, from);
        else if (loop == LoopType.loop && kind != "rotate")
            apply(0);
        else if (loop == LoopType.none)
        {
            Destroy(this);
            if (get(args, "oncomplete") is string message)
                ((get(args, "oncompletetarget") as GameObject) ?? gameObject).SendMessage(message, get(args, "oncompleteparams"));
        }
    }

    void apply(float e)
    {
        if (kind == "rotate")
        {
            transform.Rotate(to * (e - done));
            done = e;
            return;
        }
        Vector3 value = from + (to - from) * e;
        if (kind == "scale")
            transform.localScale = value;
        else if (local)
            transform.localPosition = value;
        else
            transform.position = value;
    }

    float curve(float t)
    {
        const float s = 1.70158f;
        switch (ease)
        {
            case EaseType.easeOutExpo:
                return 1 - Mathf.Pow(2, -10 * t);
            case EaseType.easeOutBack:
                t -= 1;
                return t * t * ((s + 1) * t + s) + 1;
            case EaseType.easeInBack:
                return t * t * ((s + 1) * t - s);
            case EaseType.easeOutElastic:
                return Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2 * Mathf.PI / 0.3f) + 1;
            default:
                return t;
        }
    }
}
