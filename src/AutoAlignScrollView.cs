/*
 * Adds a child widget sized to the panel's view area, minus two pixels in each direction, and
 * places it at the clip region's center plus the clip offset so it covers the visible area. Update
 * can either keep resetting the child's local transform or, when recalcOnUpdate is set, resize the
 * child to the current view size.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class AutoAlignScrollView : MonoBehaviour {
	public bool recalcOnUpdate = false;
	public bool localPositionIniOnUpdate = false;
    GameObject alignView = null;
    public Vector2 Dimensions
    {
        get { return new Vector2(m_widget.width, m_widget.height); }
        set { m_widget.SetDimensions((int)value.x, (int)value.y); }
    }

    UIPanel m_panel = null;
	UIWidget m_widget = null;
	
	// Use this for initialization
	void Awake () {
        m_panel = gameObject.GetComponent<UIPanel>();

        Vector2 viewSize = m_panel.GetViewSize();

        alignView = new GameObject("alignView");
        m_widget = alignView.AddComponent<UIWidget>();
        m_widget.SetDimensions((int)viewSize.x - 2, (int)viewSize.y - 2);
        m_widget.autoResizeBoxCollider = true;
		
		alignView.transform.parent = transform;
		PluginUtil.InitLocalTransform(alignView.transform);
		
		// The position is the base clip center plus the clip offset. For example, a clip centered
		// at (0,0) and scrolled by (0,-100) puts the child at (0,-100).
		alignView.transform.localPosition = new Vector3(m_panel.baseClipRegion.x + m_panel.clipOffset.x, m_panel.baseClipRegion.y + m_panel.clipOffset.y, 0);
	}
	
	void Update() {
		// This mode returns early, so resizing is skipped while it is on.
		if(localPositionIniOnUpdate) {
			PluginUtil.InitLocalTransform(alignView.transform);
			return;
		}
		
		if(!recalcOnUpdate || m_panel == null || m_widget == null) {
			return;
		}
		
		Vector2 viewSize = m_panel.GetViewSize();
		
		m_widget.SetDimensions((int)viewSize.x - 2, (int)viewSize.y - 2);
		m_widget.autoResizeBoxCollider = true;
	}
	
	public void ResetPosition() {
		PluginUtil.InitLocalTransform(alignView.transform);
		alignView.transform.localPosition = new Vector3(m_panel.baseClipRegion.x + m_panel.clipOffset.x, m_panel.baseClipRegion.y + m_panel.clipOffset.y, 0);
	}
}
