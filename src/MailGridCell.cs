/*
 * Fills one mailbox row from a WASObject_Mail: category icon, subject, comment, time left and an
 * optional reward card. The grid passes each mail through UpdateCellData, which also caches the
 * owning MailGrid. The receive button calls OnReceiveMail, which hands this cell back to that grid
 * to claim the mail.
 */
using UnityEngine;
using System;
using BeaconTool;

public class MailGridCell : GridCellBase
{
    public UISprite spriteCatrgoryIcon;
    public UILabel labelSubject;
    public UILabel labelComment;
    public UILabel labelEndTime;
    public PrefabRewardCard prefabRewardCard;

    [HideInInspector]
    public MasterData.WASObject_Mail CurrentMail;
    private MailGrid _mailGrid;

    protected override void UpdateCellData( object data )
    {
        // Cached on first fill. OnReceiveMail needs it, so the button must not fire before the
        // first UpdateCellData.
        if ( _mailGrid == null ) _mailGrid = grid as MailGrid;

        // A data object of another type becomes null here, and the next line then throws.
        CurrentMail = data as MasterData.WASObject_Mail;

        MasterData.MasterMailCategory inMasterMailCategory = MasterTable.Instance.GetMasterMailCategory( CurrentMail.sender_idx );

        // An unknown sender_idx clears the icon and logs the id instead of stopping.
        if ( inMasterMailCategory == null )
        {
            spriteCatrgoryIcon.spriteName = string.Empty;
            MafiaDebug.Debug.LogError( string.Format( "MailCategory Invalid ID : {0}", CurrentMail.sender_idx ) );
        }
        else
        {
            spriteCatrgoryIcon.spriteName = MasterTable.Instance.GetMasterMailCategory( CurrentMail.sender_idx ).Icon_Rsprite;
        }

        labelSubject.text = CurrentMail.mailbox_subject;
        labelComment.text = CurrentMail.mailbox_comment;

        // Time left is the receive limit minus server time. A mail past its limit gives a negative
        // span.
        TimeSpan remainTimeSpan = CurrentMail.mailbox_receive_limit_datetime - Util.GetServerTime();
        labelEndTime.text = DurationIndicator.SecondsToString( remainTimeSpan, DurationIndicator.TimeType.Short_Color );

        // The card shows only for a known reward type pair with a nonzero amount. For example, an
        // amount of 0 hides it even for a valid type.
        if ( MasterTable.Instance.GetMasterRewardInfo( CurrentMail.mailbox_type1, CurrentMail.mailbox_type2 ) == null || CurrentMail.mailbox_amount == 0 )
        {
            prefabRewardCard.gameObject.SetActive( false );
        }
        else
        {
            prefabRewardCard.gameObject.SetActive( true );
            prefabRewardCard.Instance.SetReward( CurrentMail.mailbox_type1, CurrentMail.mailbox_type2, CurrentMail.mailbox_amount );
        }
    }

    public void OnReceiveMail()
    {
        _mailGrid.OnReceiveMail( this );
    }
}
