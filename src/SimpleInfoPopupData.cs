/*
 * Carries the text and type for SimpleInfoPopup, whose type number picks the background grade.
 */
using UnityEngine;



public class SimpleInfoPopupData
{
    public enum SimpleInfoType
    {
        Warning = 0,
        Info = 1
    }


    public string InfoString;

    public SimpleInfoType InfoType;

    public SimpleInfoPopupData(SimpleInfoType infoType, string info)
    {
        InfoType = infoType;
        InfoString = info;
    }
}
