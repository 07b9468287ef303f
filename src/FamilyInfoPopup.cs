/*
 * One form that either creates a family or edits an existing family's settings, chosen by whether
 * the open data carries family info. Creation starts from defaults: the region from the device
 * country code, mark 1, fame 0 and public join. It keeps confirm disabled until a name is entered.
 * Settings mode fills from the server object and hides the name input and region browsing. Fame
 * condition and join type are stepped by buttons whose enabled state follows the range ends, while
 * region and mark come back from child popups; SendConfirm sends the create or change request for
 * the current mode.
 */
using UnityEngine;
using System;
using System.Linq;
using MasterData;
using MafiaDebug;
using MAFIA;
using Family = MAFIA.Family;
using Singleton;

public class FamilyInfoPopupData
{
	/// <summary>
	/// Null selects create mode; otherwise this is the family being edited.
	/// </summary>
	public MasterData.WASObject_Family info;
	/// <summary>
	/// After a successful create, the chat guild is made and the popup closes only when this is
	/// set.
	/// </summary>
	public System.Action OpenChatTab;
}

public class FamilyInfoPopup : PopupBase
{
	public enum InfoType
	{
		None	= 0,
		Create,
		Setting,
	}

	public UILabel						title;
	public UILabel						familyName;

	public FamilyMark					familyMark;

	public GameObject					createName;
	public UIInput						familyNameField;
	public UIInput						descriptionField;

	public UILabel						familyRegion;
	public UIButton						regionBrowseButton;

	public UILabel						fameCondtion;
	public UIButton						increseFameConditionBtn;
	public UIButton						decreseFameConditionBtn;

	public UILabel						joinType;
	public UIButton						increseJoinTypeBtn;
	public UIButton						decreseJoinTypeBtn;

	public UILabel						buttonLabel;
	public UIButton						confirmButton;

	/// <summary>
	/// Set by the Init overloads and decides which request SendConfirm sends; None sends nothing.
	/// </summary>
	private InfoType					type;
	/// <summary>
	/// Minimum fame needed to join, stepped by fameConditionIncrement and held between 0 and
	/// maxFameCondition by the step methods.
	/// </summary>
	private int							_fameCondition;
	public int							fameConditionIncrement	= 200;
	public int							maxFameCondition		= 3000;
	private Family.FamilyJoinType		_joinType;

	/// <summary>
	/// Region code sent with the create request; set in create mode or by UpdateRegion.
	/// </summary>
	private string						_familyRegion			= string.Empty;
	private uint						_familyMarkID			= 1;

	private FamilyInfoPopupData		 _data;

	public override void OnOpenEnter( object data, System.Action callback )
	{
		// Open data must be a FamilyInfoPopupData, since the cast and the next line depend on it.
		_data = ( FamilyInfoPopupData )data;

		if( _data.info == null )
		{
			Init();
		}
		else
		{
			Init( _data.info );
		}
		
		base.OnOpenEnter( data, callback );
	}

	private void Init()
	{
		type					= InfoType.Create;
		title.text				= Localization.Get( "Label_CreateFam" );

		this.familyName.gameObject.SetActive( false );
		this.createName.SetActive( true );

		// Clears the current input selection before the fields are reset.
		UIInput.selection		= null;
		familyNameField.value	= string.Empty;
		familyNameField.defaultText	= Localization.Get( "Family_InputName" );

		descriptionField.value		= string.Empty;
		descriptionField.defaultText = Localization.Get( "Family_InputDesc" );

		// code 기반으로 이름 표시
		MasterData.MasterFamilyRegion myRegion = MasterTable.Instance.GetMasterFamilyRegion( Singleton<NativeManager>.Instance.nativeController.NativeLocale.CountryCode );
		// Falls back to the default region when the device's country has no entry.
		if( myRegion == null )
		{
			myRegion = MasterTable.Instance.GetDefaultMasterFamilyRegion();
		}
		familyRegion.text		= myRegion.Name;
		_familyRegion			= myRegion.Code2;

		regionBrowseButton.gameObject.SetActive( true );

		_fameCondition			= 0;

		_joinType				= Family.FamilyJoinType.Public;

		buttonLabel.text		= Localization.Get( "Family_Create" );

		UpdateFamilyMark( 1 );
		UpdateFameCondtion();

		UpdateJoinType();
		// Stays disabled until CheckFamilyName finds a non-empty name.
		confirmButton.isEnabled	= false;
	}

