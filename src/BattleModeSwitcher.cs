/*
 * Holds the choice between PvP and normal battle mode, highlights the matching switch element,
 * passes the mode to the PvP box slot, and saves it under "LastPlayMode". Init should run before
 * Switch, so the saved mode is loaded once and both elements get their scale settings.
 */
using UnityEngine;

public class BattleModeSwitcher : MonoBehaviour
{
	public enum BattleModeState
	{
		PvpMode = 0,
		NormalMode,
	}

	public PvPBoxSlot pvpBoxSlot;

	public BattleModeSwitcherElement pvp;
	public BattleModeSwitcherElement normal;

	public Vector2 scaleSelected;
	public Vector2 scaleUnselect;
	public float scaleDuration;

	private BattleModeState _currentState;
	private bool _lastDataLoaded = false;

	public bool IsPvpMode
	{
		get
		{
			return _currentState == BattleModeState.PvpMode;
		}
	}

	public void Init()
	{
		if (_lastDataLoaded == false)
		{
			_LoadLastData();
		}

		pvp.Init(scaleSelected, scaleUnselect, scaleDuration);
		normal.Init(scaleSelected, scaleUnselect, scaleDuration);
		_UpdateCurrentSwitch();
	}

	void _LoadLastData()
	{
		// With no saved value the mode defaults to PvP; a saved value is cast straight to the
		// enum.
		object savedData = GameDataManager.LoadGameData("LastPlayMode", false, null);
		if (savedData == null)
		{
			_currentState = BattleModeState.PvpMode;
		}
		else
		{
			_currentState = (BattleModeState)savedData;
		}

		_lastDataLoaded = true;
	}

	void _UpdateCurrentSwitch()
	{
		if (_currentState == BattleModeState.PvpMode)
		{
			pvp.SetSelect(true);
			normal.SetSelect(false);
		}
		else
		{
			pvp.SetSelect(false);
			normal.SetSelect(true);
		}

		pvpBoxSlot.UpdateBattleMode(_currentState);
	}

	public void Switch(BattleModeState state)
	{
		// Choosing the current mode returns early, so no scale animation restarts and nothing is
		// saved.
		if (_currentState == state)
		{
			return;
		}

		_currentState = state;

		_UpdateCurrentSwitch();
		GameDataManager.SaveGameData("LastPlayMode", _currentState, false);
	}
}
