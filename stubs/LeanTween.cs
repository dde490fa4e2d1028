// Small working replacement of LeanTween, with the calls this project makes: each tween takes its
// value from where it starts to its target over its time, frame by frame (Engine.Frame), eased;
// ping-pong loops run until cancelled or until their object is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only four of LeanTween's ease types exist in this stub; the library defines many more, such as
/// easeInQuad.
/// </summary>
public enum LeanTweenType { linear, easeOutSine, easeInOutSine, easeOutBounce }

public class LTDescr
{
    internal GameObject target;
    internal Action<float> apply;
    internal Action<Color> onUpdate;
    private float time, passed;
    private bool pingPong, backwards;
    private LeanTweenType ease;
    private Action onComplete;

    internal LTDescr(GameObject target, float time, Action<float> apply)
    {
        this.target = target;
        this.time = time;
        this.apply = apply;
    }

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    /// <summary>
    /// Takes no loop count, so the loop runs until cancelled; LeanTween's setLoopPingPong can also
    /// take a number of loops.
    /// </summary>
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setIgnoreTimeScale(bool ignore) => this; // the stand-in has no time scale
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setOnUpdate(Action<Color> action) { onUpdate = action; return this; }

    // Returns true once the tween has finished.
    internal bool Step(float deltaTime)
    {
        passed = Math.Min(passed + deltaTime, time);
        float ratio = time > 0 ? passed / time : 1;
        apply(Ease(backwards ? 1 - ratio : ratio));
        if (passed < time) return false;
        if (pingPong)
        {
            backwards = !backwards;
            passed = 0;
            return false;
        }
        onComplete?.Invoke();
        return true;
    }

    private float Ease(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeInOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2;
            case LeanTweenType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
            default: return t;
        }
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(RectTransform rectTransform, Vector2 to, float time)
    {
        Vector2 from = rectTransform.anchoredPosition;
        return Add(new LTDescr(rectTransform.gameObject, time, t =>
            rectTransform.anchoredPosition = new Vector2(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t)));
    }
    public static LTDescr colorText(RectTransform rectTransform, Color to, float time)
    {
        Text text = rectTransform.GetComponent<Text>();
        Color from = text.color;
        return Add(new LTDescr(rectTransform.gameObject, time, t => text.color = Lerp(from, to, t)));
    }
    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        LTDescr tween = new LTDescr(gameObject, time, null);
        tween.apply = t => tween.onUpdate?.Invoke(Lerp(from, to, t));
        return Add(tween);
    }
    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => t.target == gameObject);

    internal static void update(float deltaTime)
    {
        foreach (LTDescr tween in tweens.ToArray())
            if (tweens.Contains(tween) && (tween.target == null || tween.Step(deltaTime))) tweens.Remove(tween);
    }

    private static LTDescr Add(LTDescr tween)
    {
        tweens.Add(tween);
        return tween;
    }
    private static Color Lerp(Color a, Color b, float t) =>
        new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
}
