using UnityEngine;

/// <summary>
/// Smooth noise on three axes. Update moves the shaker's time by the given step (forward or back)
/// and Position is the fractal noise at that time, octave layers deep, scaled by amount.
/// </summary>
public class Shaker
{
	public float amount = 1f;
	public int octave = 1;
	public float frequency = 1f;

	private float _time;
	private Vector3 _position = Vector3.zero;

	public Vector3 Position { get { return _position; } }

	public void Update(float time)
	{
		_time += time;

		float t = _time * frequency;
		_position = new Vector3(_Fractal(t), _Fractal(t + 31.7f), _Fractal(t + 67.3f)) * amount;
	}

	/// <summary>
	/// Each octave doubles the frequency and halves the weight; the sum is scaled back to -1..1.
	/// </summary>
	float _Fractal(float x)
	{
		float sum = 0f;
		float weight = 1f;
		float totalWeight = 0f;

		for (int i = 0; i < octave; i++)
		{
			sum += _Noise(x) * weight;
			totalWeight += weight;
			x *= 2f;
			weight *= 0.5f;
		}

		return totalWeight > 0f ? sum / totalWeight : 0f;
	}

	static float _Noise(float x)
	{
		int i = Mathf.FloorToInt(x);
		float f = x - i;
		float u = f * f * (3f - 2f * f);
		return Mathf.Lerp(_Gradient(i) * f, _Gradient(i + 1) * (f - 1f), u) * 2f;
	}

	static float _Gradient(int i)
	{
		unchecked
		{
			uint h = (uint)i * 374761393u;
			h = (h ^ (h >> 13)) * 1274126177u;
			h ^= h >> 16;
			return (h & 0xffff) / 32767.5f - 1f;
		}
	}
}
