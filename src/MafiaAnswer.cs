/// <summary>
/// The game's analytics events. Analytics send nothing here; each event is written to the debug
/// log under the "[Answer]" tag.
/// </summary>
public static class MafiaAnswer
{
	const string tag = "[Answer]";

	public static void Log(string eventName, string step)
	{
		MafiaDebug.Debug.Log(tag, string.Format("{0} : {1}", eventName, step));
	}

	public static void LogBattleFlow(string step)
	{
		Log("Battle Flow", step);
	}

	public static void LogStory(string step)
	{
		Log("Story Flow", step);
	}

	public static void LogFirstStart(string step)
	{
		Log("First Start", step);
	}

	public static void LogLogined()
	{
		MafiaDebug.Debug.Log(tag, "Login");
	}

	public static void LogCreateNickName()
	{
		MafiaDebug.Debug.Log(tag, "Create NickName");
	}

	public static void LogStartTutorial()
	{
		MafiaDebug.Debug.Log(tag, "Tutorial Start");
	}

	public static void LogEndTutorial()
	{
		MafiaDebug.Debug.Log(tag, "Tutorial Complete");
	}

	public static void LogPurchase(float price, string currency, string itemName)
	{
		MafiaDebug.Debug.Log(tag, string.Format("Purchase : {0} {1} {2}", itemName, price, currency));
	}
}
