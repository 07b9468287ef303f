/*
 * Forwards robbery-mode battle events to an info panel (timer, mode, value) and a game panel (car
 * icons). Each call skips a panel that is not assigned. OnEnd_Battle only hides both panels.
 */
using System;
using UnityEngine;
using MAFIA;

public class BattleRobberyUIController : MonoBehaviour
{
	public RobberyInfoUI robberyInfoUI;

	public RobberyGameUI robberyGameUI;

    public void OnStart_Battle()
    {
        if (robberyInfoUI != null)
        {
            robberyInfoUI.StartTime();
        }
        if (robberyGameUI != null)
        {
            robberyGameUI.StartAll();
        }
    }

    public void OnEnd_Battle()
    {
        if (null!=robberyInfoUI)
        {
            robberyInfoUI.gameObject.SetActive(false);
        }

        if (null!=robberyGameUI)
        {
            robberyGameUI.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// leftSecond becomes the seconds field of a TimeSpan, e.g. 90 gives 00:01:30.
    /// </summary>
    public void InitData(int leftSecond, ROBBERY_REWARD_TYPE mode)
    {
        // The check is on robberyInfoUI, which receives the calls.
        if (robberyInfoUI != null)
        {
            robberyInfoUI.SetGameTime(new TimeSpan(0,0,leftSecond));
            robberyInfoUI.SetMode(mode);
        }
    }

    public void SetImportValue(float value)
    {
        if (robberyInfoUI != null)
        {
            robberyInfoUI.SetImportValue(value);
        }
    }

    public void AddCarIcon(int id, float time)
    {
        if (robberyGameUI != null)
        {
            robberyGameUI.AddIcon(id, time);
        }
    }

}
