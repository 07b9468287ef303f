using UnityEngine;

/// <summary>
/// Makes the wandering offset a car follows on its track. GetNextGraph gives x (sideways) and z
/// (forward) as ratios of the track's half widths, drawn as two sine waves: movement and the car's
/// mobility set how fast the graph runs, tempRatio the forward wave's frequency against the
/// sideways one, and the start point the waves' phases. speed is how fast the car follows it.
/// </summary>
public class GraphPositionMaker : MonoBehaviour
{
	private const float GRAPH_TIME_RATIO = 0.1f;
	private const float FORWARD_RATIO = 0.5f;

	public float speed = 5f;
	public float movement = 5f;
	public int tempRatio = 1;

	private float _mobility = 1f;
	private float _time;
	private float _phaseX;
	private float _phaseZ;

	public void Initialize(int startPoint, float mobility)
	{
		System.Random random = new System.Random(startPoint);
		_phaseX = (float)random.NextDouble() * Mathf.PI * 2f;
		_phaseZ = (float)random.NextDouble() * Mathf.PI * 2f;
		_mobility = mobility;
		_time = 0f;
	}

	public Vector3 GetNextGraph(float dt)
	{
		_time += dt * movement * _mobility * GRAPH_TIME_RATIO;

		float x = Mathf.Sin(_time + _phaseX);
		float z = Mathf.Sin(_time * tempRatio * 0.5f + _phaseZ) * FORWARD_RATIO;
		return new Vector3(x, 0f, z);
	}
}
