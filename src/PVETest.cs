/*
 * Deactivates its GameObject on wake; StartAITestPlay sends a bot-info request and returns true
 * only when a match is set and Left Control is held.
 */
using UnityEngine;

public class PVETest : MonoBehaviour 
{
	bool enableTest;
	public int matchID;
	public MatchTestData localMatchData;

	void Awake()
	{
		this.gameObject.SetActive(false);
	}

	public bool StartAITestPlay()
	{
		// Either a nonzero matchID or an assigned localMatchData counts as a set match.
		if( matchID != 0 || localMatchData)
		{
			enableTest = false;
			if(Input.GetKey(KeyCode.LeftControl))
			{
				enableTest = true;
				WAS_GET_AI_BOT_INFO ai_info = new WAS_GET_AI_BOT_INFO();
				ai_info.Send(true);
				return true;
			}
		}
		return false;
	}

	void Update()
	{

	}

	public bool GetEnableTest()
	{
		return enableTest;
	}
}
