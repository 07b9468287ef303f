// Stand-in for NGUI: Spin, which turns its object by a number of rotations per second around each axis.
using UnityEngine;

public class Spin : MonoBehaviour
{
	public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

	protected void Update()
	{
		float delta = Time.deltaTime * 360f;
		transform.localRotation = transform.localRotation * Quaternion.Euler(rotationsPerSecond * delta);
	}
}
