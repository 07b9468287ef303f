using UnityEngine;
using MAFIA;
using MafiaNetwork;
using PROUDNET;
using PROTOCOL;
using PROTOCOL.GAME;

public class DummyShooterData : MonoBehaviour 
{
	/// <summary>
	/// Only marks an object as a dummy. This component contains no logic.
	/// </summary>
	public bool isDummy = false;
}
