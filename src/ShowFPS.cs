using UnityEngine;
using System;

public class ShowFPS : MonoBehaviour
{
    private float updateInterval = 1.0f;

    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval 
    private float timeleft; // Left time for current interval
    private float sum;// 총 FPS 누적 합 (평균 출력을 위한)
    private float startedTime;//시작한 시간 (평균 출력을 위한)

    private UILabel label;

    private int counterForUpdateLabel = 0;

    void Start()
    {
        if (label == null)
        {
            label = gameObject.GetComponent<UILabel>();
        }

        frames = 0;
        timeleft = updateInterval;
        sum = 0;
        startedTime = Time.realtimeSinceStartup;// 어떤 이들은 보통 0 일거라고 생각하겠지만 Unity의 경우는 이렇게 해 줘야 한다.
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Sums instantaneous FPS scaled by timeScale; e.g. deltaTime 0.02 at timeScale 1 adds 50.
        accum += Time.timeScale/Time. deltaTime;
        ++frames;
        // sum counts every frame since Start and is never reset, unlike frames.
        sum++;

        // Interval ended - start new interval
        if (timeleft <= 0.0)
        {
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    
        ++counterForUpdateLabel;

        // The label is rebuilt every 11 frames to limit string work.
        if (counterForUpdateLabel > 10)
        {
            counterForUpdateLabel = 0;
            label.text = (accum / frames).ToString("f2") + " FPS";
            // Lifetime average: total frames over real seconds since Start, e.g. 600 frames in 10
            // s gives 60.
            label.text += " (Ave "+ (sum/(Time.realtimeSinceStartup - startedTime)).ToString("f2") +")";

            Resolution resolution = Screen.currentResolution;


            label.text += "\n(" + resolution.width.ToString() + ", " + resolution.height.ToString() + ") " + Screen.dpi.ToString() + " DPI";

            label.text += String.Format("\nTotal Memory : {0:N0}Byte", GC.GetTotalMemory(false));
        }
    }
}
