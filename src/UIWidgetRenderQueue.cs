/*
 * Keeps a non-widget renderer on this object drawn in step with its NGUI widget. It checks on
 * enable and every FixedUpdate but recomputes only when the widget's depth changed or no queue has
 * been set yet. It finds the widget's place in its panel's list, walks back to the nearest earlier
 * widget that has a draw call, and takes that queue when depths match or one above it when they
 * differ; the first widget, or one with no earlier draw call, gets the panel's starting queue.
 */
using UnityEngine;

public class UIWidgetRenderQueue : MonoBehaviour
{
    private UIWidget _widget = null;
    private Renderer _renderer = null;

    /// <summary>
    /// Set once a queue is computed; cleared when depth changes so the next check recomputes.
    /// </summary>
    private bool isSetted = false;
    private int lastDepth = 0;

    void OnEnable()
    {
        UpdateRenderQueue();
    }

    void FixedUpdate()
    {
        UpdateRenderQueue();
    }

    void UpdateRenderQueue()
    {
        if (_widget == null)
        {
            // Looked up lazily each call until found, so adding components later still works.
            _widget = GetComponent<UIWidget>();
        }

        if (_renderer == null)
        {
            _renderer = GetComponent<Renderer>();
        }

        // Without a widget, a panel or a renderer there is nothing to align, so it tries again
        // next call.
        if (_widget == null || _widget.panel == null || _renderer == null)
        {
            return;
        }

        if (lastDepth != _widget.depth)
        {
            isSetted = false;
        }

        if (isSetted == true)
        {
            return;
        }

        // When the widget is not in the panel's list nothing is set and isSetted stays false, so
        // it is retried.
        for (int i = 0; i < _widget.panel.widgets.Count; i++)
        {
            if (_widget.panel.widgets[i] == _widget)
            {
                if (i == 0)
                {
                    // Renderer.material gives this renderer its own material instance, so the
                    // queue change affects only this object.
                    _renderer.material.renderQueue = _widget.panel.startingRenderQueue;
                }
                else
                {
                    int index = i - 1;

                    // Widgets with no draw call yet are skipped, walking back until one is found
                    // or the list runs out.
                    while (index >= 0 && _widget.panel.widgets[index].drawCall == null)
                    {
                        --index;
                    }

                    // No earlier draw call yet: use the panel's starting queue and look again next call.
                    if (index < 0)
                    {
                        _renderer.material.renderQueue = _widget.panel.startingRenderQueue;
                        return;
                    }

                    // With an earlier draw call at 3005, the same depth shares 3005 and a
                    // different depth gets 3006.
                    if (_widget.panel.widgets[index].depth == _widget.depth)
                    {
                        _renderer.material.renderQueue = _widget.panel.widgets[index].drawCall.renderQueue;
                    }
                    else
                    {
                        _renderer.material.renderQueue = _widget.panel.widgets[index].drawCall.renderQueue + 1;
                    }
                }
                isSetted = true;
                lastDepth = _widget.depth;
                break;
            }
        }
    }
}