	private void Init( MasterData.WASObject_Family info )
	{
		type					= InfoType.Setting;
		title.text				= Localization.Get( "Family_Setting" );

		this.familyName.gameObject.SetActive( true );
		this.familyName.text	= info.family_name;
		this.createName.SetActive( false );

		descriptionField.savedAs = string.Empty;
		descriptionField.value	= info.family_desc;

		MasterData.MasterFamilyRegion region = MasterTable.Instance.GetMasterFamilyRegion( info.family_local );

		familyRegion.text		= region.Name;

		// The region cannot be changed in settings mode, and the change request carries no region.
		regionBrowseButton.gameObject.SetActive( false );

		_fameCondition			= ( int )info.family_join_fame;

		_joinType				= ( Family.FamilyJoinType )info.family_join_type;

		buttonLabel.text		= Localization.Get( "Family_SettingSave" );

		UpdateFamilyMark( info.family_mark_master_id );
		UpdateFameCondtion();

		UpdateJoinType();
		// Enabled at once, because the name is fixed in settings mode.
		confirmButton.isEnabled		= true;
	}

	public void UpdateFamilyMark( uint id )
	{
		_familyMarkID = id;
		familyMark.SetFamilyMark( _familyMarkID );
	}

	public void UpdateRegion( MasterData.MasterFamilyRegion selected )
	{
		familyRegion.text		= selected.Name;
		_familyRegion			= selected.Code2;
	}

	public void SendConfirm()
	{
		if( type == InfoType.Create )
		{
			_CreateFamily();
		}
		else if( type == InfoType.Setting )
		{
			_ChangeFamilySetting();
		}
	}

	// 가족이름을  입력했는지 판단하는 체크 함수
	public void CheckFamilyName()
	{
		// 가족에 이름이 없다면
		if( !string.IsNullOrEmpty( this.familyNameField.value ) )
		{
			this.confirmButton.isEnabled = true;
		}

		// 이름 입력을 안했을 경우....
		else
		{
			this.confirmButton.isEnabled = false;
		}
	}

	private void _CreateFamily()
	{
		if( string.IsNullOrEmpty( familyNameField.value ) == false )
		{
			// On create, an empty description is replaced by a localised default; a settings
			// change sends a single space instead.
			string desc = string.IsNullOrEmpty( descriptionField.value ) ? Localization.Get( "Label_family_basic_desc" ) : descriptionField.value;

			WAS_MAKE_FAMILY packet	= new WAS_MAKE_FAMILY();

			packet.reqData.family_name			= familyNameField.value;
			packet.reqData.family_desc			= desc;
			packet.reqData.family_mark_master_id	= _familyMarkID;
			packet.reqData.family_join_type		= ( uint )_joinType;
			packet.reqData.family_join_fame		= ( uint )_fameCondition;
			packet.reqData.family_local			= _familyRegion;

			packet.resWasDataSuccessFn	+=
			delegate( WASPacketBase _packet )
			{
				// The guild message, chat tab and close happen only when OpenChatTab is set and
				// the local family has been filled in; otherwise the popup stays open after
				// success.
				if( this._data.OpenChatTab != null )
				{
					if( Singleton< LocalUserData >.Instance.family != null )
					{
						Singleton<ChatServerClient >.Instance.SendMakeGuild( Singleton< LocalUserData >.Instance.family.family_idx, Singleton< LocalUserData >.Instance.family.family_name );
						this._data.OpenChatTab();

						this.Close();
					}
				}
			};

			packet.Send( true );
		}
	}

