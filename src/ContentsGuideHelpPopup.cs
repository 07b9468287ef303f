/*
 * Shows a help panel chosen by a uint ID. OnOpenEnter looks the ID up in DataList, instantiates
 * the named prefab from the "ui__popupobject" bundle the first time, caches it by ID and
 * re-activates the cached object on later openings. Close hides the object for CurrentObjectID
 * before the base close, so only one cached panel is visible at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using Singleton;

[System.Serializable]
public class ContentsGuideHelpData
{
    public uint ID;
    public string ObjectName;
}

public class ContentsGuideHelpPopup : PopupBase
{
    /// <summary>
    /// Inspector list mapping IDs to prefab names; List.Find returns the first match.
    /// </summary>
    public List<ContentsGuideHelpData> DataList; 
    public Transform UIParent;

    uint CurrentObjectID;
    bool isFailCreated = false;
    /// <summary>
    /// One instance per ID, kept for the popup's lifetime.
    /// </summary>
    Dictionary<uint, GameObject> CreatedUI = new Dictionary<uint, GameObject>();

    public override void OnOpenEnter(object _data, System.Action _callback)
    {
        GameObject bundleObj = null;
        GameObject loadObj = null;

        // The opening data must be a boxed uint; any other type throws InvalidCastException.
        var targetID = (uint)_data;
        var data = DataList.Find(
            delegate (ContentsGuideHelpData target)
            {
                return target.ID == targetID;
            }
            );
        // For an unknown ID the popup still opens with nothing added, and CurrentObjectID keeps
        // its earlier value.
        if(data == null)
        {
            isFailCreated = true;
            base.OnOpenEnter(_data, _callback);
            return;
        }
        isFailCreated = false;

        if (CreatedUI.ContainsKey(targetID))
        {
            CreatedUI[targetID].SetActive(true);
        }
        else
        {
            bundleObj = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("ui__popupobject", data.ObjectName, LoadedAssetType.GameObject);
            loadObj = Instantiate(bundleObj) as GameObject;
            // Parented to the popup with position and scale reset; the panel's own close action is
            // wired to this popup's Close.
            loadObj.transform.parent = this.transform;
            loadObj.transform.localPosition = Vector3.zero;
            loadObj.transform.localScale = Vector3.one;
            var contentsGuideHelpUI = loadObj.GetComponent<ContentsGuideHelpUI>();
            contentsGuideHelpUI.Init(Close);
            CreatedUI.Add(targetID, loadObj);
        }
        CurrentObjectID = targetID;
        
        base.OnOpenEnter(_data, _callback);
    }

    public override void OnOpenEnd()
    {
        
        base.OnOpenEnd();
    }

    public override void Close()
    {
        if (CreatedUI.ContainsKey(CurrentObjectID) == true)
        {
            CreatedUI[CurrentObjectID].SetActive(false);
        }        
        base.Close();
    }
}
