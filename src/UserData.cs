/*
 * Full user profile on top of UserInfo, adding account, costume, car skin, family and league data.
 * ParseJson matches each JSON property name to a public field or property by reflection and lets
 * LitJson deserialize the value into that member's type. Clone builds a new component on a new
 * GameObject that carries the copied stats and loadout. GetPrepareList turns the selected car,
 * guns, shooter and driver into asset keys to prepare.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using MAFIA;
using MasterData;

public class UserData : UserInfo, System.ICloneable
{
    public MasterData.WasObject_Account           account;
    public MasterData.CostumeInfo[]               costume;
    public MasterData.WASObject_CarSkin[]         car_skin;
    public MasterData.WASObject_Family            family;
    public MasterData.WASObjectLeague             league;
    public bool                                   Loaded;

    /// <summary>
    /// Returns an empty string rather than null while account is unset; SetUserNickname does
    /// nothing in that case.
    /// </summary>
    public string user_nickname
    {
        get
        {
            if (account != null)
            {
                return account.user_nickname;    
            }
            
            return string.Empty;
        }
    }

    public void SetUserNickname(string nickname)
    {
        if (account != null)
        {
            account.user_nickname = nickname;
        }
    }

    public void ParseJson(JsonReader reader)
    {
		// Loaded is set before any token is read, so it is true even if the reader yields nothing.
		Loaded = true;

        string _name = string.Empty;
        while (reader.Read())
        {
            if (reader.Token == JsonToken.PropertyName)
            {
                _name = reader.Value.ToString();
                // Public fields are matched first, then public properties, by exact name.
                if (null != this.GetType().GetField(_name))
                {
                    // ToObject<T>(JsonReader) is found by reflection and closed over the field's
                    // type, so LitJson reads the whole value, nested objects included, before the
                    // loop resumes.
                    this.GetType().GetField(_name).SetValue(this, typeof(JsonMapper).GetMethod("ToObject", 1, new[] { typeof(JsonReader) }).MakeGenericMethod(this.GetType().GetField(_name).FieldType).Invoke(null, new object[] { reader }));
                }
                else
                {
                    if (null != this.GetType().GetProperty(_name))
                    {
                        this.GetType().GetProperty(_name).SetValue(this, typeof(JsonMapper).GetMethod("ToObject", 1, new[] { typeof(JsonReader) }).MakeGenericMethod(this.GetType().GetProperty(_name).PropertyType).Invoke(null, new object[] { reader }), null);
                    }
                }
            }

            // Parsing ends at the first ObjectEnd token the loop itself sees.
            if (reader.Token.ToString() == "ObjectEnd")
            {
                break;
            }
        }
    }
	
	/// <summary>
	/// Fields not assigned below keep the new component's defaults; account, costume, league and
	/// user_exp are among them. The new GameObject stays in the scene until it is destroyed.
	/// </summary>
	public object Clone()
	{
		// 유저 데이터를 클론으로 생성
		GameObject testObj = new GameObject("UserData");
		UserData newUser = testObj.AddComponent<UserData>();

		newUser.testCarPrefabName = this.testCarPrefabName;
		newUser.localUser = this.localUser;
		newUser.team = this.team;

		newUser.account_idx = this.account_idx;
		newUser.user_level = this.user_level;
		newUser.user_win = this.user_win;
		newUser.user_lose = this.user_lose;
		newUser.user_win_streak = this.user_win_streak;
		newUser.user_lose_streak = this.user_lose_streak;

		newUser.character_master_id = this.character_master_id;
		newUser.gun_master_id1 = this.gun_master_id1;
		newUser.car_master_id = this.car_master_id;
		newUser.driver_master_id = this.driver_master_id;
		newUser.driver_gun_master_id = this.driver_gun_master_id;

		newUser.user_last_login_datetime = this.user_last_login_datetime;
		newUser.user_join_market = this.user_join_market;
		newUser.user_platform_type = this.user_platform_type;
		newUser.user_platform_idx = this.user_platform_idx;

		newUser.user_max_exp = this.user_max_exp;

        newUser.selectedCar = this.selectedCar;
        newUser.selectedShooterGun1 = this.selectedShooterGun1;
        newUser.selectedShooterGun2 = this.selectedShooterGun2;
        newUser.selectedDriverGun = this.selectedDriverGun;
        newUser.selectedShooter = this.selectedShooter;
        newUser.selectedDriver = this.selectedDriver;

        newUser.user_job_exp = this.user_job_exp;
        newUser.user_job_level = this.user_job_level;
        newUser.user_job_max_exp = this.user_job_max_exp;

		newUser.bingo_start_datetime = this.bingo_start_datetime;

		// A new HashSet is built, so later edits to either user's new-gun set leave the other's
		// unchanged.
		newUser.internalNewGuns = new HashSet<int>(this.internalNewGuns);

		return newUser;
	}

    /// <summary>
    /// Linear scan that returns the first costume whose costume_master_id matches, or null when
    /// costume is null or nothing matches.
    /// </summary>
    public CostumeInfo GetCostumeInfoByCostumeID(uint costumeID)
    {
        if (costume != null)
        {
            for (int i = 0; i < costume.Length; ++i)
            {
                if (costume[i].costume_master_id == costumeID)
                {
                    return costume[i];
                }
            }
        }

        return null;
    }

	//////////////////////////////////////////////////////////////////////////
	// 게임에 사용될 데이터 획득
	//////////////////////////////////////////////////////////////////////////
	public void GetPrepareList(ref List<PrepareAsset> maintainList, LoadedAssetType assetType)
	{
		// 자동차
		if(selectedCar != null)
		{
			// Entries are appended to the caller's list, and each null slot is skipped. The car
			// and the driver gun each add one key from a bundle and prefab, while the other items
			// supply their own key lists.
			maintainList.Add(new PrepareAsset(new LoadedAssetKey(selectedCar.AssetBundleName, selectedCar.Prefab), assetType));
		}
		
		// 총
		if(selectedShooterGun1 != null)
		{
            maintainList.AddRange(selectedShooterGun1.GetLoadAssetKeyList(assetType));
		}
		
		if(selectedShooterGun2 != null)
		{
            maintainList.AddRange(selectedShooterGun2.GetLoadAssetKeyList(assetType));
		}
		
		if(selectedDriverGun != null)
		{
			maintainList.Add(new PrepareAsset(new LoadedAssetKey(selectedDriverGun.MasterGun.Prefab_AssetBundleName, selectedDriverGun.MasterGun.Prefab), assetType));
		}
		
		if (selectedShooter != null)
		{
			maintainList.AddRange(selectedShooter.GetLoadAssetKeyList(assetType));
		}
		
		if(selectedDriver != null)
		{
            maintainList.AddRange(selectedDriver.GetLoadAssetKeyList(assetType));
		}
	}
}
