/*
 * Shows the mailbox as a grid and handles claiming a mail. Enabling the grid sends
 * WAS_GET_MAILBOX, and on success cells are rebuilt from the MailBox singleton; disabling clears
 * them. A cell's receive button calls OnReceiveMail, which stores the cell in _receiveCell. It
 * then either reports expiry and reloads, or sends WAS_RECEIVE_MAIL for that mail's index. While
 * the receive response is read, a mailbox_rewards field is parsed, saved and shown. On success the
 * grid is rebuilt, which clears _receiveCell.
 */
using UnityEngine;
using BeaconTool;
using System.Collections.Generic;
using MafiaDebug;
using System.Linq;

/// <summary>
/// Pairs a count limit with a rarity value.
/// </summary>
public class MailWildCardData
{
    public uint limitCount;
    public uint rarity;

    public MailWildCardData( uint _count, uint _rarity )
    {
        limitCount = _count;
        rarity = _rarity;
    }
}

public class MailGrid : GridBase
{
    public GameObject objectEmpty;

    /// <summary>
    /// The cell whose mail is being claimed. The packet handlers read it, so it stays set until
    /// _UpdateMail nulls it.
    /// </summary>
    private MailGridCell _receiveCell;

    protected override void OnEnable()
    {
        UpdateMailBox();
    }

    private void UpdateMailBox()
    {
        WAS_GET_MAILBOX _packet_GetMailBox = new WAS_GET_MAILBOX();

        _packet_GetMailBox.resWasDataSuccessFn += delegate( WASPacketBase _packet )
        {
            // On success: rebuild the cells, notify listeners through RadioStation, then hide the
            // loading indicator.
            _UpdateMail();

            RadioStation.MailUpdate();

            Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator( false );
        };

        _packet_GetMailBox.Send();
    }

    public void OnDisable()
    {
        ClearChilds();
    }

    public void OnReceiveMail( MailGridCell cell )
    {
        _receiveCell = cell;

        // A mail whose receive limit is earlier than server time is not sent. The popup's callback
        // reloads the mailbox.
        if ( _receiveCell.CurrentMail.mailbox_receive_limit_datetime < Util.GetServerTime() )
        {
            PopupManager.Open<InfoPopup>( new InfoPopupData( DefsEnum.InfoPopupType.OK, Localization.Get( "Label_Mail_Expire" ), UpdateMailBox ) );
        }
        else
        {
            // Currency updates are paused while the claim is in progress.
            RadioStation.SetStopCurrencyUpdate( true );
            _SendReceiveMail( new WAS_RECEIVE_MAIL() );
        }
    }

    private void _OnWildCardReceive( List<GunSelectInfo> guns )
    {
        uint gunSelectedAmount = ( uint )guns.Sum( x => x.count );

        WAS_RECEIVE_MAIL wasRECEIVE_MAIL = new WAS_RECEIVE_MAIL();
        // The chosen guns go in feed_gun. The mail index is filled in by _SendReceiveMail, which
        // needs _receiveCell to still be set.
        wasRECEIVE_MAIL.reqData.feed_gun = guns.ToArray();

        _SendReceiveMail( wasRECEIVE_MAIL );
    }

    private void _SendReceiveMail( WAS_RECEIVE_MAIL wasRECEIVE_MAIL )
    {
        // Every receive request is keyed by the stored cell's mail index.
        wasRECEIVE_MAIL.reqData.mailbox_idx = _receiveCell.CurrentMail.mailbox_idx;

        wasRECEIVE_MAIL.resReadWasCustomDataFn += delegate( LitJson.JsonReader _reader, string _str )
        {
            // Only the mailbox_rewards field is handled here. Any other field name returns Success
            // without being read.
            if ( _str == "mailbox_rewards" )
            {
                // Rewards are parsed only if the mail's type pair maps to a reward entry and the
                // amount is positive. This is the same condition under which MailGridCell shows a
                // reward card.
                if ( _receiveCell != null && MasterTable.Instance.GetMasterRewardInfo( _receiveCell.CurrentMail.mailbox_type1, _receiveCell.CurrentMail.mailbox_type2 ) != null
                    && 0 < _receiveCell.CurrentMail.mailbox_amount )
                {
                    MasterData.BaseReward[] rewardData = LitJson.JsonMapper.ToObject<MasterData.BaseReward[]>( _reader );

                    // The rewards are saved before the reward UI is shown.
                    SLUD.SaveNewRewardData( rewardData );

                    RewardUIManager.ShowRewardUI( _receiveCell.CurrentMail.mailbox_type1, _receiveCell.CurrentMail.mailbox_type2, rewardData );
                }
            }

            return WasDataResult.Success;
        };

        wasRECEIVE_MAIL.resWasDataSuccessFn += delegate( WASPacketBase _packet )
        {
            _UpdateMail();

            RadioStation.MailUpdate();

            Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator( false );
        };

        wasRECEIVE_MAIL.Send();
    }

    public void _UpdateMail()
    {
        _receiveCell = null;

        // Taken before clearing, so it holds the number of cells shown until now.
        int beforeCellCount = cellList.Count;

        ClearChilds();

        AddCells( Singleton.SingletonWithoutMono<MailBox>.Instance.Mails );

        // 개수가 0 인 상태에서 갱신되었을 경우 Position 리셋.
        if ( beforeCellCount == 0 )
            ResetPosition();

        // The empty-state object shows only when no cell was added, for example with zero mails.
        objectEmpty.SetActive( cellList.Count == 0 );
    }
}
