/*
 * PrefabTemplate that instantiates a plain Transform prefab when first needed.
 */
using UnityEngine;

public class PrefabTransform : PrefabTemplate<Transform>
{
}
