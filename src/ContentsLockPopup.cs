/*
 * Shows the name and description of a locked feature passed in ContentsLockPopupData, filling the
 * labels before the base open runs.
 */
using UnityEngine;

public class ContentsLockPopupData
{
    public string lockName;
    public string lockDesc;

    public ContentsLockPopupData() {}

    public ContentsLockPopupData(string name, string desc)
    {
        lockName = name;
        lockDesc = desc;
    }
}

public class ContentsLockPopup : PopupBase 
{
    public UILabel labelName;
    public UILabel labelDesc;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        // `as` yields null for other data types, and the next line would then throw.
        ContentsLockPopupData param = data as ContentsLockPopupData;
        
        labelName.text = param.lockName;
        labelDesc.text = param.lockDesc;

        base.OnOpenEnter(data, callback);
    }
}
