/*
 * Each LateUpdate sets this renderer's queue to the given widget's draw call queue plus
 * addRenderQueue, e.g. 3010 + 2 = 3012, skipping frames with no renderer or no draw call.
 */
using UnityEngine;

public class UIWidgetRenderQueueManual : MonoBehaviour
{
    public UIWidget widget = null;
    public int addRenderQueue = 0;

    private Renderer _renderer = null;

    void LateUpdate()
    {
        if (_renderer == null)
        {
            _renderer = GetComponent<Renderer>();
        }

        if (_renderer == null || widget.drawCall == null)
        {
            return;
        }

        _renderer.material.renderQueue = widget.drawCall.renderQueue + addRenderQueue;
    }
}
