/*
 * On start, finds the character stand and car stand in the scene and initializes whichever of them
 * is present.
 */
using UnityEngine;

public class LobbyScene : MonoBehaviour {

	void Start ()
	{
		CharacterStand cstand = FindObjectOfType<CharacterStand>() ;
		if (cstand != null)
			cstand.OnStart();

		CarStand carstand = FindObjectOfType<CarStand>();
		if (carstand != null)
			carstand.SetMyCar();
	}
}
