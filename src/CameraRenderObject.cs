/*
 * Routes a camera's output into a render texture borrowed from RenderTargetPool and hands that
 * texture to NGUI textures. The borrowed target is kept in _renderTarget. It is taken lazily on
 * first use. Restore gives it back to the pool and detaches the camera.
 */
using UnityEngine;

public class CameraRenderObject : MonoBehaviour
{
    public Camera camera;
    public Material materialRender;

    private RenderTarget _renderTarget;

    private void InitRenderTarget()
    {
        // A target already held is reused, so repeated calls borrow from the pool only once.
        if ( _renderTarget == null )
        {
            _renderTarget = RenderTargetPool.GetRenderTexture();
        }

        // A camera that already has a target texture keeps it. In that case the pooled texture is
        // held but not drawn into.
        if ( camera.targetTexture == null )
        {
            camera.targetTexture = _renderTarget.renderTexture;
        }
    }

    public void SetTargetTexture()
    {
        InitRenderTarget();
    }

    public void SetTextureAndCreateMaterial( UITexture texture )
    {
        InitRenderTarget();

        // Copying gives each UITexture its own material, so setting mainTexture below leaves the
        // shared materialRender asset unchanged.
        Material material = new Material( materialRender );
        material.shader = Shader.Find( materialRender.shader.name );

        // This reads the camera's current target, which may be a texture set elsewhere rather than
        // the pooled one.
        material.mainTexture = camera.targetTexture;

        texture.material = material;
    }

    public void SetTargetTexture( UITexture uiTexture )
    {
        // Unlike InitRenderTarget, this overwrites any existing camera target, but it acts only
        // when nothing is held yet. A second call leaves uiTexture untouched.
        if ( _renderTarget == null )
        {
            _renderTarget = RenderTargetPool.GetRenderTexture();

            camera.targetTexture = _renderTarget.renderTexture;
            uiTexture.mainTexture = _renderTarget.renderTexture;
        }
    }

    public void Restore()
    {
        // _renderTarget is passed as it is, which is null if nothing was borrowed.
        RenderTargetPool.RestoreRenderTexture( _renderTarget );

        _renderTarget = null;

        camera.targetTexture = null;
    }
}
