// Stand-in for the iTween tweening package, written from this project's calls to it. It is not iTween.
// A tween is a component on the tweened object, advanced by the player loop while that object is active.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad,
        easeInCubic, easeOutCubic, easeInOutCubic,
        easeInSine, easeOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc,
        linear, spring,
        easeInBack, easeOutBack, easeInOutBack
    }

    public enum LoopType { none, loop, pingPong }

    string kind;
    Hashtable args;
    float time, delay, elapsed;
    EaseType ease;
    LoopType loop;
    bool local, running, paused, done;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // An odd trailing argument is silently dropped, whereas iTween's Hash logs an error and
        // returns null for an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "moveto"); }
    public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, Hash("position", position, "time", time), "moveto"); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotateto"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotateadd"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scaleto"); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Hash("scale", scale, "time", time), "scaleto"); }
    public static void PunchScale(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), "punchscale"); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), "shakeposition"); }
    public static void ShakeRotation(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), "shakerotation"); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fadeto"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

    // The From tweens show the given value at once and tween back to the current one.
    public static void ScaleFrom(GameObject target, Vector3 scale, float time)
    {
        Vector3 current = target.transform.localScale;
        target.transform.localScale = scale;
        Launch(target, Hash("scale", current, "time", time), "scaleto");
    }

    public static void FadeFrom(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, "fadeto");
        float current = Alpha(target);
        SetAlpha(target, F(t.args["alpha"]));
        t.args["alpha"] = current;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in On(target)) { t.done = true; Destroy(t); }
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween t in On(target)) t.paused = true;
    }

    public static void Resume(GameObject target)
    {
        foreach (iTween t in On(target)) t.paused = false;
    }

    static List<iTween> On(GameObject go)
    {
        List<iTween> list = new List<iTween>();
        foreach (Component c in go.components)
            if (c is iTween t && !t.done) list.Add(t);
        return list;
    }

    static iTween Launch(GameObject target, Hashtable args, string kind)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = new Hashtable();
        foreach (DictionaryEntry e in args) t.args[((string)e.Key).ToLower()] = e.Value;
        // Only the time key sets the length, so a speed key is ignored, unlike iTween, which can
        // derive the time from speed.
        t.time = t.args.Contains("time") ? F(t.args["time"]) : 1f;
        t.delay = t.args.Contains("delay") ? F(t.args["delay"]) : 0f;
        t.ease = Parse(t.args["easetype"], EaseType.easeOutExpo);
        t.loop = Parse(t.args["looptype"], LoopType.none);
        t.local = t.args.Contains("islocal") && (bool)t.args["islocal"];
        return t;
    }

    void Update()
    {
        if (done || paused) return;
        if (delay > 0f) { delay -= Time.deltaTime; return; }
        if (!running) Begin();
        elapsed += Time.deltaTime;
        if (elapsed < time) { Set(Value(elapsed / time)); return; }

        Set(Value(1f));
        if (loop == LoopType.none) { done = true; Destroy(this); }
        else if (loop == LoopType.pingPong) { Vector3 v = from; from = to; to = v; }
        elapsed = 0f;
        if (args["oncomplete"] is string method)
            Messaging.Send(args["oncompletetarget"] as GameObject ?? gameObject, method, args["oncompleteparams"]);
    }

    // Takes the start values when the tween starts running (after its delay) and ends a running
    // tween of the same kind on this object.
    void Begin()
    {
        running = true;
        if (kind != "value")
            foreach (iTween t in On(gameObject))
                if (t != this && t.running && t.kind == kind) { t.done = true; Destroy(t); }
        Transform tr = transform;
        switch (kind)
        {
            case "moveto":
                from = local ? tr.localPosition : tr.position;
                to = Target(from, "position");
                break;
            case "moveby":
                from = local ? tr.localPosition : tr.position;
                to = Plus(from, Target(Vector3.zero, "amount"));
                break;
            case "rotateto":
                from = local ? tr.localEulerAngles : tr.rotation.eulerAngles;
                to = Target(from, "rotation");
                // The shortest way round on each axis.
                to = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
                break;
            case "rotateby":
                from = local ? tr.localEulerAngles : tr.rotation.eulerAngles;
                to = Plus(from, Target(Vector3.zero, "amount") * 360f);
                break;
            case "rotateadd":
                from = local ? tr.localEulerAngles : tr.rotation.eulerAngles;
                to = Plus(from, Target(Vector3.zero, "amount"));
                break;
            case "scaleto":
                from = tr.localScale;
                to = Target(from, "scale");
                break;
            case "fadeto":
                from = new Vector3(Alpha(gameObject), 0f, 0f);
                to = new Vector3(args.Contains("alpha") ? F(args["alpha"]) : 0f, 0f, 0f);
                break;
            case "value":
                // Only numbers work as from and to here, because anything Convert.ToSingle cannot
                // turn into a float throws. iTween's ValueTo also takes vectors, colours and
                // rectangles.
                from = new Vector3(F(args["from"]), 0f, 0f);
                to = new Vector3(F(args["to"]), 0f, 0f);
                break;
            case "punchscale":
                from = tr.localScale;
                to = (Vector3)args["amount"];
                break;
            default:
                from = kind == "shakeposition" ? (local ? tr.localPosition : tr.position) : tr.localEulerAngles;
                to = (Vector3)args["amount"];
                break;
        }
    }

    // The value at progress p (0..1); exactly the target at 1, and back at the start for punch and shake.
    Vector3 Value(float p)
    {
        // Punch and shake follow this stub's own fixed sine curves, so a shake repeats exactly. In
        // iTween, punch uses its own curve and shake picks random offsets.
        if (kind == "punchscale")
            return p >= 1f ? from : Plus(from, to * (Mathf.Sin(p * MathF.PI * 4f) * (1f - p)));
        if (kind.StartsWith("shake"))
            return p >= 1f ? from : Plus(from, new Vector3(to.x * Mathf.Sin(p * 47f), to.y * Mathf.Sin(p * 53f + 1f), to.z * Mathf.Sin(p * 59f + 2f)) * (1f - p));
        return p >= 1f ? to : Plus(from, (to - from) * Ease(ease, p));
    }

    void Set(Vector3 v)
    {
        Transform tr = transform;
        switch (kind)
        {
            case "moveto": case "moveby": case "shakeposition":
                if (local) tr.localPosition = v; else tr.position = v;
                break;
            case "rotateto": case "rotateby": case "rotateadd":
                if (local) tr.localEulerAngles = v; else tr.rotation = Quaternion.Euler(v);
                break;
            case "shakerotation":
                tr.localEulerAngles = v;
                break;
            case "scaleto": case "punchscale":
                tr.localScale = v;
                break;
            case "fadeto":
                SetAlpha(gameObject, v.x);
                break;
            case "value":
                if (args["onupdate"] is string method)
                    Messaging.Send(args["onupdatetarget"] as GameObject ?? gameObject, method, v.x);
                break;
        }
    }

    // The given Vector3 key (or the current value), with any x, y, z keys put in its place.
    Vector3 Target(Vector3 current, string key)
    {
        Vector3 v = args.Contains(key) ? (Vector3)args[key] : current;
        if (args.Contains("x")) v.x = F(args["x"]);
        if (args.Contains("y")) v.y = F(args["y"]);
        if (args.Contains("z")) v.z = F(args["z"]);
        return v;
    }

    static Vector3 Plus(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

    static float F(object o) { return System.Convert.ToSingle(o); }

    static T Parse<T>(object o, T fallback) where T : struct
    {
        if (o is T v) return v;
        return o is string s && System.Enum.TryParse(s, true, out v) ? v : fallback;
    }

    static float Alpha(GameObject go)
    {
        // Fading reads and writes only SpriteRenderer colours on the object and its children, with
        // alpha 1 when there are none. iTween's FadeTo changes the renderer's material colour
        // instead.
        List<SpriteRenderer> list = Renderers(go, new List<SpriteRenderer>());
        return list.Count > 0 ? list[0].color.a : 1f;
    }

    static void SetAlpha(GameObject go, float a)
    {
        foreach (SpriteRenderer r in Renderers(go, new List<SpriteRenderer>()))
        {
            Color c = r.color;
            c.a = a;
            r.color = c;
        }
    }

    // The sprite renderers on the object and all its children.
    static List<SpriteRenderer> Renderers(GameObject go, List<SpriteRenderer> list)
    {
        SpriteRenderer r = go.GetComponent<SpriteRenderer>();
        if (r != null) list.Add(r);
        for (int i = 0; i < go.transform.childCount; i++) Renderers(go.transform.GetChild(i).gameObject, list);
        return list;
    }

    static float Ease(EaseType e, float t)
    {
        const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1f;
        switch (e)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: return 1f - MathF.Pow(1f - t, 3f);
            case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - MathF.Pow(2f - 2f * t, 3f) / 2f;
            case EaseType.easeInSine: return 1f - Mathf.Cos(t * MathF.PI / 2f);
            case EaseType.easeOutExpo: return 1f - MathF.Pow(2f, -10f * t);
            case EaseType.easeInCirc: return 1f - MathF.Sqrt(1f - t * t);
            case EaseType.easeOutCirc: return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
            case EaseType.easeInOutCirc: return t < 0.5f ? (1f - MathF.Sqrt(1f - 4f * t * t)) / 2f : (MathF.Sqrt(1f - MathF.Pow(2f - 2f * t, 2f)) + 1f) / 2f;
            // This spring is the stub's own damped cosine curve and does not match iTween's
            // spring.
            case EaseType.spring: return 1f - MathF.Pow(1f - t, 3f) * Mathf.Cos(t * MathF.PI * 3f);
            case EaseType.easeInBack: return c3 * t * t * t - c1 * t * t;
            case EaseType.easeOutBack: return 1f + c3 * MathF.Pow(t - 1f, 3f) + c1 * (t - 1f) * (t - 1f);
            case EaseType.easeInOutBack:
                return t < 0.5f ? 2f * t * t * ((c2 + 1f) * 2f * t - c2)
                    : (MathF.Pow(2f * t - 2f, 2f) * ((c2 + 1f) * (2f * t - 2f) + c2) + 2f) / 2f;
            default: return t;
        }
    }
}
