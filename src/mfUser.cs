/*
 * Wraps one UserData reference, which the constructor leaves unset.
 */
using UnityEngine;
using DefsCostume;
using MafiaDebug;
using MasterData;
using MAFIA;

public class mfUser
{
	public UserData	userData;

	public mfUser()
	{
	}
}
