/*
 * Binds a given camera and renders it into the UITexture assigned to targetTexture.
 */
using UnityEngine;

public class CameraRenderUITexture : CameraRenderObject
{
    public UITexture targetTexture;

    public void Init( Camera setCamera )
    {
        camera = setCamera;

        SetTextureAndCreateMaterial( targetTexture );
    }
}
