// Stands in for Cartoon FX's CFX_Demo_Translate: a demo component switched off by the game; its speed is scene data, so it moves nothing.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
}
