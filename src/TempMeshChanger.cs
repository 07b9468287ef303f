/*
 * Every five seconds, picks a random Body and a random Hair skinned mesh found under this object
 * and copies its mesh and materials onto the body and hair renderers. An assigned srcBody or
 * srcHair overwrites that random choice in the same frame.
 */
using System;
using UnityEngine;


public class TempMeshChanger : MonoBehaviour {
	public	SkinnedMeshRenderer body;
	public SkinnedMeshRenderer hair;
	public SkinnedMeshRenderer srcBody;
	public SkinnedMeshRenderer srcHair;
	private float time;
	private BetterList<SkinnedMeshRenderer> bodys = new BetterList<SkinnedMeshRenderer>();
	private BetterList<SkinnedMeshRenderer> hairs = new BetterList<SkinnedMeshRenderer>();

	// Use this for initialization
	void Awake () {
		SkinnedMeshRenderer[] renderers = GetComponentsInChildren<SkinnedMeshRenderer>(true);
		for(int i = 0; i < renderers.Length ; ++i) {
			// Matching is by name substring; a name containing both words goes to bodys only.
			if(renderers[i].name.Contains("Body")) {
				bodys.Add(renderers[i]);
			} else if(renderers[i].name.Contains("Hair")) {
				hairs.Add(renderers[i]);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if(time >= 5.0f) {
			// The int overload excludes the maximum, so the index stays within 0 to size minus 1.
			int bodyIndex = UnityEngine.Random.Range(0, bodys.size);
			body.sharedMesh = bodys[bodyIndex].sharedMesh;
			body.materials = bodys[bodyIndex].sharedMaterials;
			int hairIndex = UnityEngine.Random.Range(0, hairs.size);
			hair.sharedMesh = hairs[hairIndex].sharedMesh;
			hair.materials = hairs[hairIndex].sharedMaterials;

			if(srcBody) {
				body.sharedMesh = srcBody.sharedMesh;
				body.materials = srcBody.sharedMaterials;
			}
			if(srcHair) {
				hair.sharedMesh = srcHair.sharedMesh;
				hair.materials = srcHair.sharedMaterials;
			}
			
			// Reset to zero rather than reduced by 5, so leftover frame time is dropped.
			time = 0.0f;
		}	
	}
}
