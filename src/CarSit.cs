/*
 * Tags a scene object with a MAFIA.CharType chosen in the Inspector.
 */
using UnityEngine;

public class CarSit : MonoBehaviour {
	public MAFIA.CharType type;
}
