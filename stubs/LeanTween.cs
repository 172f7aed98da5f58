// Stand-in for LeanTween: tweens advance in the frame loop (Engine.Tweening, by Time.deltaTime) and set their
// target each frame: CanvasGroup alpha, Graphic alpha, position, local position, scale, rotation. Easing is linear
// (an ease is visual only); repeats and ping-pong loops are real (a count < 0 loops until the target is destroyed),
// onComplete runs after the last leg. A tween whose GameObject is destroyed is dropped; Engine.Reset clears all.
// LeanTween.alpha on an object without a Graphic (a sprite) keeps the timing only: the stand-in sprite has no colour.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { pingPong }

public class LTDescr
{
    internal GameObject gameObject;
    internal float time, passed;
    internal int legs = 1;              // legs left to run, < 0 = forever
    internal bool pingPong, backward, paused;
    internal Func<Action<float>> begin; // captures the start values on the first frame, gives the setter for 0..1
    internal Action<float> set;
    internal Action onComplete;

    /// <summary>
    /// These ease setters return the same descriptor and store nothing, so motion here stays
    /// linear, unlike LeanTween, whose eases reshape the curve (the back eases overshoot).
    /// </summary>
    public LTDescr setEaseInBack() { return this; }
    public LTDescr setEaseOutBack() { return this; }
    public LTDescr setEaseOutQuad() { return this; }
    public LTDescr setLoopPingPong() { return setLoopPingPong(-1); }
    public LTDescr setLoopPingPong(int loops) { pingPong = true; legs = loops < 0 ? -1 : loops * 2; return this; }
    public LTDescr setLoopType(LeanTweenType loopType) { pingPong = loopType == LeanTweenType.pingPong; if (legs == 1) legs = -1; return this; }
    public LTDescr setRepeat(int repeat) { legs = repeat; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        Engine.Tweening += Advance;
        Engine.Resetting += tweens.Clear;
    }

