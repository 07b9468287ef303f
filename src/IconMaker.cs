/*
 * Singleton with no behaviour, holding camera, render texture, gun, matcap and shader references.
 */
using UnityEngine;
using Singleton;

public class IconMaker : Singleton.Singleton<IconMaker>
{
    public Camera bakerCamera;
    public RenderTexture r;
    public GameObject gunObject;
    public Texture2D matcap;
    public Shader shader;
}
