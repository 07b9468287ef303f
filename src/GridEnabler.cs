using UnityEngine;

/// <summary>
/// Enables the assigned UIGrid each time this object is enabled.
/// </summary>
public class GridEnabler : MonoBehaviour
{
    public UIGrid uiGrid;

    private void OnEnable()
    {
        this.uiGrid.enabled = true;
    }
}
