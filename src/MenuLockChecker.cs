/*
 * Component whose OnEnable hook performs no work.
 */
using UnityEngine;

public class MenuLockChecker : MonoBehaviour 
{
	void OnEnable ()
    {
	
	}
}
