/*
 * Tags a GameObject with a MAFIA.ClientSideItemType value for other code to read.
 */
using UnityEngine;

public class MafiaClientSideItemIdentifier : MonoBehaviour {

    public MAFIA.ClientSideItemType type;
}
