/*
 * Shows the local user's league fame and insignia. It refreshes on enable and on every
 * RadioStation user data update while enabled.
 */
using UnityEngine;
using LitJson;
using Singleton;
using MafiaDebug;
using BeaconTool;

public class MoneyBarLeagueMark : MonoBehaviour
{
    public UILabel labelFame;

    public LeagueInsigniaCreator spriteLeagueMark;

    private void OnEnable()
    {
        RadioStation.OnUserDataUpdated += UpdateInfo;

        UpdateInfo();
    }

    private void OnDisable()
    {
        RadioStation.OnUserDataUpdated -= UpdateInfo;
    }

    private void UpdateInfo()
    {
        // "N0" adds group separators and no decimals; for example, 12345 shows as 12,345 in an
        // en-US culture.
        labelFame.text = Singleton.Singleton<LocalUserData>.Instance.league.user_fame.ToString( "N0" );

        spriteLeagueMark.Set( Singleton.Singleton<LocalUserData>.Instance.league.MasterLeague.Icon, Singleton.Singleton<LocalUserData>.Instance.league.godfather_win_count, true );
    }
}
