using UnityEngine;

/// <summary>
/// The surface material of the collider it sits beside: hit effects, hit sounds and tire effects
/// are chosen by it.
/// </summary>
public class MaterialType : MonoBehaviour
{
	public MAFIA.MATERIAL_TYPE materialType = MAFIA.MATERIAL_TYPE.DEFAULT;
}
