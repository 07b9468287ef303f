using UnityEngine;

/// <summary>
/// Maps a distance value to a grade, a damage ratio and a sprite name, all as static helpers.
/// </summary>
public class GrenadeBoomGrade
{
	static float MAX_RATIO_RANGE_RATIO = 0.2f;

	public enum Type
	{
		Miss,
		Good1,
		Good2,
		Great1,
		Great2,
		Perfect
	}

	public static Type Grade( float dist )
	{
		// Grades step every 0.2 below a distance of 2; for example, dist 1.5 gives 0.5, which is
		// Great1, and any dist of 2 or more is Miss.
		float half = 2f - dist;
		if ( half <= 0 ) return Type.Miss;
		if ( half <= 0.2f ) return Type.Good1;
		if ( half <= 0.4f ) return Type.Good2;
		if ( half <= 0.6f ) return Type.Great1;
		if ( half <= 0.8f ) return Type.Great2;
		return Type.Perfect;
	}

	public static float DamageRatio( float dist )
	{
		// Linear falloff clamped to the range 0 to 1: dist 0 gives 1, dist 1 gives 0.5, and dist 2
		// or more gives 0.
		float ratio = 1 - dist * 0.5f;
		return Mathf.Clamp( ratio, 0f, 1f );
	}

	public static string SpriteName( Type grade )
	{
		// Good1 and Good2 share one sprite name, and so do Great1 and Great2.
		switch ( grade )
		{
		case Type.Miss:
			return "miss";
		case Type.Good1:
		case Type.Good2:
			return "good";
		case Type.Great1:
		case Type.Great2:
			return "great";
		case Type.Perfect:
			return "boom";
		}
		return string.Empty;
	}
}
