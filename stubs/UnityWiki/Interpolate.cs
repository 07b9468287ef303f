// Stands in for the Unity-wiki Interpolate script: easing functions of (start, distance, elapsed time, duration).
public class Interpolate
{
    public enum EaseType
    {
        EaseOutQuart
    }

    public delegate float Function(float start, float distance, float elapsedTime, float duration);

    public static Function Ease(EaseType type)
    {
        switch (type)
        {
            case EaseType.EaseOutQuart:
                return EaseOutQuart;
            default:
                throw new System.ArgumentOutOfRangeException("type");
        }
    }

    /// <summary>
    /// Past duration the value stays at start + distance.
    /// </summary>
    private static float EaseOutQuart(float start, float distance, float elapsedTime, float duration)
    {
        float t = elapsedTime >= duration ? 1f : elapsedTime / duration;
        t -= 1f;
        return -distance * (t * t * t * t - 1f) + start;
    }
}
