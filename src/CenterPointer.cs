/*
 * Each frame moves a pivot object to the centre of the renderer's world bounds. If no pivot is
 * assigned, it first creates one as a child with a reset local transform.
 */
using UnityEngine;

public class CenterPointer : MonoBehaviour {
    public Renderer bc;
    public GameObject pivot;

	void Start () {
        
	}
	
	void Update () {
        UpdateCenterPoint();
	}

    public void UpdateCenterPoint()
    {
        Initialize();
        if(bc != null)
            pivot.transform.position = bc.bounds.center;        
    }

    void Initialize()
    {
        if (pivot == null)
        {
            pivot = new GameObject("pivot");
            pivot.name = "Pivot";
            pivot.transform.parent = this.transform;
            PluginUtil.InitLocalTransform(pivot.transform);
        }
    }
}
