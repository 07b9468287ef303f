/*
 * Shows a short message: the label pops in, stays for timeDuration, then drifts up by
 * fadeOutOffsetY while fading out, after which the popup closes itself. Calling it again while
 * shown goes through OnUpdateData, which restarts the same sequence with the new text. The
 * background sprite grows with the label's line count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class SimpleInfoPopup : PopupBase
{
    public UILabel labelInfo;

    public SpriteGradeArray spriteGrade;

    public float timeDuration = 0f;

    public float fadeOutOffsetY = 100f;
    public float fadeInTime = 0.2f;
    public float fadeOutTime = 0.5f;

    private int  _backgroundHeight = 0;

    private Hashtable _fadeInOptional;

    protected override void Awake()
    {
        base.Awake();

        // The base height is read once, so each resize starts from it rather than from the last
        // resized height.
        _backgroundHeight = spriteGrade.Sprite.height;

        _fadeInOptional = new Hashtable();
        _fadeInOptional.Add("ease", LeanTweenType.easeOutBack);
        _fadeInOptional.Add("useEstimatedTime", true);
    }

    public override void OnOpenEnter(object data, Action callback)
    {
        base.OnOpenEnter(data, callback);

        SimpleInfoPopupData infoData = data as SimpleInfoPopupData;
        _UpdateInfo(infoData);
    }

    public override void OnUpdateData(object data)
    {
        base.OnUpdateData(data);

        SimpleInfoPopupData infoData = data as SimpleInfoPopupData;
        _UpdateInfo(infoData);
    }

    public override void OnOpenEnd()
    {
        base.OnOpenEnd();
    }

    private void _UpdateInfo(SimpleInfoPopupData infoData)
    {
        labelInfo.transform.localPosition = Vector3.zero;
        labelInfo.text = infoData.InfoString;
        labelInfo.alpha = 1f;

        // Example: height 60 and font size 20 give 3 lines, so the background becomes base height
        // plus 40.
        int lineCount = labelInfo.height / labelInfo.fontSize;
        spriteGrade.Sprite.height = _backgroundHeight + (labelInfo.fontSize * (lineCount -1));

        // The info type's number (Warning 0, Info 1) selects the background grade.
        spriteGrade.SetGrade((uint) infoData.InfoType);

        // Starting by name is what lets StopCoroutine by name end the previous run, so a new
        // message restarts its timing.
        StopCoroutine("_UpdateAnimation");
        StartCoroutine("_UpdateAnimation");
    }

    private IEnumerator _UpdateAnimation()
    {
        labelInfo.transform.localScale = Vector3.zero;

        LeanTween.cancel(labelInfo.gameObject);
        LeanTween.scale(labelInfo.gameObject, Vector3.one, fadeInTime, _fadeInOptional);

        yield return new WaitForSeconds(fadeInTime + timeDuration);

        float time = 0f;
        float ratio = 0f;

        // Example with defaults: after a 0.2 s wait, at 0.25 s into the 0.5 s fade the ratio is
        // 0.5 and alpha 0.5.
        while(time <= fadeOutTime)
        {
            ratio = Mathf.Clamp01(time / fadeOutTime);
            labelInfo.transform.localPosition = new Vector3(0f, LeanTween.easeInOutSine(0f, fadeOutOffsetY, ratio), 0f);
            labelInfo.alpha = 1f - ratio;

            time += Time.deltaTime;
            yield return null;
        }

        Close();
    }

    public static void ShowSimpleInfo(string infoString, SimpleInfoPopupData.SimpleInfoType infoType= SimpleInfoPopupData.SimpleInfoType.Info)
    {
        PopupManager.Open<SimpleInfoPopup>(new SimpleInfoPopupData(infoType, infoString));
    }
}
