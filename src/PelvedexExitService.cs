/*
 * Builds the request for ending-popup info and reads its reply. The endpoint depends on the build
 * type, the query template carries $SSN$ and $MARKET$ tokens, and the request waits at most 5
 * seconds with no retries. The JSON reply is mapped onto a result that holds image, page and link
 * URLs.
 */
using UnityEngine;
using Singleton;

public class PelvedexExitService : PelvedexServicePlatform
{
	protected override string     url
	{
		get
		{
			// Both QA build types return the same test host, and every other build type falls
			// through to the live host.
			if(Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.INTA_QA)
			{
				return "http://ts-endingpopup.game.example:10005/API/GetEndingInfo.aspx";
			}
			else if(Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.SERVER_QA)
			{
				return "http://ts-endingpopup.game.example:10005/API/GetEndingInfo.aspx";
			}
			
			return "http://endingpopup.game.example:10005/API/GetEndingInfo.aspx";
		}
	}
	
	public override string        parameter   { get { return "ssn=$SSN$&market=$MARKET$"; } }
	protected override float      timeOutSecond   { get { return 5.0f; } }
	protected override int        retryCountMax   { get { return 0; } }
	
	public override PelvedexServiceResult ParseResult(string json)
	{
		// The as cast yields null if the mapped object is not a PelvedexExitResult.
		PelvedexExitResult    result = LitJson.JsonMapper.ToObject(json, typeof(PelvedexExitResult)) as PelvedexExitResult;
		
		return result;
	}
}

public class PelvedexExitResult : PelvedexServiceResult
{
	public string ImageURL;
	public string PageURL;
	public string LinkURL;
}
