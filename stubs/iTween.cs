// A small working replacement of iTween, written from the calls src/ makes: MoveTo to "x"/"y" or
// along a "path", at a "speed" or else over 1 s, after a "delay", eased, ping-ponged, with
// unscaled time under "ignoretimescale". It runs as a script on the moved object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad, easeInOutBack }
    public enum LoopType { none, pingPong }

    Hashtable args;
    Vector3[] points;
    float duration;
    float delay;
    float elapsed;
    EaseType ease;
    LoopType loop;
    bool ignoreTimeScale;

    public static Hashtable Hash(params object[] args)
    {
        // Keys are read without regard to case.
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    // A new MoveTo on an object replaces the one running there.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
        }
        tween.args = args;
        tween.points = null;
        tween.delay = Number(args, "delay", 0);
        tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        tween.enabled = true;
    }

    // Starts from where the object is once the delay is over, as iTween does.
    void Begin()
    {
        Vector3 start = transform.position;
        if (args.Contains("path"))
        {
            Vector3[] path = (Vector3[])args["path"];
            points = new Vector3[path.Length + 1];
            points[0] = start;
            path.CopyTo(points, 1);
        }
        else
        {
            Vector3 end = new Vector3(Number(args, "x", start.x), Number(args, "y", start.y), start.z);
            points = new Vector3[] { start, end };
        }
        duration = args.Contains("speed") ? Length() / Number(args, "speed", 1) : 1;
        elapsed = 0;
        ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
    }

    float Length()
    {
        float length = 0;
        for (int i = 1; i < points.Length; i++)
        {
            length += Vector3.Distance(points[i - 1], points[i]);
        }
        return length;
    }

    float Ease(float t)
    {
        if (ease == EaseType.easeInOutQuad)
        {
            return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
        }
        if (ease == EaseType.easeInOutBack)
        {
            // Overshoots a little at both ends.
            float s = 1.70158f * 1.525f;
            return t < 0.5f ? 2 * t * t * ((s + 1) * 2 * t - s) : 1 + 2 * (t - 1) * (t - 1) * ((s + 1) * 2 * (t - 1) + s);
        }
        return t;
    }

    // The point at a fraction of the path's length; out of 0..1 it goes on along the end segments.
    Vector3 At(float fraction)
    {
        float left = fraction * Length();
        int i = 1;
        while (i < points.Length - 1 && left > Vector3.Distance(points[i - 1], points[i]))
        {
            left -= Vector3.Distance(points[i - 1], points[i]);
            i++;
        }
        float segment = Vector3.Distance(points[i - 1], points[i]);
        return segment > 0 ? points[i - 1] + (points[i] - points[i - 1]) * (left / segment) : points[i];
    }

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0)
        {
            delay -= dt;
            return;
        }
        if (points == null)
        {
            Begin();
        }
        elapsed += dt;
        float t = duration > 0 ? Math.Min(elapsed / duration, 1) : 1;
        transform.position = At(Ease(t));
        if (t >= 1)
        {
            if (loop == LoopType.pingPong)
            {
                // Back along the same points.
                Array.Reverse(points);
                elapsed = 0;
            }
            else
            {
                enabled = false;
            }
        }
    }
}
