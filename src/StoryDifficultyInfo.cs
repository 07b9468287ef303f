/*
 * Component that tags a scene object with a difficulty value.
 */
using UnityEngine;

public class StoryDifficultyInfo : MonoBehaviour
{
	public uint Difficulty;
}
