/*
 * Registers itself with GameManager as inGameFolders on Start, exposing playersRoot.
 */
using UnityEngine;

public class BattleFolders : MonoBehaviour 
{
	public Transform playersRoot;

    void Start()
    {
        GameManager.Instance.inGameFolders = this;
    }

	void Update () 
    {
	
	}
}
