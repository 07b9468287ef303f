/*
 * Holds three inspector colours for gun part names, one per quality.
 */
using UnityEngine;

public class GunPartsNameColor : MonoBehaviour
{
	public Color colorNameQuality1;
	public Color colorNameQuality2;
	public Color colorNameQuality3;
}
