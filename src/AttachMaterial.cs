using UnityEngine;

/// <summary>
/// Effects loaded from an asset bundle carry their own copy of each shader; this gives every
/// material under the object the shader of the same name the game has.
/// </summary>
public class AttachMaterial : MonoBehaviour
{
	void Awake()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; ++i)
		{
			Material[] materials = renderers[i].sharedMaterials;
			for (int j = 0; j < materials.Length; ++j)
			{
				if (materials[j] != null && materials[j].shader != null)
				{
					materials[j].shader = Shader.Find(materials[j].shader.name);
				}
			}
		}
	}
}
