/*
 * Box records for the shop. Each subclass constructor fixes BaseBoxType and fills the fields it
 * knows, leaving the rest at their defaults, and boxes compare equal by index and type alone.
 */
using System;

namespace DefsBox
{
	public class BaseBoxObject
	{
		public UInt32			ID;
		public UInt32			BoxIndex;
		public BoxType			BaseBoxType;
		public MasterData.MasterShop_Box 	ShopBox;

		/// <summary>
		/// ID, ShopBox and subclass fields are ignored, so two PvP boxes with the same index but
		/// different IDs are equal.
		/// </summary>
		public override bool Equals(object obj)
		{

			BaseBoxObject other = obj as BaseBoxObject;
			if(other == null)
			{
				return false;
			}

			return this.BoxIndex == other.BoxIndex && this.BaseBoxType == other.BaseBoxType;

		}

	}

	public class StoryBoxObject : BaseBoxObject
	{
		public StoryBoxObject(MasterData.MasterShop_Box shopbox, UInt32 id)
		{
			this.BaseBoxType 	= BoxType.StoryBox;
			this.ID 			= id;
			// Every story box has index 0, so any two story boxes compare equal.
			this.BoxIndex		= 0;
			this.ShopBox		= shopbox;
		}		
	}

	public class PvpBoxObject : BaseBoxObject
	{
		public UInt32 leagudID;

		public PvpBoxObject(UInt32 league, UInt32 pvpBoxIndex, MasterData.MasterShop_Box shopbox, UInt32 pvpBoxID = 0)
		{			
			this.BaseBoxType	= BoxType.PvpBox;
			this.ID				= pvpBoxID;
			this.BoxIndex		= pvpBoxIndex;			
			this.leagudID		= league;
			this.ShopBox		= shopbox;
		}		
	}

	public class SponsorBoxObject : BaseBoxObject
	{				
		public SponsorBoxType sponsorBoxType;
		public SponsorBoxObject(UInt32 sponsorBoxGrade, UInt32 sponsorBoxID = 0)
		{			
			this.BaseBoxType	= BoxType.SponsorBox;
			this.ID				= sponsorBoxID;
			// The grade is stored one lower: grade 1 gives index 0, and grade 0 wraps to
			// UInt32.MaxValue.
			this.BoxIndex		= --sponsorBoxGrade;
			this.ShopBox = null;
		}		
	}

	public class StarBoxObject : BaseBoxObject
	{
		public StarBoxObject()
		{
			this.BaseBoxType	= BoxType.StarBox;
			this.BoxIndex		= 0;
			this.ShopBox = null;
		}
	}

	public class GoldBoxObject : BaseBoxObject
	{
		public System.Action		updateCallback;
		public MasterData.WASObject_Gold_Box	goldBoxInfo;

		public GoldBoxObject(MasterData.WASObject_Gold_Box boxInfo, System.Action callback)
		{
			updateCallback		= callback;
			goldBoxInfo			= boxInfo;
			// A null boxInfo throws here; the index comes from its BoxID.
			this.BoxIndex		= boxInfo.BoxID;
			this.BaseBoxType	= BoxType.GoldBox;
			this.ShopBox = null;
		}

	}


}
