/*
 * Inspector flag that marks a shooter object as a dummy.
 */
using UnityEngine;
using MAFIA;

public class DummyShooterData : MonoBehaviour 
{
	public bool isDummy = false;
}
