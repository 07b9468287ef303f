/*
 * About every 0.02 s, spawns prefab from mfObjectPoolManager at random integer x and z from -10 to
 * 9 and despawns it 2 s later, keeping up to about 100 live.
 */
using UnityEngine;
using System.Collections;

public class mfPoolTest : MonoBehaviour {

	public GameObject prefab;
	// Use this for initialization
	void Start () {
		StartCoroutine (careatInstance ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator careatInstance ()
	{
		while (true) {
			yield return new WaitForSeconds( 0.02f);
			mfObjectPoolElement element = Singleton.Singleton<mfObjectPoolManager>.Instance.Spawn (prefab);
			if (element != null) {
				element.transform.position = new Vector3 (Random.Range (-10, 10), 0, Random.Range (-10, 10));

				element.Despawn(2.0f);
			}
		}
	} 
}
