/*
 * Lets the player pick a gun for a challenge slot from the challenge's gun pool, leaving out guns
 * listed in removeGuns. The list is sorted by grade and can be flipped between ascending and
 * descending. Choosing a cell marks it as selected and unmarks all the others. Confirm passes the
 * chosen gun to the data's callback and closes the popup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MasterData;

public class ChallengeGunSelectPopup : PopupBase
{
    public GridBase gunGrid;
    public GunSlotIcon slotIcon;
    public UISprite raritySprite;

    private ChallengeGunGridCell _selectedCell;
    private ChallengeGunSelectPopupData _curData;
    /// <summary>
    /// When true, guns are sorted by ascending GunGrade, so grades 3, 1, 2 are listed as 1, 2, 3;
    /// when false the order is reversed.
    /// </summary>
    private bool _orderByRarity = true;

    #region Override
    public override void OnOpenEnter(object data, Action callback = null)
    {
        _curData = data as ChallengeGunSelectPopupData;
        _selectedCell = null;

        _UpdateGunList(_curData.challengeInfo.gun_pool_client, _curData.removeGuns);
        slotIcon.UpdateSlot(_curData.targetSlot);
       
        base.OnOpenEnter(data, callback);
    } // OnOpenEnter
    #endregion

    private void _UpdateGunList(MasterData.WAS_ChallengeGunInfo[] gunList, List<uint> remove)
    {
        WAS_ChallengeGunInfo[] temp = null;

        if (_orderByRarity)
        {
            temp = gunList.OrderBy(x => x.GunGrade).ToArray();
        }
        else
        {
            temp = gunList.OrderByDescending(x => x.GunGrade).ToArray();
        }

        // Excluded guns are filtered out after sorting, and each remaining gun is wrapped with the
        // challenge index for its cell.
        gunGrid.UpdateCells(temp.Where(x => !remove.Contains(x.gun_id)).Select(x => new ChallengeGunGridCellData(x, _curData.challengeInfo.challenge_idx)).ToArray());
    }

    public void ChangeOrder()
    {
        // Toggling flips the rarity sprite to show the direction and rebuilds the list, if data
        // has been opened.
        _orderByRarity = !_orderByRarity;

        if (_orderByRarity)
        {
            raritySprite.flip = UIBasicSprite.Flip.Nothing;
        }
        else
        {
            raritySprite.flip = UIBasicSprite.Flip.Vertically;
        }

        if (_curData != null)
        {
            _UpdateGunList(_curData.challengeInfo.gun_pool_client, _curData.removeGuns);
        }
    } // ChangeOrder

    public void SelectGun(ChallengeGunGridCell selectedCell)
    {
        _selectedCell = selectedCell;

        for (int i = 0; i < gunGrid.cellList.Count; ++i)
        {
            if (_selectedCell == gunGrid.cellList[i])
            {
                gunGrid.cellList[i].ProcessGridCellEvent(GridCellEvent.Select);
            }
            else
            {
                gunGrid.cellList[i].ProcessGridCellEvent(GridCellEvent.UnSelect);
            }
        }
    } // SelectGun

    public void Confirm()
    {
        // Without a selected cell, or without a callback, the popup still closes and nothing is
        // reported.
        if (_curData != null && _curData.selectGun != null)
        {
            if (null != _selectedCell)
            {
                _curData.selectGun(_selectedCell.ChallengeGunInfo);
            }
        }

        Close();
    } // Confirm
} // ChallengeGunSelectPopup
