/*
 * Sorts gun cells and hands them to the GridBase cell refresh. UpdateList copies the data and
 * rebuilds the category order used by the Kinds sort, starting from the local user's first and
 * second gun categories. UpdateCell sorts by sortType, sends the sort name to the optional
 * PlayMaker FSM, then redraws and resets the scroll position. The OnSortType handlers change
 * sortType and re-sort the stored list.
 */
using System.Collections.Generic;
using DefsInterface;
using UnityEngine;
using System.Linq;

public class GunListGrid : GridBase
{
	List<GunListGridCellData> listGun;
	public GunListSort sortType = GunListSort.Rarity;
	public PlayMakerFSM sortFSM;
	/// <summary>
	/// Category priority for Kinds sorting, rebuilt on each UpdateList call.
	/// </summary>
	private List<GunCategory> Order = new List<GunCategory>();

	public void UpdateList( GunListGridCellData[] gunList )
	{
		// Copied into a list so sorting does not reorder the caller's array.
		listGun = new List<GunListGridCellData>( gunList );
		var primary = MasterTable.Instance.GetMasterGunInfo( LocalUserData.Instance.gun_master_id1 ).GunCategory;
		var secondary = MasterTable.Instance.GetMasterGunInfo( LocalUserData.Instance.gun_master_id2 ).GunCategory;


		Order.Clear();
		Order.Add( primary );
		Order.Add( secondary );
		Order.Add( GunCategory.Pistol );
		Order.Add( GunCategory.Shotgun );
		Order.Add( GunCategory.Machine );
		Order.Add( GunCategory.Rifle );
		// Distinct keeps the first occurrence, so the user's categories stay at the front; e.g.
		// primary Rifle and secondary Pistol give Rifle, Pistol, Shotgun, Machine.
		Order = Order.Distinct().ToList();
		
		UpdateCell();
	}


	void UpdateCell()
	{
		if ( listGun == null )
			return;

		// List.Sort puts lower comparer results first; the comparers flip direction by swapping
		// their arguments.
		if ( sortType == GunListSort.Rarity )
		{
			listGun.Sort( ComparitonRarity );
		}
		else if ( sortType == GunListSort.RarityInverse )
		{
			listGun.Sort( ComparitonRarityInverse );
		}
		else if ( sortType == GunListSort.Level )
		{
			listGun.Sort( ComparitonLevel );
		}
		else if ( sortType == GunListSort.LevelInverse )
		{
			listGun.Sort( ComparitonLevelInverse );
		}
		else
		{
			listGun.Sort( ComparitonKinds );
		}

		if ( sortFSM != null )
			sortFSM.SendEvent( sortType.ToString() );

		UpdateCells<GunListGridCellData>( listGun );
		ResetPosition();
	}

	/// <summary>
	/// Needs masterGunInfo on both cells; unlike the other comparers it does not handle null.
	/// </summary>
	private int CompRarity( GunListGridCellData first, GunListGridCellData second )
	{
		return  first.masterGunInfo.Rarity_TGunRarity_ID.CompareTo( second.masterGunInfo.Rarity_TGunRarity_ID );
	}

	/// <summary>
	/// Cells without an owned record rank below owned ones, so an ascending level sort puts unowned
	/// guns first.
	/// </summary>
	private int CompLevel( GunListGridCellData first, GunListGridCellData second )
	{
		if ( first.gunInfo == null )
		{
			if ( second.gunInfo != null )
				return -1;
			else
				return 0;
		}

		if ( second.gunInfo == null )
		{
			if ( first.gunInfo != null )
				return 1;
			else
				return -1;
		}
		
		return first.gunInfo.gun_level.CompareTo( second.gunInfo.gun_level );
	}

	private int CompKinds( GunListGridCellData first, GunListGridCellData second )
	{
		if ( first.masterGunInfo == null )
		{
			if ( second.masterGunInfo != null )
				return -1;
			else
				return 0;
		}

		if ( second.masterGunInfo == null )
		{
			if ( first.masterGunInfo != null )
				return 1;
			else
				return -1;
		}
		
		return GetKindSortOrder( first.masterGunInfo.GunCategory ).CompareTo( GetKindSortOrder( second.masterGunInfo.GunCategory ) );
	}

	private int GetKindSortOrder(GunCategory category)
	{
		if ( Order.Contains( category ) == true )
		{
			// Earlier entries get higher values: with the order Rifle, Pistol, Shotgun, Machine
			// they get 4, 3, 2, 1, and categories not in the list get 0.
			return 4 - Order.FindIndex( o => o == category );
		}
		else
			return 0;
	}

	/// <summary>
	/// Rarity ascending; ties put the higher level first because CompLevel is called with swapped
	/// arguments.
	/// </summary>
	private int ComparitonRarity( GunListGridCellData first, GunListGridCellData second )
	{
		int rarityResult = CompRarity( first, second );
		if ( rarityResult == 0 )
		{
			return CompLevel( second, first );
		}
		return rarityResult;
	}

	/// <summary>
	/// Rarity descending, with ties again broken by putting the higher level first.
	/// </summary>
	private int ComparitonRarityInverse( GunListGridCellData first, GunListGridCellData second )
	{
		int rarityResult = CompRarity( second, first );
		if ( rarityResult == 0 )
		{
			return CompLevel( second, first );
		}
		return rarityResult;
	}

	/// <summary>
	/// Level ascending with unowned guns first; ties are broken by ascending rarity.
	/// </summary>
	private int ComparitonLevel( GunListGridCellData first, GunListGridCellData second )
	{
		int levelResult = CompLevel( first, second );
		if ( levelResult == 0 )
		{			
			return CompRarity( first, second );
		}
		return levelResult;
	}

	/// <summary>
	/// The full reverse of ComparitonLevel: highest level first, unowned guns last, and ties broken
	/// by higher rarity.
	/// </summary>
	private int ComparitonLevelInverse( GunListGridCellData first, GunListGridCellData second )
	{
		int levelResult = CompLevel( second, first );
		if ( levelResult == 0 )
		{			
			return CompRarity( second, first );
		}
		return levelResult;
	}

	/// <summary>
	/// Higher kind value first, so the user's primary category leads; ties go to higher rarity,
	/// then to higher level.
	/// </summary>
	private int ComparitonKinds( GunListGridCellData first, GunListGridCellData second )
	{
		int rarityResult = CompKinds( second, first );

		if ( rarityResult == 0 )
		{
			rarityResult = CompRarity( second, first );
			if ( rarityResult == 0 )
			{
				return CompLevel( second, first );
			}
		}

		return rarityResult;
	}

	/// <summary>
	/// Toggles between ascending and descending rarity; coming from any other sort starts at
	/// ascending.
	/// </summary>
	public void OnSortTypeRarity()
	{
		if ( sortType == GunListSort.Rarity )
		{
			sortType = GunListSort.RarityInverse;
		}
		else
		{
			sortType = GunListSort.Rarity;
		}

		UpdateCell();
	}

	public void OnSortTypeLevel()
	{
		if ( sortType == GunListSort.Level )
		{
			sortType = GunListSort.LevelInverse;
		}
		else
		{
			sortType = GunListSort.Level;
		}

		UpdateCell();
	}

	/// <summary>
	/// Kinds has no inverse, so repeated presses only re-sort.
	/// </summary>
	public void OnSortTypeKinds()
	{
		sortType = GunListSort.Kinds;
		UpdateCell();
	}
}
