// from udw.php

using UnityEngine;
using LitJson;
using Singleton;

public class PelvedexUDWService : PelvedexServicePlatform
{
	protected override string     url         
	{
		get
		{
			// A non-empty udwURL on BuildManager overrides the build-type choice. Otherwise both
			// QA types share the test host and any other type gets the live host.
			if( !string.IsNullOrEmpty(Singleton<BuildManager>.Instance.udwURL) )
			{
				return Singleton<BuildManager>.Instance.udwURL;
			}
			if( Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.INTA_QA )
			{
				return "https://udw.game.example/udw/udw.php";
			}
			else if( Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.SERVER_QA )
			{
				return "https://udw.game.example/udw/udw.php";
			}
			
			return "https://udw-live.game.example/udw/udw.php";
		}
	}
	
	public override string parameter         { get { return "ssn=$SSN$&market=$MARKET$&version=$VERSION$&bundleid=$BUNDLEID$"; } }
	
	public override PelvedexServiceResult ParseResult(string json)
	{
		// The result's constructor does the parsing itself, reading each top-level key one at a
		// time.
		return new PelvedexUDWResult(json);
	}

	public override bool UseLoadingIndicator  { get { return false; } }
}

public class PelvedexUDWResult : PelvedexServiceResult
{
	public string Code;
	public string Url;
	public string Msg;
	public JsonData data;
	public string ext;

	/// <summary>
	/// It is set only when the reply has a data object holding versionStatus, and otherwise stays
	/// null.
	/// </summary>
	public string versionStatus { get; private set; }

	public PelvedexUDWResult(string json)
	{
		// Every key is optional, so a missing key, or null or empty input, leaves the matching
		// field null.
		if(string.IsNullOrEmpty(json))
			return;

		JsonData jd = JsonMapper.ToObject(json);

		if( jd.ContainsKey("Code") )
			Code	= jd["Code"].ToString();

		if( jd.ContainsKey("Url") )
			Url		= jd["Url"].ToString();
		
		if( jd.ContainsKey("Msg") )
			Msg		= jd["Msg"].ToString();

		if( jd.ContainsKey("data") )
		{
			data		= jd["data"];
			ParseVersionStatusData();
		}
		
		if( jd.ContainsKey("ext") )
			ext		= jd["ext"].ToString();

		// globalMsg is handled last because ParseGlobalData reads Code, which is set above, and
		// may overwrite Msg.
		if(jd.ContainsKey("globalMsg"))
		{
			ParseGlobalData(jd["globalMsg"]);
		}
	}

	public void ParseVersionStatusData()
	{
		if(data == null)
			return;

		if(data["versionStatus"] != null)
		{
			versionStatus 	= data["versionStatus"].ToString();
		}
	}

	public void ParseGlobalData(JsonData _data)
	{
		//메세지가 없다면 파싱에 들어갈 필요가 없다.
		if(Code == "0")
			return;

		//utcStartTime	UTC 점검 시작 시간
		//utcEndTime	UTC 점검 종료 시간
		//utcEndTime		시간이 0일 경우 날짜만 전송
		//messages		다국어 데이터
		//형식 : yyyy-MM-dd hh:mm:ss

		string		gbsyKey		= string.Empty;
		string		utcStartTime= string.Empty;
		string		utcEndTime	= string.Empty;
		string		utcGlobalMessage	= string.Empty;

		
		// Code "1" selects the maintenance block and "2" the market-update block. Any other code
		// leaves Msg as the server sent it.
		if( Code == "1")
		{
			gbsyKey	= "maintenance";
		}
		else if(Code == "2")
		{
			gbsyKey	= "marketUpdate";
		}
		else
		{
			return;
		}

		if( _data.ContainsKey(gbsyKey) )
		{
			JsonData	maintData	= _data[gbsyKey];
			
			if(maintData.ContainsKey("utcStartTime"))
				utcStartTime	= maintData["utcStartTime"].ToString();

			if(maintData.ContainsKey("utcEndTime"))
				utcEndTime	= maintData["utcEndTime"].ToString();
			
			if(maintData.ContainsKey("messages"))
			{
				JsonData	messages = maintData["messages"];
				// Language 0 picks the ko text and any other value picks en. If the chosen
				// language is missing, the method returns and Msg keeps the server's value.
				if(Singleton<CEO>.Instance.language == 0)
				{
					if(!messages.ContainsKey("ko"))
						return;

					utcGlobalMessage	= messages["ko"].ToString();
				}
				else
				{
					if(!messages.ContainsKey("en"))
						return;

					utcGlobalMessage	= messages["en"].ToString();
				}
			}
			
			// With no start time, Msg becomes the localized text alone, which is empty if there
			// was no messages entry.
			if(string.IsNullOrEmpty(utcStartTime))
			{
				Msg	= utcGlobalMessage;
			}
			else
			{
				System.DateTime	mainDateStart	= new System.DateTime();
				if(!System.DateTime.TryParse(utcStartTime, out mainDateStart))
				{
					Msg	= utcGlobalMessage;
					return;
				}

				// TryParse gives an unspecified kind, so ToLocalTime treats the value as UTC and
				// shifts it to the device's zone.
				mainDateStart	= System.TimeZone.CurrentTimeZone.ToLocalTime(mainDateStart);

				System.DateTime	mainDateEnd		= System.DateTime.MinValue;

				// An end time that cannot be parsed, including an empty one when the key was
				// absent, falls back to the plain text.
				if(!System.DateTime.TryParse(utcEndTime, out mainDateEnd))
				{
					Msg	= utcGlobalMessage;
					return;
				}

				mainDateEnd	= System.TimeZone.CurrentTimeZone.ToLocalTime(mainDateEnd);

				// Only hour and minute are shown and the date is dropped. For example, text
				// "Check" with a start of 02:00 and an end of 04:00 UTC on a UTC+9 device gives
				// "Check(11:00~13:00)".
				Msg		= string.Format("{0}({1}~{2})", utcGlobalMessage, mainDateStart.ToString("HH:mm"), mainDateEnd.ToString("HH:mm"));
			}
		}


	}
}
