using System;
using System.Collections;
using System.Text;
using UnityEngine;

public abstract class PelvedexServicePlatform
{
    protected bool _isConnectFail;

    protected abstract string url { get; }
    
    public bool IsConnectFail
    {
        get{ return _isConnectFail; }
    }
    
    public string MD5_String
    {
        get { return GetStringMD5Format(); }
    }

    public virtual string parameter
    {
        get { return string.Empty; }
    }

    public virtual string MD5_Parameter
    {
        get { return string.Empty; }
    }

    private WWW _www;
    
    /// <summary>
    /// 통신 결과 
    /// 통신 중 딜레이 적용안함
    /// </summary>
    public string GetURL
    {
        get
        {
            // Before a request starts this returns the address it would use; afterwards it returns
            // the issued request's address.
            if (www == null || string.IsNullOrEmpty(www.url))
                return CreateURL();

            return www.url;
        }
    }

    protected WWW www
    {
        get { return _www; }
        set
        {
            _www = value;

            // The timeout clock uses real time, so time scaling does not slow it.
            if (value != null)
                _beginTime = Time.realtimeSinceStartup;
        }
    }

    public bool IsDone
    {
        get
        {
            return (null != www) && www.isDone;
        }
    }

    public bool IsError
    {
        get
        {
            // No request yet counts as an error, so Result is null before CreateWWW runs.
            if (_www == null)
                return true;

            if (_www.error != null)
                return !string.IsNullOrEmpty(_www.error);

            return false;
        }
    }

    virtual protected float timeOutSecond
    {
        //전송시작후 15초 데이터 못받음 TimeOut
        get { return 15f; }
    }

    // 재시도 횟수
    virtual protected int retryCountMax
    {
        get
        {
            return 0;
        }
    }

    virtual public bool UseLoadingIndicator
    {
        get { return true; }
    }
    
    float _beginTime;

    public bool IsTimeOut
    {
        get
        {
            // Example: a start at 100 s with the 15 s default times out from 115 s unless done; a
            // finished request never times out.
            return !IsDone && Time.realtimeSinceStartup >= _beginTime + timeOutSecond;
        }
    }

    private int _retryCount;

    public bool canRetry
    {
        get { return _retryCount > 0; }
    }

    /// <summary>
    /// 통신 결과(객체화 시킨!)
    /// </summary>
    virtual public PelvedexServiceResult Result
    {
        get
        {
            if (www == null || IsError)
                return null;

            return ParseResult(www.text);
        }
    }

    public PelvedexServicePlatform()
    {
        // The counter starts at retryCountMax, 0 by default, so canRetry is false unless a
        // subclass raises it.
        _retryCount = retryCountMax;
    }

    /// <summary>
    /// pelvedex 서비스 url의 _fp에 들어갈 문자열을 생성
    /// </summary>
    string GetStringMD5Format()
    {
        // With no hash input, no "&pelvedex_fp=" part is added.
        if (MD5_Parameter == string.Empty)
            return string.Empty;

        StringBuilder sbMd5 = new StringBuilder();
        sbMd5.Append("&pelvedex_fp="); 
        sbMd5.Append(Singleton.Singleton<PelvedexRequestManager>.Instance.GetMD5HashString(MD5_Parameter));

        return sbMd5.ToString();
    }

    /// <summary>
    /// url생성
    /// </summary>
    public virtual string CreateURL()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(url);

        // The query string and the hash part are added only when parameter is non-empty, with the
        // hash part placed after the service parameters.
        if (!string.IsNullOrEmpty(parameter))
        {
            sb.Append('?');
            sb.Append(Singleton.Singleton<PelvedexRequestManager>.Instance.GetPelvedexServiceParam(parameter));

            sb.Append(GetStringMD5Format());
        }

        string fullUrl = sb.ToString();
        // Spaces are removed from the whole address, parameter values included: "a b" becomes
        // "ab".
        return fullUrl.Replace(" ", string.Empty);
    }

    public virtual IEnumerator CreateWWW()
    {
        if(UseLoadingIndicator)
            Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(true);
        
        _isConnectFail = false;

        string uri = CreateURL();
        www = new WWW(uri);
        // Yielding the WWW suspends until the download ends, so this must run as a coroutine.
        yield return www;

        if (!string.IsNullOrEmpty(www.error)) 
        {
            // The flag is reset at the start of every call, so it reflects only the latest
            // request.
            _isConnectFail = true;
        }
    }

	// json string result문자열을 객체화
	public virtual PelvedexServiceResult ParseResult(string json)
    {
		return LitJson.JsonMapper.ToObject(json, typeof(PelvedexServiceResult)) as PelvedexServiceResult;
    }
}
