/*
 * Rebuilds the PvP box slot grid on enable and whenever RadioStation reports a box or
 * advertisement change. It then turns the cells on or off to match the current battle mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PvPBoxSlot : GridBase
{
    public float modeChangeDelay;

    private BattleModeSwitcher.BattleModeState _currentState;

    protected override void OnEnable()
    {
        InitSlot();
        RadioStation.OnPvPBoxUpdate += InitSlot;
        RadioStation.OnAdvertisementUpdated += InitSlot;
    }
    private void OnDisable()
    {
        RadioStation.OnPvPBoxUpdate -= InitSlot;
        RadioStation.OnAdvertisementUpdated -= InitSlot;
    }

    private void InitSlot()
    {
        ClearChilds();

        // Cell ids start at 1, free slots first and then paid ones: with 3 free and 2 paid slots,
        // the ids are 1 to 5.
        List<uint> cells = new List<uint>();
        for (int i = 0; i < GlobalValue.Instance.league_pvp_box_count; i++)
        {
            cells.Add((uint)(i + 1));
        }
        for (int i = 0; i < GlobalValue.Instance.league_pvp_pay_box_slot_count; i++)
        {
            cells.Add((uint)(i + 1) + GlobalValue.Instance.league_pvp_box_count);
        }
        AddCells(cells);

        var box = LocalUserData.Instance.GetOpeningPvPBox();
        for(int loop = 0; loop < cellList.Count; ++loop)
        {
            // Sends OffAndOn when a box is opening and Off otherwise; _UpdateBattleMode then sends
            // each cell another event.
            cellList[loop].ProcessGridCellEvent(box == null ? GridCellEvent.Off : GridCellEvent.OffAndOn);
        }

        _UpdateBattleMode();
    }

    public void UpdateBattleMode(BattleModeSwitcher.BattleModeState state)
    {
        _currentState = state;
        _UpdateBattleMode();
    }

    void _UpdateBattleMode()
    {
        // Stopping first prevents an earlier pass from sending events against the new state.
        StopAllCoroutines();
        StartCoroutine(_PlayBattleMode());
    }

    IEnumerator _PlayBattleMode()
    {
        for (int i = 0; i < cellList.Count; i++)
        {
            // PvP mode turns every cell on in the same frame; any other mode turns cells off one
            // at a time, modeChangeDelay seconds apart.
            if(_currentState == BattleModeSwitcher.BattleModeState.PvpMode)
            {
                cellList[i].ProcessGridCellEvent(GridCellEvent.On);
            }
            else
            {
                cellList[i].ProcessGridCellEvent(GridCellEvent.Off);

                yield return new WaitForSeconds(modeChangeDelay);
            }
        }
    }
}
