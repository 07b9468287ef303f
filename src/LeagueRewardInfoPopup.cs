/*
 * Refreshes the season reward table when opening and repositions it after the open finishes,
 * skipping both steps when no table is assigned.
 */
using System;

public class LeagueRewardInfoPopup : PopupBase
{
    public LeagueSeasonRewardTableUI ui;

    public override void OnOpenEnter(object data, Action callback)
    {
        if (ui != null) {
            ui.RefreshUI();
        }

        base.OnOpenEnter(data, callback);
    }

    public override void OnOpenEnd()
    {
        base.OnOpenEnd();

        if (ui != null) {
            ui.Reposition();
        }
    }
}
