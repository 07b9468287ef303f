/*
 * On enable, passes the target and the Enemy and CharacterStand layer indices to
 * PluginUtil.ChangeLayerRecursive. It then resets the timer and places target at x=20 and actor at
 * x=-20.
 */
using UnityEngine;

public class TestGameController : MonoBehaviour {
	public GameObject target;
	public GameObject actor;
	public float damping = 0;

	private float _time = 0;

	public int targetFrameRate = 60; 
	private int _oldtargetFrameRate = -1;


	void Start () {

	}

	void OnDisable () {
	}

	void _EnableTest02()
	{
		PluginUtil.ChangeLayerRecursive(target, LayerMask.NameToLayer("Enemy"), LayerMask.NameToLayer("CharacterStand"));
	}

	void OnEnable()
	{
		_EnableTest02 ();
		_time = 0;
		target.transform.position = new Vector3(20,0,0);
		actor.transform.position = new Vector3(-20,0,0);
	}

	void Update () {
	}

	/// <summary>
	/// Moves actor toward target at damping units per second and times the trip. With the 40-unit
	/// starting gap and damping 10, arrival is logged after about 4 seconds.
	/// </summary>
	void _UpdateTest01()
	{
		if (actor != null) {
			Vector3 dir = Vector3.zero;
			actor.transform.position = Vector3.MoveTowards(actor.transform.position, target.transform.position ,damping * Time.deltaTime);
		}

		if (actor.transform.position == target.transform.position) {
			Debug.Log(string.Format("!!Arrived : time( {0} ) ", _time));
		}
		else
		{
			_time += Time.deltaTime;
		}
		
		if(_oldtargetFrameRate != targetFrameRate)
		{
			Application.targetFrameRate = targetFrameRate;
			_oldtargetFrameRate = targetFrameRate;
		}
	}
}
