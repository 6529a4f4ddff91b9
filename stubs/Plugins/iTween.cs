// Stand-in for the iTween animation library: moves, scales and shakes objects over game time, with
// delay, paths (followed point to point) and loop or ping-pong. Rotation is not kept by the engine
// stand-in, so rotate tweens only run out their time. Written from the game's calls, not iTween's code.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong,
    }

    string kind;
    bool reverse;
    Hashtable args;
    Vector3[] points;
    float time, delay, elapsed;
    LoopType loopType;
    bool forward = true, running, stopped;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            h[args[i]] = args[i + 1];
        }
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, "move", Hash("position", position, "time", time), false); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "move", args, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scale", args, true); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args, false); }
    public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, "rotate", args, true); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args, false); }

    /// <summary>A new tween replaces the running one of the same kind on that object.</summary>
    static void Launch(GameObject target, string kind, Hashtable args, bool reverse)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.kind == kind)
            {
                old.stopped = true;
                Destroy(old);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.reverse = reverse;
        tween.args = args;
        // A speed argument is never read here; iTween works out the duration from speed when one
        // is given.
        tween.time = tween.Arg("time", 1f);
        tween.delay = tween.Arg("delay", 0f);
        // Only a LoopType value is taken here; iTween also accepts the loop type's name as a
        // string.
        tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
    }

    Vector3 Current
    {
        get { return kind == "scale" ? transform.localScale : kind == "rotate" ? Vector3.zero : transform.position; }
        set
        {
            if (kind == "scale")
            {
                transform.localScale = value;
            }
            else if (kind != "rotate")
            {
                transform.position = value;
            }
        }
    }

    /// <summary>Start values are taken when the delay has passed.</summary>
    void Begin()
    {
        running = true;
        Vector3 from = Current;
        if (kind == "shake")
        {
            points = new[] { from, new Vector3(Arg("x", 0), Arg("y", 0), Arg("z", 0)) };
            return;
        }
        Vector3 to = args["position"] is Vector3 p ? p : from;
        to = new Vector3(Arg("x", to.x), Arg("y", to.y), Arg("z", to.z));
        Vector3[] path = kind == "move" ? args["path"] as Vector3[] : null;
        if (path != null && path.Length > 0)
        {
            bool toPath = !args.ContainsKey("movetopath") || (bool)args["movetopath"];
            // A From tween runs this route backwards: from the path's end home to the start.
            points = (toPath || reverse ? new[] { from } : new Vector3[0]).Concat(path).ToArray();
        }
        else
        {
            points = new[] { from, to };
        }
        if (reverse)
        {
            points = points.Reverse().ToArray();
        }
    }

    float Arg(string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }
        if (!running)
        {
            Begin();
        }
        elapsed += Time.deltaTime;
        // Progress is always linear and the easetype argument is never read, whereas iTween shapes
        // it with the requested easing, easeOutExpo by default.
        float t = time <= 0 ? 1 : Mathf.Clamp(elapsed / time, 0, 1);
        Apply(forward ? t : 1 - t);
        if (t >= 1)
        {
            if (loopType == LoopType.none)
            {
                // No oncomplete message is sent when the tween ends here, unlike iTween, which
                // calls the oncomplete method named in its arguments.
                Destroy(this);
                stopped = true;
            }
            elapsed = 0;
            forward = loopType == LoopType.pingPong ? !forward : forward;
        }
    }

    void Apply(float u)
    {
        if (kind == "shake")
        {
            Vector3 a = points[1] * (forward ? 1 - u : u);
            Current = points[0] + new Vector3(UnityEngine.Random.Range(-a.x, a.x), UnityEngine.Random.Range(-a.y, a.y), UnityEngine.Random.Range(-a.z, a.z));
            return;
        }
        float total = 0;
        for (int i = 1; i < points.Length; i++)
        {
            total += (points[i] - points[i - 1]).magnitude;
        }
        float left = u * total;
        for (int i = 1; i < points.Length; i++)
        {
            float length = (points[i] - points[i - 1]).magnitude;
            if (left <= length || i == points.Length - 1)
            {
                Current = Vector3.Lerp(points[i - 1], points[i], length == 0 ? 1 : left / length);
                return;
            }
            left -= length;
        }
    }
}
