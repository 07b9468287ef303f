// Stands in for LeanTween: move, scale and rotate tweens run by a hidden runner over the frames of their time, and the easing functions.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    public delegate float DelFunc(float start, float end, float val);

    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static LeanTween runner;

    private void Update()
    {
        int i = 0;
        while (i < tweens.Count)
        {
            if (tweens[i].Advance())
            {
                tweens.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
    }

    /// <summary>
    /// Stops every tween on gameObject where it is now.
    /// </summary>
    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(tween => tween.gameObject == gameObject);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, LTDescr.Action.Move, to, time, null);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time, Hashtable optional)
    {
        return Add(gameObject, LTDescr.Action.Move, to, time, optional);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time, Hashtable optional)
    {
        return Add(gameObject, LTDescr.Action.MoveLocal, to, time, optional);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time, Hashtable optional)
    {
        return Add(gameObject, LTDescr.Action.MoveLocalX, new Vector3(to, 0f, 0f), time, optional);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time, Hashtable optional)
    {
        return Add(gameObject, LTDescr.Action.MoveLocalY, new Vector3(0f, to, 0f), time, optional);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, LTDescr.Action.Scale, to, time, null);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time, Hashtable optional)
    {
        return Add(gameObject, LTDescr.Action.Scale, to, time, optional);
    }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time, Hashtable optional)
    {
        return Add(gameObject, LTDescr.Action.Rotate, to, time, optional);
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time, Hashtable optional)
    {
        return Add(gameObject, LTDescr.Action.RotateLocal, to, time, optional);
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time, Hashtable optional)
    {
        return Add(gameObject, LTDescr.Action.RotateY, new Vector3(0f, to, 0f), time, optional);
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time, Hashtable optional)
    {
        return Add(gameObject, LTDescr.Action.RotateZ, new Vector3(0f, 0f, to), time, optional);
    }

    /// <summary>
    /// Reads the keys "ease" (LeanTweenType), "delay" (seconds) and "useEstimatedTime" (true: unscaled time).
    /// </summary>
    private static LTDescr Add(GameObject gameObject, LTDescr.Action action, Vector3 to, float time, Hashtable optional)
    {
        LeanTweenType ease = LeanTweenType.linear;
        float delay = 0f;
        bool useEstimatedTime = false;
        // Other keys that LeanTween's Hashtable form acts on, such as "onComplete", are ignored
        // here, so no completion callback runs.
        if (optional != null)
        {
            if (optional.ContainsKey("ease"))
            {
                ease = (LeanTweenType)optional["ease"];
            }
            if (optional.ContainsKey("delay"))
            {
                delay = Convert.ToSingle(optional["delay"]);
            }
            if (optional.ContainsKey("useEstimatedTime"))
            {
                useEstimatedTime = Convert.ToBoolean(optional["useEstimatedTime"]);
            }
        }

        if (runner == null)
        {
            GameObject host = new GameObject("~LeanTween");
            DontDestroyOnLoad(host);
            runner = host.AddComponent<LeanTween>();
        }

        LTDescr tween = new LTDescr(gameObject, action, to, time, delay, EaseFunction(ease), useEstimatedTime);
        tweens.Add(tween);
        return tween;
    }

    private static DelFunc EaseFunction(LeanTweenType type)
    {
        switch (type)
        {
            case LeanTweenType.easeOutQuad: return easeOutQuad;
            case LeanTweenType.easeInQuad: return easeInQuad;
            case LeanTweenType.easeInOutQuad: return easeInOutQuad;
            case LeanTweenType.easeInCubic: return easeInCubic;
            case LeanTweenType.easeOutCubic: return easeOutCubic;
            case LeanTweenType.easeInOutCubic: return easeInOutCubic;
            case LeanTweenType.easeInQuart: return easeInQuart;
            case LeanTweenType.easeOutQuart: return easeOutQuart;
            case LeanTweenType.easeInOutQuart: return easeInOutQuart;
            case LeanTweenType.easeInQuint: return easeInQuint;
            case LeanTweenType.easeOutQuint: return easeOutQuint;
            case LeanTweenType.easeInOutQuint: return easeInOutQuint;
            case LeanTweenType.easeInSine: return easeInSine;
            case LeanTweenType.easeOutSine: return easeOutSine;
            case LeanTweenType.easeInOutSine: return easeInOutSine;
            case LeanTweenType.easeInExpo: return easeInExpo;
            case LeanTweenType.easeOutExpo: return easeOutExpo;
            case LeanTweenType.easeInOutExpo: return easeInOutExpo;
            case LeanTweenType.easeInCirc: return easeInCirc;
            case LeanTweenType.easeOutCirc: return easeOutCirc;
            case LeanTweenType.easeInOutCirc: return easeInOutCirc;
            case LeanTweenType.easeInBounce: return easeInBounce;
            case LeanTweenType.easeOutBounce: return easeOutBounce;
            case LeanTweenType.easeInOutBounce: return easeInOutBounce;
            case LeanTweenType.easeInBack: return easeInBack;
            case LeanTweenType.easeOutBack: return easeOutBack;
            case LeanTweenType.easeInOutBack: return easeInOutBack;
            case LeanTweenType.easeInElastic: return easeInElastic;
            case LeanTweenType.easeOutElastic: return easeOutElastic;
            case LeanTweenType.easeInOutElastic: return easeInOutElastic;
            case LeanTweenType.easeSpring: return spring;
            default: return linear;
        }
    }

    // Each easing function maps val in 0..1 to a value from start (val 0) to end (val 1).

    public static float linear(float start, float end, float val)
    {
        return start + (end - start) * val;
    }

    public static float easeInQuad(float start, float end, float val)
    {
        return (end - start) * val * val + start;
    }

    public static float easeOutQuad(float start, float end, float val)
    {
        return -(end - start) * val * (val - 2f) + start;
    }

    public static float easeInOutQuad(float start, float end, float val)
    {
        float diff = end - start;
        val *= 2f;
        if (val < 1f)
        {
            return diff * 0.5f * val * val + start;
        }
        val -= 1f;
        return -diff * 0.5f * (val * (val - 2f) - 1f) + start;
    }

    /// <summary>
    /// LeanTween's Opt functions take end minus start as their second argument, but these take the
    /// end itself: start 2, second argument 5 and val 1 give 5 here but 7 in LeanTween.
    /// </summary>
    public static float easeInQuadOpt(float start, float end, float val)
    {
        return easeInQuad(start, end, val);
    }

    public static float easeOutQuadOpt(float start, float end, float val)
    {
        return easeOutQuad(start, end, val);
    }

    public static float easeInOutQuadOpt(float start, float end, float val)
    {
        return easeInOutQuad(start, end, val);
    }

    public static float easeInCubic(float start, float end, float val)
    {
        return (end - start) * val * val * val + start;
    }

    public static float easeOutCubic(float start, float end, float val)
    {
        val -= 1f;
        return (end - start) * (val * val * val + 1f) + start;
    }

    public static float easeInOutCubic(float start, float end, float val)
    {
        float diff = end - start;
        val *= 2f;
        if (val < 1f)
        {
            return diff * 0.5f * val * val * val + start;
        }
        val -= 2f;
        return diff * 0.5f * (val * val * val + 2f) + start;
    }

    public static float easeInQuart(float start, float end, float val)
    {
        return (end - start) * val * val * val * val + start;
    }

    public static float easeOutQuart(float start, float end, float val)
    {
        val -= 1f;
        return -(end - start) * (val * val * val * val - 1f) + start;
    }

    public static float easeInOutQuart(float start, float end, float val)
    {
        float diff = end - start;
        val *= 2f;
        if (val < 1f)
        {
            return diff * 0.5f * val * val * val * val + start;
        }
        val -= 2f;
        return -diff * 0.5f * (val * val * val * val - 2f) + start;
    }

    public static float easeInQuint(float start, float end, float val)
    {
        return (end - start) * val * val * val * val * val + start;
    }

    public static float easeOutQuint(float start, float end, float val)
    {
        val -= 1f;
        return (end - start) * (val * val * val * val * val + 1f) + start;
    }

    public static float easeInOutQuint(float start, float end, float val)
    {
        float diff = end - start;
        val *= 2f;
        if (val < 1f)
        {
            return diff * 0.5f * val * val * val * val * val + start;
        }
        val -= 2f;
        return diff * 0.5f * (val * val * val * val * val + 2f) + start;
    }

    public static float easeInSine(float start, float end, float val)
    {
        float diff = end - start;
        return -diff * MathF.Cos(val * MathF.PI * 0.5f) + diff + start;
    }

    public static float easeOutSine(float start, float end, float val)
    {
        return (end - start) * MathF.Sin(val * MathF.PI * 0.5f) + start;
    }

    public static float easeInOutSine(float start, float end, float val)
    {
        return -(end - start) * 0.5f * (MathF.Cos(MathF.PI * val) - 1f) + start;
    }

    public static float easeInExpo(float start, float end, float val)
    {
        // Gives exactly start at val 0, where LeanTween's formula, which has no such check, gives
        // start plus (end minus start)/1024, about 0.098 for 0 to 100.
        if (val <= 0f)
        {
            return start;
        }
        return (end - start) * MathF.Pow(2f, 10f * (val - 1f)) + start;
    }

    public static float easeOutExpo(float start, float end, float val)
    {
        // Likewise gives exactly end at val 1, where LeanTween gives end minus (end minus
        // start)/1024, about 99.902 for 0 to 100.
        if (val >= 1f)
        {
            return end;
        }
        return (end - start) * (-MathF.Pow(2f, -10f * val) + 1f) + start;
    }

    public static float easeInOutExpo(float start, float end, float val)
    {
        // Both ends are pinned here, where LeanTween's in-out formula gives start plus (end minus
        // start)/2048 at val 0 and end minus that amount at val 1.
        if (val <= 0f)
        {
            return start;
        }
        if (val >= 1f)
        {
            return end;
        }
        float diff = end - start;
        val *= 2f;
        if (val < 1f)
        {
            return diff * 0.5f * MathF.Pow(2f, 10f * (val - 1f)) + start;
        }
        val -= 1f;
        return diff * 0.5f * (-MathF.Pow(2f, -10f * val) + 2f) + start;
    }

    public static float easeInCirc(float start, float end, float val)
    {
        return -(end - start) * (MathF.Sqrt(1f - val * val) - 1f) + start;
    }

    public static float easeOutCirc(float start, float end, float val)
    {
        val -= 1f;
        return (end - start) * MathF.Sqrt(1f - val * val) + start;
    }

    public static float easeInOutCirc(float start, float end, float val)
    {
        float diff = end - start;
        val *= 2f;
        if (val < 1f)
        {
            return -diff * 0.5f * (MathF.Sqrt(1f - val * val) - 1f) + start;
        }
        val -= 2f;
        return diff * 0.5f * (MathF.Sqrt(1f - val * val) + 1f) + start;
    }

    public static float easeOutBounce(float start, float end, float val)
    {
        float diff = end - start;
        if (val < 1f / 2.75f)
        {
            return diff * (7.5625f * val * val) + start;
        }
        if (val < 2f / 2.75f)
        {
            val -= 1.5f / 2.75f;
            return diff * (7.5625f * val * val + 0.75f) + start;
        }
        if (val < 2.5f / 2.75f)
        {
            val -= 2.25f / 2.75f;
            return diff * (7.5625f * val * val + 0.9375f) + start;
        }
        val -= 2.625f / 2.75f;
        return diff * (7.5625f * val * val + 0.984375f) + start;
    }

    public static float easeInBounce(float start, float end, float val)
    {
        float diff = end - start;
        return diff - easeOutBounce(0f, diff, 1f - val) + start;
    }

    public static float easeInOutBounce(float start, float end, float val)
    {
        float diff = end - start;
        if (val < 0.5f)
        {
            return easeInBounce(0f, diff, val * 2f) * 0.5f + start;
        }
        return easeOutBounce(0f, diff, val * 2f - 1f) * 0.5f + diff * 0.5f + start;
    }

    private const float BackOvershoot = 1.70158f;

    public static float easeInBack(float start, float end, float val)
    {
        return (end - start) * val * val * ((BackOvershoot + 1f) * val - BackOvershoot) + start;
    }

    public static float easeOutBack(float start, float end, float val)
    {
        val -= 1f;
        return (end - start) * (val * val * ((BackOvershoot + 1f) * val + BackOvershoot) + 1f) + start;
    }

    public static float easeInOutBack(float start, float end, float val)
    {
        float diff = end - start;
        float s = BackOvershoot * 1.525f;
        val *= 2f;
        if (val < 1f)
        {
            return diff * 0.5f * (val * val * ((s + 1f) * val - s)) + start;
        }
        val -= 2f;
        return diff * 0.5f * (val * val * ((s + 1f) * val + s) + 2f) + start;
    }

    private const float ElasticPeriod = 0.3f;

    public static float easeInElastic(float start, float end, float val)
    {
        if (val <= 0f)
        {
            return start;
        }
        if (val >= 1f)
        {
            return end;
        }
        val -= 1f;
        return -((end - start) * MathF.Pow(2f, 10f * val) * MathF.Sin((val - ElasticPeriod / 4f) * (2f * MathF.PI) / ElasticPeriod)) + start;
    }

    public static float easeOutElastic(float start, float end, float val)
    {
        if (val <= 0f)
        {
            return start;
        }
        if (val >= 1f)
        {
            return end;
        }
        return (end - start) * MathF.Pow(2f, -10f * val) * MathF.Sin((val - ElasticPeriod / 4f) * (2f * MathF.PI) / ElasticPeriod) + end;
    }

    public static float easeInOutElastic(float start, float end, float val)
    {
        if (val <= 0f)
        {
            return start;
        }
        if (val >= 1f)
        {
            return end;
        }
        float diff = end - start;
        float period = ElasticPeriod * 1.5f;
        val = val * 2f - 1f;
        if (val < 0f)
        {
            return -0.5f * (diff * MathF.Pow(2f, 10f * val) * MathF.Sin((val - period / 4f) * (2f * MathF.PI) / period)) + start;
        }
        return diff * MathF.Pow(2f, -10f * val) * MathF.Sin((val - period / 4f) * (2f * MathF.PI) / period) * 0.5f + end;
    }

    private static float spring(float start, float end, float val)
    {
        val = Math.Max(0f, Math.Min(1f, val));
        val = (MathF.Sin(val * MathF.PI * (0.2f + 2.5f * val * val * val)) * MathF.Pow(1f - val, 2.2f) + val) * (1f + 1.2f * (1f - val));
        return start + (end - start) * val;
    }
}