    static void Advance()
    {
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.gameObject == null) { tweens.Remove(d); continue; }
            if (d.paused) continue;
            if (d.set == null) d.set = d.begin();
            d.passed += dt;
            float t = d.time > 0 ? Math.Min(d.passed / d.time, 1f) : 1f;
            d.set(d.backward ? 1f - t : t);
            if (t < 1f) continue;
            if (d.legs < 0 || --d.legs > 0)
            {
                d.passed = 0;
                if (d.pingPong) d.backward = !d.backward;
                continue;
            }
            tweens.Remove(d);
            if (d.onComplete != null) d.onComplete();
        }
    }

    static LTDescr Add(GameObject gameObject, float time, Func<Action<float>> begin)
    {
        LTDescr d = new LTDescr { gameObject = gameObject, time = time, begin = begin };
        tweens.Add(d);
        return d;
    }

    static LTDescr Float(GameObject gameObject, float time, Func<float> get, Action<float> put, float to)
    {
        return Add(gameObject, time, () => { float from = get(); return t => put(from + (to - from) * t); });
    }

    static LTDescr GraphicAlpha(GameObject gameObject, float to, float time)
    {
        Graphic g = gameObject.GetComponent<Graphic>();
        if (g == null) return Add(gameObject, time, () => t => { });
        return Float(gameObject, time, () => g.color.a, a => { Color c = g.color; c.a = a; g.color = c; }, to);
    }

    // axis < 0 tweens the whole vector, 0/1/2 only x/y/z (the other components are left as they are).
    static LTDescr Vector(GameObject gameObject, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> put, int axis, Func<Vector3, Vector3> target)
    {
        return Add(gameObject, time, () =>
        {
            Transform tr = gameObject.transform;
            Vector3 from = get(tr), to = target(from);
            return t =>
            {
                Vector3 v = from + (to - from) * t;
                if (axis >= 0)
                {
                    Vector3 now = get(tr);
                    v = new Vector3(axis == 0 ? v.x : now.x, axis == 1 ? v.y : now.y, axis == 2 ? v.z : now.z);
                }
                put(tr, v);
            };
        });
    }

    static Vector3 Position(Transform tr) { return tr.position; }
    static void Position(Transform tr, Vector3 v) { tr.position = v; }
    static Vector3 LocalPosition(Transform tr) { return tr.localPosition; }
    static void LocalPosition(Transform tr, Vector3 v) { tr.localPosition = v; }
    static Vector3 Rotation(Transform tr) { return tr.localEulerAngles; }
    static void Rotation(Transform tr, Vector3 v) { tr.localEulerAngles = v; }

    public static LTDescr alpha(GameObject gameObject, float to, float time) { return GraphicAlpha(gameObject, to, time); }
    public static LTDescr alpha(RectTransform rectTrans, float to, float time) { return GraphicAlpha(rectTrans.gameObject, to, time); }
    public static LTDescr alphaText(RectTransform rectTransform, float to, float time) { return GraphicAlpha(rectTransform.gameObject, to, time); }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return Float(canvasGroup.gameObject, time, () => canvasGroup.alpha, a => canvasGroup.alpha = a, to);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Vector(gameObject, time, Position, Position, -1, _ => to); }
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Vector(gameObject, time, LocalPosition, LocalPosition, -1, _ => to); }
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Vector(gameObject, time, LocalPosition, LocalPosition, 0, _ => new Vector3(to, to, to)); }
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Vector(gameObject, time, LocalPosition, LocalPosition, 1, _ => new Vector3(to, to, to)); }
    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time) { return Vector(gameObject, time, LocalPosition, LocalPosition, 2, _ => new Vector3(to, to, to)); }
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Vector(gameObject, time, tr => tr.localScale, (tr, v) => tr.localScale = v, -1, _ => to); }
    public static LTDescr rotateY(GameObject gameObject, float to, float time) { return Vector(gameObject, time, Rotation, Rotation, 1, _ => new Vector3(to, to, to)); }
    public static LTDescr rotateZ(GameObject gameObject, float to, float time) { return Vector(gameObject, time, Rotation, Rotation, 2, _ => new Vector3(to, to, to)); }

    // Each leg turns by add degrees from the rotation the tween started with.
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        // The start Euler angles plus axis times add are interpolated component by component,
        // which can differ from LeanTween's turn about the axis itself, as when the axis is not
        // along x, y or z.
        return Vector(gameObject, time, Rotation, Rotation, -1, from => from + axis * add);
    }

    // Catmull-Rom path through to[1] .. to[n-2]; the first and last points only shape the ends (n < 4: straight
    // segments through all points).
    public static LTDescr moveSplineLocal(GameObject gameObject, Vector3[] to, float time)
    {
        Vector3[] p = (Vector3[])to.Clone();
        int first = p.Length >= 4 ? 1 : 0, last = p.Length >= 4 ? p.Length - 2 : p.Length - 1;
        return Add(gameObject, time, () => t =>
        {
            if (last <= first) { gameObject.transform.localPosition = p[first]; return; }
            float s = t * (last - first);
            int i = Math.Min(first + (int)s, last - 1);
            float u = s - (i - first);
            Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, p.Length - 1)];
            gameObject.transform.localPosition = p.Length < 4 ? p1 + (p2 - p1) * u
                : (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (u * u) + (p1 * 3f - p0 - p2 * 3f + p3) * (u * u * u)) * 0.5f;
        });
    }

    public static void pause(GameObject gameObject)
    {
        foreach (LTDescr d in tweens) if (ReferenceEquals(d.gameObject, gameObject)) d.paused = true;
    }

    public static bool isTweening(GameObject gameObject = null)
    {
        foreach (LTDescr d in tweens) if (d.gameObject != null && (ReferenceEquals(gameObject, null) || ReferenceEquals(d.gameObject, gameObject))) return true;
        return false;
    }
}
