using UnityEngine;
using System.Collections;
using Singleton;

//기존 FPS 툴에서 tick으로 로직을 이용했으나 의미_있는 값이 안나와서 한틱마다 frame수를 계산하는 방식으로 수정
//초 단위 frame 정보와 실제 start 이후 시간을 동시에 체크
//여기에도 한틱에서 60보다 큰 frame이 나오는 경우가 있어서 60을 클리핑 해줌...
public class ShowFPS_FrameTest : MonoBehaviour
{
    public UILabel btnLabel;
    public UILabel minLabel;
    public UILabel maxLabel;
    public UILabel avgLabel1;
    public UILabel avgLabel2;
    public UILabel keyBoardInputText;

    private float _startTime;

    private bool _Start = false;

    private Coroutine _StartFPSFrame;
    private int _totalframeCount = 0;

    private float _minFPS = 0;
    private float _maxFPS = 0;

    private int _avgCount = 0;
    private float _avgFPSSum = 0;

    private int index;

    TouchScreenKeyboard keyboard;
    private string text = string.Empty;

    //------------------------------------------------------------

    //On 스위치 눌리면..ㄱ
    public void OnClickSwitch()
    {
        if(_Start == false)
        {
            //시작시 초기화
            _StartFPS();

        }
        else
        {
            //종료시 UI에 표시할 내용을 추가로 넣음
            _EndFPS();


        }
    }

    private void _StartFPS()
    {
        // Stops any earlier run so two counters never run at once.
        if (_StartFPSFrame != null)
        {
            StopCoroutine(_StartFPSFrame);
        }

        _avgFPSSum = 0;
        _avgCount = 0;
        // Min starts high so the first one-second sample always becomes the minimum.
        _minFPS = 999;
        _maxFPS = 0;
        _totalframeCount = 0;


        _Start = true;
        _startTime = Time.time;

        btnLabel.text = "Stop";

        minLabel.text = string.Empty;
        maxLabel.text = string.Empty;
        avgLabel1.text = string.Empty;
        avgLabel2.text = string.Empty;

        _StartFPSFrame = StartCoroutine(_StartFPSFrameCoroutine());
    }

    private void _EndFPS()
    {
        if (_StartFPSFrame != null)
        {
            StopCoroutine(_StartFPSFrame);
        }

        // Stopping leaves the per-second labels and overwrites the first average with the
        // whole-run figures.
        _UpdateUIDuringON();

        _Start = false;
        btnLabel.text = "Start";

    }

    private float _intervalTime = 1;

    private IEnumerator _StartFPSFrameCoroutine()
    {
        float startTime = Time.time;
        float nowTime = Time.time - startTime;
        int _frameCount = 0;
        
        while (true)
        {
            _totalframeCount++;
            _frameCount++;

            nowTime = Time.time - startTime;

            if (nowTime > _intervalTime)
            {
                // Advancing by a fixed interval instead of resetting to now keeps later windows
                // aligned to whole seconds.
                startTime += _intervalTime;
                _UpdateUISec(_frameCount, nowTime);
                _frameCount = 0;
            }

            yield return null;
        }
    }

    //초 단위로 레이블을 표시 및 저장 (툴이 켜져 있는 동안 저장됨)
    private void _UpdateUISec(int frame, float time)
    {
        // time is slightly over one second, e.g. 61 frames in 1.02 s gives about 59.8.
        float FPS = frame / (time);
        //유니티 fps 60을 넘어서는 경우가 있다
        if (FPS > 60) 
        {
            FPS = 60;
        }

        ++_avgCount;
        _avgFPSSum += FPS;

        avgLabel1.text = string.Format("Avg(s) {0} FPS", FPS.ToString("f2"));

        if (FPS >= _maxFPS)
        {
            _maxFPS = FPS;
            maxLabel.text = string.Format("Max {0} FPS", FPS.ToString("f2"));
        }

        if (FPS <= _minFPS)
        {
            _minFPS = FPS;
            minLabel.text = string.Format("Min {0} FPS", FPS.ToString("f2"));
        }
    }

    //Start 이후 갯수 정보 UI 업데이트
    private void _UpdateUIDuringON()
    {
        // Needs at least two one-second samples before whole-run averages are shown.
        if (_avgCount > 1) //틱 2번은 있어야 의미 있는 값이
        {
            float allAvg = _avgFPSSum / _avgCount;

            avgLabel1.text = string.Format("Avg(s) {0} FPS", allAvg.ToString("f2"));

            // Counts every coroutine tick since start, so it is not clipped at 60 like the
            // per-second values.
            float allFPS = _totalframeCount / (Time.time - _startTime);

            avgLabel2.text = string.Format("Avg(t) {0} FPS", allFPS.ToString("f2"));
        }
    }
    //------------------------------------------------------------


	public void vibrate ()
	{
        Singleton<NativeManager>.Instance.Viberate(NativeManager.VIBRATE_TYPE.FIRE);
	}



    public void OpenKeyboard()
    {
        keyBoardInputText.text = "Input keyboard";
        //0 일반 1 ID 2 전화번호 3 이메일(기본값에 특수문자 추가)
        keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default);
    }

    public void Update()
    {
        // Clearing keyboard after reading stops the same result being applied again on later
        // frames.
        if (keyboard != null && keyboard.done)
        {
             text = keyboard.text;
             text = "User input is: " + text;
             keyBoardInputText.text = text;

             //남은 텍솨슼딘을 반복하는 경우의 시간 낭비의 문제를 이번 방법으로 막을 수 있다
             keyboard = null;
        }
    }

    //Ad test
    public void OnClickBTN_AD()
    {
        // Initialises the ad manager on every click before showing an ad.
        Singleton<ADManager>.Instance.InitADManager();

        Singleton<ADManager>.Instance.ShowAd(AdRewardType.TV, null);
    }
}