	private void _ChangeFamilySetting()
	{
		string desc			= string.IsNullOrEmpty( descriptionField.value ) ? " " : descriptionField.value;

		WAS_CHANGE_FAMILY_INFO packet	= new WAS_CHANGE_FAMILY_INFO();

		packet.reqData.family_desc			= desc;
		packet.reqData.family_mark_master_id	= _familyMarkID;
		packet.reqData.family_join_type		= ( uint )_joinType;
		packet.reqData.family_join_fame		= ( uint )_fameCondition;

		packet.resWasDataSuccessFn	+=
		delegate( WASPacketBase _packet )
		{
			Singleton<ChatServerClient>.Instance.SendGuildInfoUpdate();

			Close();
		};

		// The popup closes on failure as well as on success.
		packet.resWasDataErrorFn	+=
		delegate( WASObject_Error _packet )
		{
			Close();
		};

		packet.Send( true );
	}

	public void IncreseFameCondtion()
	{
		// Example with the defaults 200 and 3000: 2900 steps to 3100 and is capped at 3000, which
		// disables the increase button.
		_fameCondition += fameConditionIncrement;
		_fameCondition = Mathf.Min( _fameCondition, maxFameCondition );
		UpdateFameCondtion();
	}

	public void DecreseFameCondtion()
	{
		// Example: 100 steps to -100 and is floored at 0, which disables the decrease button.
		_fameCondition -= fameConditionIncrement;
		_fameCondition = Mathf.Max( _fameCondition, 0 );
		UpdateFameCondtion();
	}

	/// <summary>
	/// Both buttons are re-enabled first, then the one at a range end is disabled; a server value
	/// outside the range disables the matching button.
	/// </summary>
	private void UpdateFameCondtion()
	{
		decreseFameConditionBtn.isEnabled = true;
		increseFameConditionBtn.isEnabled = true;
		if( 0 >= _fameCondition )
		{
			decreseFameConditionBtn.isEnabled = false;
		}

		if( maxFameCondition <= _fameCondition )
		{
			increseFameConditionBtn.isEnabled = false;
		}

		fameCondtion.text = _fameCondition.ToString();
	}

	public void IncreseJoinType()
	{
		// Join type steps through Public, Limit_Local and Closed and stays at Closed; the decrease
		// method walks the same order back and stays at Public.
		switch( _joinType )
		{
			case Family.FamilyJoinType.Public:			_joinType = Family.FamilyJoinType.Limit_Local;	break;
			case Family.FamilyJoinType.Limit_Local:		_joinType = Family.FamilyJoinType.Closed;		break;
			case Family.FamilyJoinType.Closed:			_joinType = Family.FamilyJoinType.Closed;		break;
		}

		UpdateJoinType();
	}

	public void DecreseJoinType()
	{
		switch( _joinType )
		{
			case Family.FamilyJoinType.Closed:			_joinType = Family.FamilyJoinType.Limit_Local;	break;
			case Family.FamilyJoinType.Limit_Local:		_joinType = Family.FamilyJoinType.Public;		break;
			case Family.FamilyJoinType.Public:			_joinType = Family.FamilyJoinType.Public;		break;
		}

		UpdateJoinType();
	}

	/// <summary>
	/// Disables the step button at each end of that order and shows the localised name.
	/// </summary>
	private void UpdateJoinType()
	{
		increseJoinTypeBtn.isEnabled = true;
		decreseJoinTypeBtn.isEnabled = true;
		if( _joinType == Family.FamilyJoinType.Public )
		{
			decreseJoinTypeBtn.isEnabled = false;
		}

		if( _joinType == Family.FamilyJoinType.Closed )
		{
			increseJoinTypeBtn.isEnabled = false;
		}

		switch( _joinType )
		{
			case Family.FamilyJoinType.Public:			joinType.text = Localization.Get( "Label_Family_Public" );	break;
			case Family.FamilyJoinType.Closed:			joinType.text = Localization.Get( "Label_Family_Close" );	break;
			case Family.FamilyJoinType.Limit_Local:		joinType.text = Localization.Get( "Label_Family_Local" );	break;
		}
	}

	public void OpenFamilyMarkSelectorPopup()
	{
		// The mark selector receives this popup as its data, while the region selector receives
		// UpdateRegion as its callback.
		PopupManager.Open< FamilyMarkSelectorPopup >( this );
	}

	public void OpenRegionSelectionPopup()
	{
		PopupManager.Open< RegionSelectionPopup >( new RegionSelectionPopupData( UpdateRegion ) );
	}
}
