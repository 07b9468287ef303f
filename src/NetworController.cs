/*
 * Declares a singleton class with no members of its own.
 */
using MAFIA;
using MasterData;
using MafiaPacket;
using MafiaDebug;
using UnityEngine;

public class NetworController : Singleton.Singleton<NetworController>
{
}
