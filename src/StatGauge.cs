/*
 * Shows a stat as text with its bonus and fills three sliders on a logarithmic scale against a
 * limit.
 */
using UnityEngine;

public class StatGauge : MonoBehaviour
{
    public UILabel stat;
    public UILabel upgradePrice;
    public UISlider gaugeCurr;
    public UISlider gaugeMax;
    public UISlider gaugeGap;

    // 업그레이드 가능여부
    public UIButton upgradeBtn;

    public virtual void SetValue(float baseStat, float max, float cur, float limit)
    {
        // 소문자 문제
        int valueTemp = (int)((cur - baseStat) * 100);
        cur = ((float)valueTemp) * 0.01f;
        
        valueTemp = (int)(baseStat * 100);
        baseStat = ((float)valueTemp) * 0.01f;

        stat.text = baseStat.ToString("g");
        if (cur != 0)
        {
            stat.text += " (";
            if (cur > 0)
            {
                stat.text += " +";
            }
            stat.text += (cur).ToString("g") + ")";
        }

		if(gaugeCurr == null)
			return;

        // 부드럽기 쌓이는 연출을 위한 로그
        gaugeCurr.value = (baseStat / limit);
        gaugeMax.value = (max / limit);
        gaugeGap.value = (cur / limit);
		
		// Log base 30 of ratio times 30 maps a full ratio to 1 and 1/30 to 0, so a ratio of 0.5
		// shows as about 0.8.
		gaugeCurr.value = Mathf.Log(gaugeCurr.value * 30,30);
		gaugeMax.value = Mathf.Log(gaugeMax.value * 30,30);
		gaugeGap.value = Mathf.Log(gaugeGap.value * 30,30);
	}
}
