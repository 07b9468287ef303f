/*
 * Holds the skill UI for battle: it remembers the selected shooter, asks the friend-skill button
 * about cooldown and shows the dual-attack panel for a driver-fire skill.
 */
using UnityEngine;

public class BattleSkillUIController : MonoBehaviour
{
    public FriendFireBtn friendSkillBtn;

    public GameObject dualAttackPanel;

    Shooter selectedShooter;
    
    public void OnStart_Battle()
    {
        
    }

    public void OnEnd_Battle()
    {
        
    }

    public void SetSkillActor(Shooter shooter)
    {
        selectedShooter = shooter;
    }

    public bool IsCoolTime()
    {
        return friendSkillBtn.IsCoolTime();
    }

    public void RunSkill(MAFIA.TEMP_SKILL_ID skillType)
    {
        // Only DRIVER_FIRE has a case; every other skill id is ignored.
        switch(skillType)
        {
            case MAFIA.TEMP_SKILL_ID.DRIVER_FIRE:
                dualAttackPanel.SetActive(true);
                break;
        }
    }

    public void ShowUI(bool show)
    {
        
    }
}
