// Stand-in for Unity's engine (UnityEngine): Random, a seeded generator computing for real.
namespace UnityEngine
{
	/// <summary>
	/// Uses one shared System.Random; value stays below 1, so float Range never returns max, while
	/// Unity's float Range includes it.
	/// </summary>
	public static class Random
	{
		static readonly System.Random s_Random = new System.Random();

		public static float value
		{
			get
			{
				lock (s_Random)
				{
					return (float)s_Random.NextDouble();
				}
			}
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			lock (s_Random)
			{
				if (min < max)
				{
					return min + (int)(s_Random.NextDouble() * ((long)max - min));
				}
				return min - (int)(s_Random.NextDouble() * ((long)min - max));
			}
		}

		public static float RandomRange(float min, float max)
		{
			return Range(min, max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = Range(0f, 2f * (float)System.Math.PI);
				float radius = (float)System.Math.Sqrt(value);
				return new Vector2((float)System.Math.Cos(angle) * radius, (float)System.Math.Sin(angle) * radius);
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float angle = Range(0f, 2f * (float)System.Math.PI);
				float r = (float)System.Math.Sqrt(1f - z * z);
				return new Vector3(r * (float)System.Math.Cos(angle), r * (float)System.Math.Sin(angle), z);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				return onUnitSphere * (float)System.Math.Pow(value, 1.0 / 3.0);
			}
		}
	}
}
