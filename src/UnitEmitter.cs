/*
 * Briefly flashes a unit's renderers. RebindRenderer collects the child renderers that use one
 * specific shader. Each StartEmitNew applies a property block that sets _ColorEmit to white, waits
 * emitTime seconds, then clears it. Disabling the component clears the block on every collected
 * renderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MafiaPacket;

public class UnitEmitter : MonoBehaviour {

	public float emitTime = 0.07f;

	List<Renderer> test_origin_renderer = new List<Renderer>();

	private Unit _OnwerUnit;

	MaterialPropertyBlock test_MaterialPropertyBlock;

	void OnDisable()
	{
		for (int i = 0; i < test_origin_renderer.Count; i++)
		{
			test_origin_renderer[i].SetPropertyBlock(null);
		}
	}

	public void RebindRenderer(Unit ownerUnit)
	{
		_OnwerUnit = ownerUnit;

		_RebindRendererNew ();
	}


	public void _RebindRendererNew()
	{
		// Renderers are appended to the list rather than replacing it, so binding again adds them
		// a second time; _OnwerUnit must already be set.
		Renderer[] allRenders = _OnwerUnit.gameObject.GetComponentsInChildren<Renderer>();

		for (int i = 0; i < allRenders.Length; i++) {
			if(allRenders[i].sharedMaterial.shader.name == "MatCap/Vertex/Textured Multiply Fog Emit")
				test_origin_renderer.Add (allRenders [i]);
		}

		test_MaterialPropertyBlock = new MaterialPropertyBlock();
		test_MaterialPropertyBlock.SetColor("_ColorEmit", Color.white);
		
	}

	public void StartEmitNew(DefenseTypeEnum target)
	{
		StartCoroutine (_StartEmitNew ());
	}

	IEnumerator _StartEmitNew()
	{
		for (int i = 0; i < test_origin_renderer.Count; i++)
		{
			test_origin_renderer[i].SetPropertyBlock(test_MaterialPropertyBlock);
		}
		yield return new WaitForSeconds (emitTime);
		for (int i = 0; i < test_origin_renderer.Count; i++)
		{
			test_origin_renderer[i].SetPropertyBlock(null);
		}
	}
}
