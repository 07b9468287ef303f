/*
 * Remembers the panel's parent at Awake, and ResetParent puts the panel back under it, then
 * re-attaches the front and back UI objects as its children.
 */
using UnityEngine;

public class BattlePlayerBackPanel : MonoBehaviour {
    public GameObject frontUI;
    public GameObject BackUI;

    public Transform _originParent;
    // Use this for initialization
    void Awake()
    {
        _originParent = this.transform.parent;
    }

    public void ResetParent()
    {
        if(_originParent != null)
        {
            this.transform.parent = _originParent;
        }

        if(frontUI != null)
        {
            frontUI.transform.parent = this.transform;
        }

        if(BackUI != null)
        {
            BackUI.transform.parent = this.transform;
        }
    }

}
