/*
 * Tooltip that lists, for three league IDs set on the component, each league's name and its fame
 * win bonus from the master tables.
 */
using System;
using MafiaDebug;
using MasterData;

public class FamilyFameTooltipPopup : PopupBase
{
	public UnityEngine.Transform uiRoot;

	public uint leagueIDWin1;
	public UILabel labelWinLeague1;

	public uint leagueIDWin2;
	public UILabel labelWinLeague2;

	public uint leagueIDWin3;
	public UILabel labelWinLeague3;

	public override void OnOpenEnter( object data, Action callback )
	{
		base.OnOpenEnter( data, callback );

		SetFamilyFameLabel( this.labelWinLeague1, this.leagueIDWin1, true  );
		SetFamilyFameLabel( this.labelWinLeague2, this.leagueIDWin2, true  );
		SetFamilyFameLabel( this.labelWinLeague3, this.leagueIDWin3, true  );
	}

	/// <summary>
	/// Needs both the fame row and the league row for the ID; if either is missing, it logs an
	/// error and leaves the label unchanged. The text reads "name:bonus". A false isWin would show
	/// the lose bonus, but every call here passes true.
	/// </summary>
	private void SetFamilyFameLabel( UILabel targetLabel, uint leagueID, bool isWin )
	{
		MasterFamilyFame familyFameInfo = MasterTable.Instance.GetMasterFamilyFame( leagueID );

		if( familyFameInfo == null )
		{
			Debug.LogErrorFormat( "Error - SetFamilyFameLabel MasterFamilyFame League ID : {0}", leagueID );
			return;
		}

		MasterLeagueInfo leagueInfo = MasterTable.Instance.GetMasterLeagueInfo( leagueID );

		if( leagueInfo == null )
		{
			Debug.LogErrorFormat( "Error - SetFamilyFameLabel MasterLeagueInfo ID : {0}", leagueID );
			return;
		}
		
		if( isWin == true )
		{		
			targetLabel.text = string.Format( "{0}:{1}", leagueInfo.LocalLeagueNameNoColor, familyFameInfo.WinBonus );
		}
		else
		{
			targetLabel.text = string.Format( "{0}:{1}", leagueInfo.LocalLeagueNameNoColor, familyFameInfo.LoseBonus );
		}
	}
}
