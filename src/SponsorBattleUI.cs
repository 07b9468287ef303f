/*
 * Shows the sponsor battle cell for the current sponsor, restoring that company's last played
 * challenge from saved data whenever the object is enabled. It starts the cell's roulette one
 * frame after PlayRoulette, unless the sponsor is in an all-gun day.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class SponsorLastPlayData
{
    public uint companyID;
    public uint challengeID;
}

public class SponsorBattleUI : MonoBehaviour
{
    public SponsorBattleCell sponsorBattle;

    int _CompareSponsor(MasterData.WASObject_SponsorInfo first, MasterData.WASObject_SponsorInfo second)
    {
        return first.unlock_user_level.CompareTo(second.unlock_user_level);
    }

    void OnEnable()
    {
        _InitSponsor();
    }

    void _InitSponsor()
    {
        SponsorLastPlayData[] lastData = GameDataManager.LoadGameData<SponsorLastPlayData[]>(MafiaGameDataType.SponsorLastPlay);

        if (lastData != null)
        {
            for (int i = 0; i < lastData.Length; ++i)
            {
                if (lastData[i].companyID == Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.gun_company_master_id)
                {
                    sponsorBattle.UpdateSponsorBattle(lastData[i].challengeID);
                    return;
                }
            }
        }

        // With no saved data, or no entry for the current company, challenge 1 is used.
        sponsorBattle.UpdateSponsorBattle(1);
    }

    public void PlayRoulette()
    {
        if (!Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.IsAllGunDay)
        {
            StartCoroutine(_ShowRoulette(0));
        }
    }

    IEnumerator _ShowRoulette(uint sponsorIdx)
    {
        // The roulette starts on the next frame, not inside the PlayRoulette call.
        yield return null;

        sponsorBattle.PlayRoulette();
    }

    
}
