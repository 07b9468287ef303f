// Stands in for LeanTween's LTDescr: one running tween of a GameObject's transform.
using UnityEngine;

/// <summary>
/// Offers no public calls, where LeanTween's LTDescr chains setters such as setEase, setDelay and
/// setOnComplete; here a tween is set only through the Hashtable argument of LeanTween's methods.
/// </summary>
public class LTDescr
{
    internal enum Action
    {
        Move,
        MoveLocal,
        MoveLocalX,
        MoveLocalY,
        Scale,
        Rotate,
        RotateLocal,
        RotateY,
        RotateZ
    }

    internal readonly GameObject gameObject;
    private readonly Action action;
    private readonly float time;
    private readonly LeanTween.DelFunc ease;
    private readonly bool useEstimatedTime;
    private float delay;
    private float passed;
    private bool started;
    private Vector3 from;
    private Vector3 to;

    internal LTDescr(GameObject gameObject, Action action, Vector3 to, float time, float delay, LeanTween.DelFunc ease, bool useEstimatedTime)
    {
        this.gameObject = gameObject;
        this.action = action;
        this.to = to;
        this.time = time;
        this.delay = delay;
        this.ease = ease;
        this.useEstimatedTime = useEstimatedTime;
    }

    /// <summary>
    /// Moves the tween on by one frame; true when it has reached its target or its object is gone.
    /// </summary>
    internal bool Advance()
    {
        if (gameObject == null)
        {
            return true;
        }

        float deltaTime = useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f)
        {
            delay -= deltaTime;
            if (delay > 0f)
            {
                return false;
            }
            deltaTime = -delay;
        }

        Transform trans = gameObject.transform;
        if (!started)
        {
            started = true;
            Begin(trans);
        }

        passed += deltaTime;
        if (time <= 0f || passed >= time)
        {
            Apply(trans, to);
            return true;
        }

        float ratio = passed / time;
        Apply(trans, new Vector3(ease(from.x, to.x, ratio), ease(from.y, to.y, ratio), ease(from.z, to.z, ratio)));
        return false;
    }

    /// <summary>
    /// Takes the start from where the object is when the tween begins; the axes a one-axis tween leaves
    /// alone keep that start, and each angle is turned the shorter way round.
    /// </summary>
    private void Begin(Transform trans)
    {
        switch (action)
        {
            case Action.Move:
                from = trans.position;
                break;
            case Action.MoveLocal:
                from = trans.localPosition;
                break;
            case Action.MoveLocalX:
                from = trans.localPosition;
                to = new Vector3(to.x, from.y, from.z);
                break;
            case Action.MoveLocalY:
                from = trans.localPosition;
                to = new Vector3(from.x, to.y, from.z);
                break;
            case Action.Scale:
                from = trans.localScale;
                break;
            case Action.Rotate:
                from = trans.eulerAngles;
                to = ClosestAngles(from, to);
                break;
            case Action.RotateLocal:
                from = trans.localEulerAngles;
                to = ClosestAngles(from, to);
                break;
            case Action.RotateY:
                from = trans.eulerAngles;
                to = ClosestAngles(from, new Vector3(from.x, to.y, from.z));
                break;
            case Action.RotateZ:
                from = trans.eulerAngles;
                to = ClosestAngles(from, new Vector3(from.x, from.y, to.z));
                break;
        }
    }

    private void Apply(Transform trans, Vector3 value)
    {
        switch (action)
        {
            case Action.Move:
                trans.position = value;
                break;
            case Action.MoveLocal:
            case Action.MoveLocalX:
            case Action.MoveLocalY:
                trans.localPosition = value;
                break;
            case Action.Scale:
                trans.localScale = value;
                break;
            case Action.Rotate:
            case Action.RotateY:
            case Action.RotateZ:
                trans.eulerAngles = value;
                break;
            case Action.RotateLocal:
                trans.localEulerAngles = value;
                break;
        }
    }

    private static Vector3 ClosestAngles(Vector3 from, Vector3 to)
    {
        return new Vector3(ClosestAngle(from.x, to.x), ClosestAngle(from.y, to.y), ClosestAngle(from.z, to.z));
    }

    private static float ClosestAngle(float from, float to)
    {
        float difference = (to - from) % 360f;
        if (difference > 180f)
        {
            difference -= 360f;
        }
        else if (difference < -180f)
        {
            difference += 360f;
        }
        return from + difference;
    }
}
