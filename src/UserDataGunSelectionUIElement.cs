/*
 * Shows the challenge gun pool with the equipped guns marked in their slots, or fills the three
 * slots from the pool when no selection exists yet, and sends that choice to the server on the
 * next step. Slot ids come from the challenge info or from the player's selected guns, not from
 * taps: SelectGun does nothing and _GetAvailableSlot offers no slot. OnEnter wires the
 * controller's next-step callbacks to _OnNextStep and _ShowDisableInfo and sets the status bar
 * from _CheckNextStep.
 */
using UnityEngine;
using System.Collections.Generic;
using MasterData;

public class UserDataGunSelectionUIElement : GunSelectionUIElement
{
    /// <summary>
    /// Set by the equip request's success reply. Once true, _OnNextStep advances the controller
    /// instead of sending again.
    /// </summary>
    bool _EquipComplete = false;

    public override void OnEnter()
    {
        PopupManager.UpdateData<MoneyBarPopup>( new MoneyBarPopupData( MoneyBarType.Back, null ) );

        UpdateUI();

        if (null != controller)
        {
            controller.SetNextStepCallback(new EventDelegate(_OnNextStep), new EventDelegate(_ShowDisableInfo));
            controller.UpdateStatusBar(_CheckNextStep() ? StatusBarType.Next : StatusBarType.NextDisable);
        }
    }

    /// <summary>
    /// Ignores gunID and copies the master id from the player's currently selected shooter or
    /// driver gun.
    /// </summary>
    protected override void _SelectGunSlot(GunSlot slot, uint gunID)
    {
        switch (slot)
        {
        case GunSlot.Slot1:
            _slot1SelectedGunID = LocalUserData.Instance.selectedShooterGun1.gun_master_id;
            break;
        case GunSlot.Slot2:
            _slot2SelectedGunID = LocalUserData.Instance.selectedShooterGun2.gun_master_id;
            break;
        case GunSlot.SlotDriver:
            _driverSelectedGunID = LocalUserData.Instance.selectedDriverGun.gun_master_id;
            break;
        }
    }

    public override void SelectGun(ChallengeGunPivot selected)
    {

    }

    public override void UpdateUI()
    {
        WASObject_ChellengeInfo info = CurrentInfo;
        if (info != null)
        {
            // Pool entries map to pivots by index, so pivots needs at least as many entries as
            // gun_pool_client. Each entry is matched against gun_id1, then gun_id2, then the
            // driver id; unmatched entries get the extra true argument and no slot.
            if (info.IsAlreadyGunSelection)
            {
                for (int i = 0, max = info.gun_pool_client.Length; i < max; ++i)
                {
                    if (info.gun_id1 == info.gun_pool_client[i].gun_id)
                    {
                        pivots[i].UpdateChallengeGun(info.challenge_idx, info.gun_pool_client[i].gun_id);
                        pivots[i].SetSlot(GunSlot.Slot1);
                        _slot1SelectedGunID = info.gun_id1;
                    }
                    else if (info.gun_id2 == info.gun_pool_client[i].gun_id)
                    {
                        pivots[i].UpdateChallengeGun(info.challenge_idx, info.gun_pool_client[i].gun_id);
                        pivots[i].SetSlot(GunSlot.Slot2);
                        _slot2SelectedGunID = info.gun_id2;
                    }
                    else if (info.driver_gun_id == info.gun_pool_client[i].gun_id)
                    {
                        pivots[i].UpdateChallengeGun(info.challenge_idx, info.gun_pool_client[i].gun_id);
                        pivots[i].SetSlot(GunSlot.SlotDriver);
                        _driverSelectedGunID = info.driver_gun_id;
                    }
                    else
                    {
                        pivots[i].UpdateChallengeGun(info.challenge_idx, info.gun_pool_client[i].gun_id, true);
                        pivots[i].SetSlot(GunSlot.NONE);
                    }
                }
            }
            else
            {
                // Without a saved selection, it takes the first three distinct ids. Each pick
                // removes every entry with that id, so duplicates cannot fill two slots. For
                // example, a pool of A, A, B, C gives Slot1 A, Slot2 B and driver C; fewer than
                // three distinct ids leave the list empty for a later pick.
                List<MasterData.WAS_ChallengeGunInfo> gunPool = new List<MasterData.WAS_ChallengeGunInfo>(info.gun_pool_client);
                pivots[0].UpdateChallengeGun(info.challenge_idx, gunPool[0].gun_id);
                pivots[0].SetSlot(GunSlot.Slot1);
                _slot1SelectedGunID = gunPool[0].gun_id;
                gunPool.RemoveAll(x => x.gun_id == _slot1SelectedGunID);

                pivots[1].UpdateChallengeGun(info.challenge_idx, gunPool[0].gun_id);
                pivots[1].SetSlot(GunSlot.Slot2);
                _slot2SelectedGunID = gunPool[0].gun_id;
                gunPool.RemoveAll(x => x.gun_id == _slot2SelectedGunID);

                pivots[2].UpdateChallengeGun(info.challenge_idx, gunPool[0].gun_id);
                pivots[2].SetSlot(GunSlot.SlotDriver);
                _driverSelectedGunID = gunPool[0].gun_id;
                gunPool.RemoveAll(x => x.gun_id == _driverSelectedGunID);
            }
        }

        // The dice refresh runs even when info is null.
        _UpdateDice(info);
    }

    protected override GunSlot _GetAvailableSlot()
    {
        return GunSlot.NONE;
    }

    protected override bool _CheckNextStep()
    {
        return base._CheckNextStep();
    }

    /// <summary>
    /// The first valid press sends the equip request and does not advance. After the success reply,
    /// the next press calls controller.OnNextStep. A press before the reply sends another request.
    /// </summary>
    protected override void _OnNextStep()
    {
        if (!_CheckNextStep())
        {
            return;
        }

        if (_CheckNextStep() && !_EquipComplete)
        {
            WAS_EQUIP_GUS p = new WAS_EQUIP_GUS();
            p.reqData.challenge_idx = _challengeIndex;
            p.reqData.gun_id1 = _slot1SelectedGunID;
            p.reqData.gun_id2 = _slot2SelectedGunID;
            p.reqData.driver_gun_id = _driverSelectedGunID;
            p.resWasDataSuccessFn += (WASPacketBase _packet) =>
            {
                _EquipComplete = true;
            };
            p.Send();
        }
        else if(null != controller)
        {
            controller.OnNextStep();
        }
    }
}
