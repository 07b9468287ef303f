/*
 * Builds the attached PropertyDiagram from the serialized property count, ratios and angles, then
 * puts this object's renderers in a render queue offset from the nearest parent UIPanel.
 * InitDiagram runs at Start, on the first Apply call if Start has not yet built it, from the
 * inspector context menu, and in edit mode on every inspector change.
 */
using UnityEngine;
using MafiaPacket;

public class CarPropertyDiagram : MonoBehaviour {
    public int renderQueue;
    public int propertyCount = 4;
    public float[] ratio;
    public float[] angle;
    public PropertyDiagram carStatDiagram;

    /// <summary>
    /// Only Start and Apply check this flag, so each builds the diagram at most once; InitDiagram
    /// itself always rebuilds.
    /// </summary>
    bool initialized = false;

    void Start()
    {
        if (!initialized)
            InitDiagram();
    }

    public void Apply(MasterData.MasterCarInfo masterCarInfo)
    {
        if (!initialized)
            InitDiagram();
    }

    public void Apply(MasterData.WAS_CarInfo carInfo)
    {
        if (!initialized)
            InitDiagram();
    }

    [ContextMenu("InitDiagram")]
    public void InitDiagram()
    {
        carStatDiagram.GenerateDiagram(propertyCount, ratio, angle);

        // The queue is the panel's starting queue plus renderQueue, e.g. 3000 + 2 = 3002; with no
        // UIPanel ancestor the queue is left as it is.
        UIPanel myPanel = GetComponentInParent<UIPanel>();
        if (myPanel != null)
        {
            PluginUtil.SetRenderQueue(gameObject, myPanel.startingRenderQueue + renderQueue);
        }

        initialized = true;
    }

    public void OnValidate()
    {
        // Rebuilds only outside play mode, so inspector edits show at once without regenerating
        // during play.
        if (Application.isPlaying == false)
        {
            InitDiagram();
        }
    }
}
