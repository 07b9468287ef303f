/*
 * Precomputes sines for whole degrees 0 to 359. Lookups either round to the nearest degree or
 * interpolate linearly between neighbouring entries.
 */
using UnityEngine;

public static class SineTable
{
    private static float[] sineTable = new float[360];

    // Each entry holds the sine of its index taken as degrees.
    static SineTable()
    {
        for (int i = 0; i < sineTable.Length; i++)
            sineTable[i] = Mathf.Sin(i * Mathf.Deg2Rad);
    }

    public static float GetRoundSine(float angle)
    {
        if (angle > 360f)
            angle %= 360f;

        int res = Mathf.RoundToInt(angle);
        // Rounding can give 360 (for example from 359.6), which maps to entry 0 because sin 360
        // equals sin 0.
        res = (res >= 360 ? 0 : res);

        return sineTable[res];
    }

    public static float GetSine(float degree)
    {
        if (Mathf.Abs(degree) >= 360f)
            degree %= 360f;

        if (degree < 0f)
            degree += 360f;

        float rest = degree % 1f;

        if (rest == 0f)
            return sineTable[(int)degree];
        else
        {
            // Between 359 and 360 the next entry wraps around to index 0.
            if ((int)degree == 359)
                return Mathf.Lerp(sineTable[359], sineTable[0], rest);
            else
            {
                int index = (int)(degree - rest);
                if (sineTable.Length <= index || index < 0)
                {
                    Debug.Log(" Wrong index : " + index);
                }

                // For 30.25 the index is 30 and rest is 0.25, so the result lies a quarter of the
                // way from sin 30 to sin 31.
                return Mathf.Lerp(sineTable[index], sineTable[index + 1], rest);
            }
        }
    }
}
