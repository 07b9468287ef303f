/*
 * Animates an ejected shell. Each enable restarts it from the local origin with a randomized
 * direction and arc height. Each frame it moves along that direction, then adds the change in the
 * height curve to its world Y.
 */
using System;
using UnityEngine;

public class ShellBehaviour : MonoBehaviour
{
	public AnimationCurve height;

	public Vector3 dir = Vector3.right;

	public float speed = 1f;

	private float _time;

	private float _height;

	private float _oldY;

	private float _newY;

	private Vector3 _dir = Vector3.zero;
    
    private void Update()
    {
		// Only the change since last frame's curve value is applied, so the arc adds on top of the
		// straight motion; curve values 0, 0.3, 0.5 raise Y by 0.3, then by 0.2.
		_newY = height.Evaluate(_time * speed) * _height;
		Vector3 localPosition = base.transform.localPosition + _dir * speed * Time.deltaTime;
		base.transform.localPosition = localPosition;
		localPosition = base.transform.position;
		localPosition.y += _newY - _oldY;
		base.transform.position = localPosition;
		_time += Time.deltaTime;
		_oldY = _newY;
	}

	private void OnDisable()
	{
	}

	private void OnEnable()
	{
		base.transform.localPosition = Vector3.zero;
		// Each axis is scaled by a random factor from 0.7 to 1.3, e.g. dir.x = 1 gives a value
		// between 0.7 and 1.3.
		_dir.x = UnityEngine.Random.Range(dir.x * 0.7f, dir.x * 1.3f);
		_dir.y = UnityEngine.Random.Range(dir.y * 0.7f, dir.y * 1.3f);
		_dir.z = UnityEngine.Random.Range(dir.z * 0.7f, dir.z * 1.3f);
		_height = UnityEngine.Random.Range(0.7f, 1.3f);
		_time = 0f;
		// Sets the baseline at curve time 0, so the first frame adds only the rise from the start.
		_oldY = height.Evaluate(0f) * _height;
	}
}
