/*
 * Component whose Start and Update are empty, so it adds no behavior.
 */
using UnityEngine;

public class BattleObjectEffectTransform : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{
	}
}
