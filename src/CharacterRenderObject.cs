/*
 * Adds a character GameObject reference to the camera-to-texture rendering of its base class.
 */
using UnityEngine;

public class CharacterRenderObject : CameraRenderObject
{
    public GameObject characterObject;
}
