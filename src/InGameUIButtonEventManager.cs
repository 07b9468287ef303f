/*
 * Forwards in-game button presses to the GameManager's shooter controller. Each action is skipped
 * when no controller exists. The option and quit buttons end the battle through GameManager.
 */
using UnityEngine;
using MAFIA;

public class InGameUIButtonEventManager : MonoBehaviour 
{
    public void Reload()
    {
        if (Singleton<GameManager>.Instance.battleShooterContoller != null)
        {
            Singleton<GameManager>.Instance.battleShooterContoller.ReloadStart();
        }
    }

    public void FireTrigger()
    {
        if (Singleton<GameManager>.Instance.battleShooterContoller != null)
        {
            Singleton<GameManager>.Instance.battleShooterContoller.FireTrigger();
        }
    }

    public void FireDetrigger()
    {
        if (Singleton<GameManager>.Instance.battleShooterContoller!= null)
        {
            Singleton<GameManager>.Instance.battleShooterContoller.FireDetrigger();
        }
    }

    public void ChangeGunTrigger()
    {
        if (Singleton<GameManager>.Instance.battleShooterContoller != null)
        {
            Singleton<GameManager>.Instance.battleShooterContoller.ChangeGunStart();
        }
        // The tutorial is notified of the swap press even when no shooter controller exists.
        if (Singleton<TutorialManager>.Instance.isPlaying)
            Singleton<TutorialManager>.Instance.SendEvent("ClickSwapBtn");
    }

    public void CrouchPressed()
    {
        if (Singleton<GameManager>.Instance.battleShooterContoller != null)
        {
            Singleton<GameManager>.Instance.battleShooterContoller.CrouchPressed();
        }
    }

    public void UncrouchPressed()
    {
        if (Singleton<GameManager>.Instance.battleShooterContoller != null)
        {
            Singleton<GameManager>.Instance.battleShooterContoller.UncrouchPressed();
        }
    }

    public void OptionMenu()
    {
        // During a tutorial the option button does nothing; Quit below has no such check.
        if (Singleton<TutorialManager>.Instance.isPlaying)
            return;
        
        Singleton<GameManager>.Instance.EndBattle();
    }

    public void Quit()
    {
        Singleton<GameManager>.Instance.EndBattle();
    }
}
