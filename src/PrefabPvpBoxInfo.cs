/*
 * PrefabTemplate that instantiates a PvpBoxInfo prefab when first needed.
 */
using UnityEngine;

public class PrefabPvpBoxInfo : PrefabTemplate<PvpBoxInfo>
{
}
