// Stand-in for the iTween tween library: each tween is an iTween component on the tweened object, run by its Update.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these five curves exist here; iTween's own EaseType has many more.
    /// </summary>
    public enum EaseType { easeOutExpo, easeOutQuad, easeOutElastic, linear, spring }
    enum Kind { Value, Scale, ScaleFrom, Move }

    Hashtable args; Kind kind; EaseType ease; bool local, begun;
    float elapsed, delay, duration, fa, fb;
    Vector3 a, b;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, Kind.ScaleFrom);
        t.b = target.transform.localScale;
        t.a = target.transform.localScale = t.Target(t.b, "scale");
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) { t.enabled = false; Destroy(t); }
    }

    static iTween Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween t = target.AddComponent<iTween>();
        t.args = args; t.kind = kind;
        object e = args["easetype"];
        t.ease = e is EaseType et ? et : kind == Kind.Value ? EaseType.linear : EaseType.easeOutExpo;
        t.local = args["islocal"] is bool l && l;
        t.delay = args.ContainsKey("delay") ? F(args["delay"]) : 0f;
        return t;
    }

    static float F(object o) { return Convert.ToSingle(o); }

    Vector3 Target(Vector3 v, string key)
    {
        if (args[key] is Vector3 to) return to;
        // Only x and y are read; iTween also reads a z key, which is ignored here.
        if (args.ContainsKey("x")) v.x = F(args["x"]);
        if (args.ContainsKey("y")) v.y = F(args["y"]);
        return v;
    }

    Vector3 Get() { return kind == Kind.Move ? (local ? transform.localPosition : transform.position) : transform.localScale; }
    void Set(Vector3 v)
    {
        if (kind != Kind.Move) transform.localScale = v;
        else if (local) transform.localPosition = v;
        else transform.position = v;
    }

    // A scale or move tween that starts running drops the one of its type already running on the object.
    void Begin()
    {
        begun = true;
        if (kind != Kind.Value)
            foreach (iTween o in GetComponents<iTween>())
                if (o != this && o.begun && o.enabled && o.kind != Kind.Value && (o.kind == Kind.Move) == (kind == Kind.Move)) { o.enabled = false; Destroy(o); }
        if (kind == Kind.Value) { fa = F(args["from"]); fb = F(args["to"]); }
        else if (kind != Kind.ScaleFrom) { a = Get(); b = Target(a, kind == Kind.Move ? "position" : "scale"); }
        float distance = kind == Kind.Value ? Math.Abs(fb - fa) : (b - a).magnitude;
        duration = args.ContainsKey("speed") ? distance / F(args["speed"]) : args.ContainsKey("time") ? F(args["time"]) : 1f;
    }

    // The delay runs from Start; deactivating the object during it ends the tween, as it ends a coroutine.
    void OnDisable() { if (started && !begun && delay > 0f) Destroy(this); }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun) Begin();
        float t = duration <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / duration);
        float e = t >= 1f ? 1f : Ease(ease, t);
        float v = t >= 1f ? fb : fa + (fb - fa) * e;
        if (kind == Kind.Value) Call("onupdate", v);
        else Set(t >= 1f ? b : a + (b - a) * e);
        if (t < 1f || !enabled) return;
        enabled = false;
        Call("oncomplete", v);
        Destroy(this);
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeOutElastic: return 1f + (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3));
            case EaseType.spring: return 1f - (float)((1 - t) * Math.Exp(-4 * t) * Math.Cos(3 * Math.PI * t));
            default: return 1f - (float)Math.Pow(2, -10 * t);
        }
    }

    // Calls the named method on the target's behaviours; the value goes to an int parameter without passing
    // the next whole number early (counting from "from"), so only the last call gives the end value.
    void Call(string key, float v)
    {
        string name = args[key] as string;
        if (name == null) return;
        GameObject target = args[key + "target"] as GameObject ?? gameObject;
        foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) continue;
            ParameterInfo[] ps = m.GetParameters();
            object[] arg = ps.Length == 0 ? null : new object[] { ps[0].ParameterType == typeof(int) ? (object)((int)fa + (int)(v - fa)) : v };
            m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, arg, null);
        }
    }
}
