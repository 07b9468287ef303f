/*
 * Sets a league icon sprite and attaches one insignia instance under this object. The instance is
 * created from a prefab on first use, reused afterwards, centred on the icon, and then set up from
 * the insignia point.
 */
using UnityEngine;

public class LeagueInsigniaCreator : MonoBehaviour
{
	public LeagueInsignia InsigniaPrefab;

	public UISprite LeagueIcon;

	private LeagueInsignia _insigniaUI;

	public string TestSpriteName;

	public uint TestInsigniaPoint;

	public void Set(string leagueSpriteName, uint insigniaPoint, bool effect = false)
	{
		if (null == LeagueIcon)
		{
			return;
		}

		LeagueIcon.spriteName = leagueSpriteName;

		// Only one insignia is instantiated, and every later Set call reuses it.
		if (null == _insigniaUI)
		{
			_insigniaUI = PluginUtil.Instantiate<LeagueInsignia>(InsigniaPrefab, transform);
		}

		if (null != _insigniaUI)
		{
			_insigniaUI.transform.localPosition = LeagueIcon.localCenter;

			_insigniaUI.Set(LeagueIcon, insigniaPoint, effect);
		}
	}

	/// <summary>
	/// The Inspector context menu runs Set with the test fields and the effect turned on.
	/// </summary>
	[ContextMenu("Test")]
	private void Test()
	{
		Set(TestSpriteName, TestInsigniaPoint, true);
	}
	

}
