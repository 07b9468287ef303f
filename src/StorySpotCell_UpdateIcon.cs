/*
 * Holds a target icon sprite and an UpdateIcon entry point that takes an icon string.
 */
using UnityEngine;
using MafiaDebug;
using MasterData;

public class StorySpotCell_UpdateIcon : MonoBehaviour
{
	public UISprite TargetIcon;

    public void UpdateIcon(string Icon)
    {
        
    }
}
