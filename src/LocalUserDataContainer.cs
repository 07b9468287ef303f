/*
 * Builds a temporary battle copy of a user's data and keeps it in TempBattleUserData under this
 * singleton's transform. Each Init method first calls _InitTempBattleUserData to clone the given
 * data, then overwrites choices on the clone. Friendly and sponsor battles take shooter, car and
 * driver from the LocalUserData singleton, and sponsor battles also take three guns by the
 * sponsor's IDs. Challenge battles take guns, characters, costume and car skin from the challenge
 * info. ClearTempBattleUser destroys the copy.
 */
using UnityEngine;


/// <summary>
/// 게임에서 사용하는 유저 데이터.
/// </summary>
public class LocalUserDataContainer : Singleton.Singleton<LocalUserDataContainer> {
	public UserData TempBattleUserData;

	/// <summary>
	/// Only one copy exists at a time: the old one is destroyed at once, not at frame end, before
	/// the clone replaces it. The clone is parented under this container, and costume and account
	/// are then set from the source.
	/// </summary>
	private void _InitTempBattleUserData( UserData userData ) {
		if (TempBattleUserData != null) {
			DestroyImmediate( TempBattleUserData.gameObject );
		}
		TempBattleUserData = Instantiate( userData ) as UserData;
		TempBattleUserData.transform.parent = transform;
		TempBattleUserData.costume = userData.costume;
        TempBattleUserData.account = userData.account;
	}

	/// <summary>
	/// Call only after an Init method has made a copy, since TempBattleUserData is dereferenced
	/// without a null check.
	/// </summary>
	public void ClearTempBattleUser() {
        DestroyImmediate(TempBattleUserData.gameObject);
		TempBattleUserData = null;
	}

	public void InitFriendlyBattleUser( LocalUserData userData ) {
		_InitTempBattleUserData( userData );
		// These come from the LocalUserData singleton, not from the userData argument, so the
		// copy's selections follow the singleton even when another object was cloned.
		TempBattleUserData.selectedShooter = Singleton.Singleton<LocalUserData>.Instance.selectedShooter;
		TempBattleUserData.selectedCar = Singleton.Singleton<LocalUserData>.Instance.selectedCar;
		TempBattleUserData.selectedDriver = Singleton.Singleton<LocalUserData>.Instance.selectedDriver;
	}

	public void InitSponsorBattleUser( LocalUserData userData, MasterData.WASObject_SponsorInfo sponsorInfo ) {
		_InitTempBattleUserData( userData );
		TempBattleUserData.selectedShooterGun1 = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo( sponsorInfo.gun_master_id1 );
		TempBattleUserData.selectedShooterGun2 = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo( sponsorInfo.gun_master_id2 );
		TempBattleUserData.selectedDriverGun = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo( sponsorInfo.gun_master_id3 );
		TempBattleUserData.selectedShooter = Singleton.Singleton<LocalUserData>.Instance.selectedShooter;
		TempBattleUserData.selectedCar = Singleton.Singleton<LocalUserData>.Instance.selectedCar;
		TempBattleUserData.selectedDriver = Singleton.Singleton<LocalUserData>.Instance.selectedDriver;
	}

	public void InitChallengeBattleUser( LocalUserData userData, uint challengeIndex ) {
		_InitTempBattleUserData( userData );
		MasterData.WASObject_ChellengeInfo chellenge = Singleton.Singleton<LocalUserData>.Instance.GetChallengeInfo( challengeIndex );
		TempBattleUserData.selectedShooterGun1 = Singleton.Singleton<LocalUserData>.Instance.GetChallengeGunInfo( challengeIndex, chellenge.gun_id1 );
		TempBattleUserData.selectedShooterGun2 = Singleton.Singleton<LocalUserData>.Instance.GetChallengeGunInfo( challengeIndex, chellenge.gun_id2 );
		TempBattleUserData.selectedDriverGun = Singleton.Singleton<LocalUserData>.Instance.GetChallengeGunInfo( challengeIndex, chellenge.driver_gun_id );

		// Challenge data replaces the clone's characters, and the lines below also replace the
		// costume and car skin it got from the source. The account stays as cloned.
		TempBattleUserData.selectedShooter = chellenge.challenge_character;
		TempBattleUserData.selectedCar = chellenge.challenge_car;
		TempBattleUserData.selectedDriver = new MasterData.DriverInfo( chellenge.challenge_driver );

		TempBattleUserData.costume = chellenge.challenge_costume;
        TempBattleUserData.car_skin = chellenge.challenge_car_skin;
	}
}
