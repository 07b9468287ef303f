/*
 * Sends request packets to the web API server and hands each reply back to the packet that asked
 * for it. Add gives a packet an unused numeric UID and keeps it in a dictionary. SendPacket turns
 * the packet's requestData into JSON, encrypts it into a "params" form field and posts it with
 * WWW, then a coroutine waits for the reply. On success the raw and parsed reply are set on the
 * packet before packet.Recv() runs; on a network error the packet is resent while its retry count
 * allows, otherwise its error callback runs. WASFunctions.ResWASPacket_Defulat_ReadData walks a
 * reply and stores each known top-level key into the matching game singleton, passing other keys
 * to the packet.
 */
using System.Collections.Generic;
using UnityEngine;
using Singleton;

using Debug = MafiaDebug.Debug;
using Object = UnityEngine.Object;

/// <summary>
/// Uses Awake, Update and StartCoroutine, so it has to live as an active component for sends and
/// deferred removals to run.
/// </summary>
public class WASClient : Singleton<WASClient>
{
	/// <summary>
	/// Cast directly from the server's numeric error type in ResWASPacket_Default_Error, so the
	/// explicit 99 and 100 must match what the server sends; None, Only_Popup and Only_Notification
	/// take 0, 1 and 2 from declaration order.
	/// </summary>
	public enum ErrorType
	{
		None,
		Only_Popup,
		Only_Notification,
		Popup_Restart = 99,
		Popup_Quit = 100,
	}

	/// <summary>
	/// When true, _Send first asks WASClientPacketManager for a stored reply to the packet's API
	/// and uses it instead of the network, and each successful live reply is saved for that lookup.
	/// </summary>
	public bool localTestMode;

	/// <summary>
	/// Live packets keyed by the UID that Add assigns; _GetPacket reads from it and
	/// _RemoveUsedPacket deletes from it.
	/// </summary>
	Dictionary<int, WASPacketBase> _packets;
	/// <summary>
	/// Packets queued by ReserveRemove; they stay in _packets until the next Update, so a removal
	/// asked for during a packet's own callback does not change the dictionary at that moment.
	/// </summary>
	List<WASPacketBase> _removePacket;

	public MasterData.WASObject_Error lastError;

	/// <summary>
	/// Last UID given out; _GenUID pre-increments it, so the first packet added gets 2.
	/// </summary>
	int _genUID = 1;

	void Awake()
	{
		// Add and ReserveRemove use these collections directly, so calling them on this component
		// before Awake would hit null.
		_packets = new Dictionary<int, WASPacketBase>();
		_removePacket = new List<WASPacketBase>();

		localTestMode = Singleton<WASClient>.Instance.localTestMode;
	}

	/// <summary>
	/// Deletes each reserved packet whose UID is still present, then empties the queue; a packet
	/// reserved twice is removed once thanks to the ContainsKey check.
	/// </summary>
	void _RemoveUsedPacket()
	{
		if (_removePacket != null && _removePacket.Count > 0){
			for(int i=0;i<_removePacket.Count;i++){
				if(_packets.ContainsKey(_removePacket[i].UID)){
					_packets.Remove(_removePacket[i].UID);
				}
			}
			_removePacket.Clear();
		}
	}

	/// <summary>
	/// Returns the next UID not in use: it moves one past the last value and keeps stepping while
	/// that value is taken. Example: with UIDs 3 and 4 live and _genUID at 2, it tries 3, then 4,
	/// and returns 5. The wrap back to 1 (reset to 0, then incremented) happens only while stepping
	/// over a taken value above 65000.
	/// </summary>
	int _GenUID()
	{
		++_genUID;
		while(_packets.Count > 0 && _packets.ContainsKey(_genUID)){
			if(_genUID > 65000){
				_genUID = 0;
			}
			++_genUID;
		}

		return _genUID;
	}

	/// <summary>
	/// Null is ignored; otherwise any UID the packet had is replaced. Dictionary.Add throws on a
	/// duplicate key, which _GenUID prevents by picking an unused one.
	/// </summary>
	public void Add(WASPacketBase packet)
	{
		if(packet == null)	return;

		packet.UID = _GenUID();
		_packets.Add(packet.UID, packet);
	}

	/// <summary>
	/// Runs the deferred removals once per frame.
	/// </summary>
	void Update()
	{
		_RemoveUsedPacket();
	}

	public void ReserveRemove(WASPacketBase packet)
	{
		// Only queues the packet; it is taken out of _packets on the next Update.
		_removePacket.Add(packet);
	}

	public void SendPacket(int id)
	{
		WASPacketBase packet = _GetPacket(id);
	}

	/// <summary>
	/// Sends the packet directly, whether or not Add was called for it; the UID plays no part in
	/// the request.
	/// </summary>
	public void SendPacket(WASPacketBase packet)
	{
		if(packet == null)	return;
		_Send(packet);
	}

	/// <summary>
	/// Returns null for an unknown UID instead of throwing.
	/// </summary>
	WASPacketBase _GetPacket(int uID)
	{
		if(!_packets.ContainsKey(uID)){
			return null;
		}

		return _packets[uID];
	}

	void _Send(WASPacketBase packet)
	{
		if(packet == null) return;

		// The POST body has one field: requestData as JSON, logged unencrypted under the [WAS]
		// tag, then encrypted with AESCipher.
		WWWForm form = new WWWForm();
		AESCipher cipher = new AESCipher(
			DefsZendavio.K,
			DefsZendavio.I
		);
		string requestJson = LitJson.JsonMapper.ToJson(packet.requestData);
		Debug.Log("[WAS]", string.Format("SendWasPacket {0} - {1}", packet.API_ID.ToString(), requestJson));
		form.AddField("params", cipher.Encrypt(requestJson));

		// The endpoint comes from BuildManager; constructing WWW with a form starts a POST request
		// at once.
		WWW www = new WWW(Singleton<BuildManager>.Instance.GetWASAPIAddress(), form);

		// In test mode a stored reply for this API_ID, if LoadWASPacket returns one, goes through
		// the same fill-and-Recv steps as a live reply, but synchronously inside this call. With
		// none stored it falls back to the network wait, whose reply is then saved.
		if (localTestMode)
		{
			string packetData = Singleton<WASClientPacketManager>.Instance.LoadWASPacket(packet.API_ID);
			if (packetData != null)
			{
				packet.responseData = packetData;
				// On a parse failure the error is logged and responseJsonData is not assigned;
				// Recv still runs, so reply handlers must cope with missing parsed JSON.
				try
				{
					packet.responseJsonData = LitJson.JsonMapper.ToObject(packetData);
				}
				catch
				{
					Debug.LogErrorFormat("Json Error \n{0}", packet.responseData);
				}
				packet.Recv();
			}
			else
			{		
				StartCoroutine(_WaitForRequest(packet, www, packet.API_ID, null));
			}

			return;
		}

		StartCoroutine(_WaitForRequest(packet, www, packet.API_ID, null));
	}

	/// <summary>
	/// Coroutine that waits until the WWW finishes, then takes either the error path or the success
	/// path, and only one of them.
	/// </summary>
	private System.Collections.IEnumerator _WaitForRequest(WASPacketBase packet, WWW www, WASPacket.WASAPI api_id, System.Action<LitJson.JsonReader, WASPacket.WASAPI, string> fc = null)
	{
		// Wait for download to complete
		yield return www;

		if (www.error == null)
		{
			Debug.Log("WWW OK! : " + api_id + "(" + (int)api_id + ") " + www.text);
		}
		else
		{
			Debug.Log("WWW Error : " + www.error);
			// DecreaseRetryCount returning true allows another try: _Send builds a new WWW and
			// starts a new coroutine, and this one ends. When retries run out, resNetErrorFn gets
			// the packet with responseData set to the error text, the loading indicator is hidden
			// if this packet used it, and the packet is asked to remove itself.
			if (packet.DecreaseRetryCount())
				_Send(packet);
			else
			{
				if(packet.resNetErrorFn != null)
				{
					packet.responseData = www.error;
					packet.resNetErrorFn(packet);
				}
				if (packet.useLoadingIndicator)
				{
					Singleton<CEO>.Instance.ShowLoadingIndicator(false);
				}
				packet.EraseMe();
			}

			yield break;
		}

		// responseData holds the raw reply text here, so ResWASPacket_Defulat_ReadData can read it
		// again with its own JsonReader even when parsing below fails.
		packet.responseData = www.text;

		try
		{
			packet.responseJsonData = LitJson.JsonMapper.ToObject(www.text);
		}
		catch
		{
			Debug.LogErrorFormat("Json Error \n{0}", packet.responseData);
		}

		packet.Recv();

		// Each successful live reply in test mode is stored under its API id, so LoadWASPacket can
		// supply it for later sends of the same API.
		if (localTestMode)
		{
			Singleton<WASClientPacketManager>.Instance.SaveWASPacket(api_id, www.text);
		}
	}
}

public static class WASFunctionsEX
{
	/// <summary>
	/// Returns the JSON text of one top-level key of the parsed reply, or an empty string when the
	/// packet, its parsed JSON or the key is missing, or when the reply is not a JSON object.
	/// </summary>
	public static string ToString(this WASPacketBase _packet, string _param)
	{
		if (_packet == null || _packet.responseJsonData == null || !_packet.responseJsonData.IsObject) return string.Empty;
		if (!((System.Collections.IDictionary)_packet.responseJsonData).Contains(_param)) return string.Empty;
		LitJson.JsonData value = _packet.responseJsonData[_param];
		return value == null ? string.Empty : value.ToJson();
	}

	/// <summary>
	/// Deserializes the value under _param into _toObject and returns true; when the key yields an
	/// empty string the ref value is left as it was and false is returned. Errors from ToObject are
	/// not caught here.
	/// </summary>
	public static bool IsIn<T>(this WASPacketBase _packet, string _param, ref T _toObject)
	{
		string _string = ToString(_packet, _param);
		if (!string.IsNullOrEmpty(_string))
		{
			_toObject = LitJson.JsonMapper.ToObject<T>(_string);
			return true;
		}
		return false;
	}
}

public class WASFunctions
{
	#region ResWASPacket
	/// <summary>
	/// Returns true after logging and showing the wait-for-server message when the request failed,
	/// and false otherwise, so the caller stops handling the reply on true.
	/// </summary>
	public static bool ResWASPacket_Default_Error(UnityEngine.WWW www)
	{
		if (www.error != null)
		{
			Debug.Log("WWW Error : " + www.error);
			Singleton<CEO>.Instance.ShowWaitForServer(www.error);
			return true;
		}

		return false;
	}

	public static void ResWASPacket_Default_Error(MasterData.WASObject_Error error)
	{
		// The cast does not check the range, so a server type outside the declared values passes
		// through as an unnamed ErrorType value.
		Singleton<CEO>.Instance.ShowWASErrorMessage(error.errmessage, (WASClient.ErrorType)error.type);
	}

	/// <summary>
	/// Reads the raw reply token by token and switches on the value of every token, not only
	/// property names. Each case reads that key's value from the same reader, so the next Read
	/// continues after it. It returns early for an error object with nonzero errno or a failing
	/// custom result; keys handled before that point have already been applied to the singletons.
	/// </summary>
	public static WasDataResult ResWASPacket_Defulat_ReadData(WASPacketBase packet)
	{
		Debug.Log("[WAS]", string.Format("RcvWasPacket {0} - {1}", packet.API_ID.ToString(), packet.responseData));

		LitJson.JsonReader reader = new LitJson.JsonReader(packet.responseData as string);
		try
		{
			while (reader.Read())
			{
				// Tokens that carry no value, such as object and array starts and ends, are
				// skipped.
				if (reader.Value == null)
					continue;

				string dataString = reader.Value.ToString();
				switch (dataString)
				{
					case "error":
						MasterData.WASObject_Error error = LitJson.JsonMapper.ToObject<MasterData.WASObject_Error>(reader);
						// An error object whose errno is 0 counts as no error, and parsing goes on
						// with the next key.
						if (error.errno != 0)
						{
							return new WasDataResult(error);
						}
						break;
					case "global":
						Singleton<GlobalValue>.Instance.ParseJson(reader);
						Singleton<GlobalValue>.Instance.ConvertSafeVar();
						break;
					case "cdn":
						Singleton<CDNManager>.Instance.cdnInfo = LitJson.JsonMapper.ToObject<CDNInfo>(reader);
						break;
					case "master_data":
						// The handler is attached before UpdateMasterCDNData so it is in place
						// when loading ends; each reply with this key adds one more handler to the
						// event.
						MasterObject.MasterDataAddress tmpAddress = LitJson.JsonMapper.ToObject<MasterObject.MasterDataAddress>(reader);
						
						// 리모트 다운로드를 사용할 수 있을 때는 마스터 로드 끝난 후에.
						Singleton<MasterObject.MasterDataManager>.Instance.CallBackLoadMasterDataEnd += () =>
						{
							MasterTableClassified.Instance.Classify();
							Singleton<CSVManager>.Instance.LoadFromServer();
						};
						Singleton<MasterObject.MasterDataManager>.Instance.UpdateMasterCDNData(tmpAddress);
						break;
					case "notice_board":
						// For single values the key is the current token, so one extra Read moves
						// to the value; the ip, port, map_id, watch and ai_room_id cases do the
						// same.
						reader.Read();
						Singleton<PelvedexRequestManager>.Instance.Init(bool.Parse(reader.Value.ToString()));
						break;
					case "account":
						Singleton<LocalUserData>.Instance.account = LitJson.JsonMapper.ToObject<MasterData.WasObject_Account>(reader);
						break;
					case "user":
						Singleton<LocalUserData>.Instance.ParseJson(reader);
						// Achievement checks run right after the data they read is stored, so they
						// see the new level and league.
						Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Level_User, Singleton<LocalUserData>.Instance.user_level);
						Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Reach_League, Singleton<LocalUserData>.Instance.user_highest_league_master_id);
						break;
					case "migrated_user":
						break;
					case "gun":
						Singleton<LocalUserData>.Instance.gun = LitJson.JsonMapper.ToObject<MasterData.WAS_GunInfo[]>(reader);
						// The selected gun is refreshed only after the new gun list has been
						// stored.
						Singleton<LocalUserData>.Instance.UpdateSelectedGunInfo();
						Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Get_Gun, (uint)Singleton<LocalUserData>.Instance.gun.Length);
						break;
					case "gun_addon":
						Singleton<LocalUserData>.Instance.gun_addon = LitJson.JsonMapper.ToObject<MasterData.WAS_GunAddOn[]>(reader);
						Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Get_Addon, (uint)Singleton<LocalUserData>.Instance.gun_addon.Length);
						break;
					case "gun_company_ticket":
						Singleton<LocalUserData>.Instance.gun_company_ticket = LitJson.JsonMapper.ToObject<MasterData.GunCompanyTicketInfo[]>(reader);
						break;
					case "gun_company_friendship":
						Singleton<LocalUserData>.Instance.gun_company_friendship = LitJson.JsonMapper.ToObject<MasterData.GunCompanyFriendshipInfo[]>(reader);
						Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Level_Company, (uint)Singleton<LocalUserData>.Instance.GetHighestCompanyLevel());
						break;
					case "member":
						Singleton<LocalUserData>.Instance.members = LitJson.JsonMapper.ToObject<MasterData.Member[]>(reader);
						Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Get_Member, (uint)Singleton<LocalUserData>.Instance.members.Length);
						break;
					case "member_collection":
						Singleton<LocalUserData>.Instance.member_collection = LitJson.JsonMapper.ToObject<MasterData.WASObject_MemberCollection[]>(reader);
						break;
					case "car":
						Singleton<LocalUserData>.Instance.car = LitJson.JsonMapper.ToObject<MasterData.WAS_CarInfo[]>(reader);
						Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Get_Car, (uint)Singleton<LocalUserData>.Instance.car.Length);
						Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Level_Car, (uint)Singleton<LocalUserData>.Instance.GetHighestCarLevel());
						break;
					case "car_skin":
						Singleton<LocalUserData>.Instance.car_skin = LitJson.JsonMapper.ToObject<MasterData.WASObject_CarSkin[]>(reader);
						Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Get_Car_Skin, (uint)Singleton<LocalUserData>.Instance.car_skin.Length);
						break;
					case "character":
						Singleton<LocalUserData>.Instance.character = LitJson.JsonMapper.ToObject<MasterData.WASObject_CharacterInfo[]>(reader);
						Singleton<LocalUserData>.Instance.CheckCharacterAchievement();
						break;
					case "acc":
						Singleton<LocalUserData>.Instance.acc = LitJson.JsonMapper.ToObject<MasterData.WAS_CharacterAcc[]>(reader);
						break;
					case "costume":
						Singleton<LocalUserData>.Instance.costume = LitJson.JsonMapper.ToObject<MasterData.CostumeInfo[]>(reader);
						Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Get_Costume, (uint)Singleton<LocalUserData>.Instance.costume.Length);
						break;
					case "driver_gun":
						Singleton<LocalUserData>.Instance.selectedDriverGun = LitJson.JsonMapper.ToObject<MasterData.WAS_GunInfo>(reader);
						break;
					case "battle_account":
						// battle_ keys fill EnemyUserData, while the same kinds of data without
						// the prefix fill LocalUserData.
						Singleton<EnemyUserData>.Instance.account = LitJson.JsonMapper.ToObject<MasterData.WasObject_Account>(reader);
						break;
					case "battle_user":
						Singleton<EnemyUserData>.Instance.ParseJson(reader);
						break;
					case "battle_gun1":
						Singleton<EnemyUserData>.Instance.selectedShooterGun1 = LitJson.JsonMapper.ToObject<MasterData.WAS_GunInfo>(reader);
						break;
					case "battle_gun2":
						Singleton<EnemyUserData>.Instance.selectedShooterGun2 = LitJson.JsonMapper.ToObject<MasterData.WAS_GunInfo>(reader);
						break;
					case "battle_driver_gun":
						Singleton<EnemyUserData>.Instance.selectedDriverGun = LitJson.JsonMapper.ToObject<MasterData.WAS_GunInfo>(reader);
						break;
					case "battle_family":
						Singleton<EnemyUserData>.Instance.family = LitJson.JsonMapper.ToObject<MasterData.WASObject_Family>(reader);
						break;
					case "battle_car":
						Singleton<EnemyUserData>.Instance.selectedCar = LitJson.JsonMapper.ToObject<MasterData.WAS_CarInfo>(reader);
						break;
					case "battle_character":
						Singleton<EnemyUserData>.Instance.selectedShooter = LitJson.JsonMapper.ToObject<MasterData.WASObject_CharacterInfo>(reader);
						break;
					case "battle_costume":
						Singleton<EnemyUserData>.Instance.costume = LitJson.JsonMapper.ToObject<MasterData.CostumeInfo[]>(reader);
						break;
					case "battle_driver":
						Singleton<EnemyUserData>.Instance.selectedDriver = new MasterData.DriverInfo(LitJson.JsonMapper.ToObject<MasterData.WASObject_CharacterInfo>(reader));
						break;
					case "battle_league":
						Singleton<EnemyUserData>.Instance.league = LitJson.JsonMapper.ToObject<MasterData.WASObjectLeague>(reader);
						break;
					case "ip":
						reader.Read();
						// ip and port go to MatchingServerClient, f_ip and f_port to
						// ChatServerClient.
						Singleton<MatchingServerClient>.Instance.m_server_ip = reader.Value.ToString();
						break;
					case "port":
						reader.Read();
						// ushort.Parse throws on text that is not a number or is above 65535; the
						// catch below logs the whole reply and rethrows.
						Singleton<MatchingServerClient>.Instance.m_server_port = ushort.Parse(reader.Value.ToString());
						break;
					case "f_ip":
						reader.Read();
						Singleton<ChatServerClient>.Instance.server_ip = reader.Value.ToString();
						break;
					case "f_port":
						reader.Read();
						Singleton<ChatServerClient>.Instance.server_port = ushort.Parse(reader.Value.ToString());
						break;
					case "map_id":
						reader.Read();
						Singleton<NetworkRsvDataHolder>.Instance.pve_table_battle_mapId = ushort.Parse(reader.Value.ToString());
						break;
					case "watch":
						reader.Read();
						string time = reader.Value.ToString();
						Util.SetServerTime(time);
						break;
					case "ai_room_id":
						reader.Read();
						// The cast expects a string token; an empty or null id is logged and the
						// stored room_id is left as it was.
						string roomId = (string)reader.Value;
						if (string.IsNullOrEmpty(roomId) == false)
							Singleton<BattleServerClient>.Instance.battleStartInfo.room_id = roomId;
						else
							Debug.LogError("Invalid room_id");
						break;
					case "job":
						Singleton<LocalUserData>.Instance.job = LitJson.JsonMapper.ToObject<MasterData.WASObject_JobInfo[]>(reader);
						break;
					case "tutorial":
						Singleton<LocalUserData>.Instance.tutorialInfo = LitJson.JsonMapper.ToObject<MasterData.TutorialInfo[]>(reader);
						Singleton<TutorialManager>.Instance.Init();
						break;
					case "league":
						Singleton<LocalUserData>.Instance.league = LitJson.JsonMapper.ToObject<MasterData.WASObjectLeague>(reader);
						break;
					case "league_star_box":
						Singleton<LocalUserData>.Instance.league_star_box = LitJson.JsonMapper.ToObject<MasterData.WasObject_LeagueStarBox>(reader);
						break;
					case "league_pvp_box":
						Singleton<LocalUserData>.Instance.league_pvp_box = LitJson.JsonMapper.ToObject<MasterData.WasObject_LeaguePvPBox[]>(reader);
						Singleton<SystemAlarmManager>.Instance.RefreshPVPBoxRewardAlarm();
						break;
					case "league_pvp_mission":
						Singleton<LocalUserData>.Instance.league_pvp_mission = LitJson.JsonMapper.ToObject<MasterData.WasObject_LeagueBattleMission>(reader);
						break;
					case "story":
						Singleton<ScenarioManager>.Instance.InitStoryInfo(LitJson.JsonMapper.ToObject<MasterData.WASObject_Story[]>(reader));
						break;
					case "story_box":
						Singleton<ScenarioManager>.Instance.InitStoryBoxInfo(LitJson.JsonMapper.ToObject<MasterData.WASObject_StoryBox>(reader));
						break;
					case "story_remain_replay_count":
						Singleton<ScenarioManager>.Instance.InitStoryReplayCount(LitJson.JsonMapper.ToObject<uint>(reader));
						break;
					case "user_level_changed":
						uint userLevelChanged = LitJson.JsonMapper.ToObject<uint>(reader);
						// Only a nonzero value pushes the level-up notification.
						if(userLevelChanged != 0)
						{
							Singleton<NotificationManager>.Instance.PushNotification(new NotificationLevelUpData(), RadioStation.TutorialTriggerRefresh);
						}
						break;
					case "family":
						Singleton<LocalUserData>.Instance.family = LitJson.JsonMapper.ToObject<MasterData.WASObject_Family>(reader);
						// The family index is saved and the achievement checked only when a family
						// object came back; a null family skips both.
						if (Singleton<LocalUserData>.Instance.family != null)
						{
							MafiaPlayerPrefs.SaveUserFamilyIndex(Singleton<LocalUserData>.Instance.account_idx, Singleton<LocalUserData>.Instance.family.family_idx);
							Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Join_Family);
						}
						break;
					case "family_member":
						Singleton<LocalUserData>.Instance.family_member = LitJson.JsonMapper.ToObject<MasterData.WASObject_FamilyMember[]>(reader);
						break;
					case "family_donation":
						Singleton<LocalUserData>.Instance.family_donation = LitJson.JsonMapper.ToObject<MasterData.WASObject_Donation[]>(reader);
						break;
					case "family_shop":
						Singleton<LocalUserData>.Instance.family_shop = LitJson.JsonMapper.ToObject<MasterData.WASObject_FamilyShopProduct[]>(reader);
						break;
					case "daily_fp":
						Singleton<LocalUserData>.Instance.daily_fp = LitJson.JsonMapper.ToObject<uint>(reader);
						break;
					case "daily_max_fp":
						Singleton<LocalUserData>.Instance.daily_max_fp = LitJson.JsonMapper.ToObject<uint>(reader);
						break;
					case "talent":
						Singleton<LocalUserData>.Instance.talent = LitJson.JsonMapper.ToObject<MasterData.WASObject_Talent[]>(reader);
						break;
					case "agit":
						Singleton<LocalUserData>.Instance.agit = LitJson.JsonMapper.ToObject<MasterData.WASObject_Agit[]>(reader);
						break;
					case "reward_talent_point":
						uint talentPoint = LitJson.JsonMapper.ToObject<uint>(reader);
						// Only a nonzero amount shows a talent reward notification.
						if (talentPoint != 0)
						{
							Singleton<NotificationManager>.Instance.PushNotification(new NotificationRewardData(NotificationRewardCategory.Category_Purchase, new MasterData.BaseReward[] { new MasterData.BaseReward(DefsReward.RewardType.TALENT, 0, talentPoint) }));
						}
						break;
					case "mailbox":
						SingletonWithoutMono<MailBox>.Instance.Mails = LitJson.JsonMapper.ToObject<MasterData.WASObject_Mail[]>(reader);
						break;
					case "shop_purchase_limit":
						Singleton<LocalUserData>.Instance.shop_purchase_limit = LitJson.JsonMapper.ToObject<MasterData.WASObject_ShopPurchaseLimit[]>(reader);
						// The purchase limits are stored before the update is broadcast, so
						// listeners read the new values.
						RadioStation.BoxLimitUpdate();
						break;
					case "buy_packages":
						Singleton<CashShopManager>.Instance.buy_packages = LitJson.JsonMapper.ToObject<MasterData.WasObject_BuyPackages[]>(reader);
						break;
					case "popup_packages":
						Singleton<CashShopManager>.Instance.popup_packages = LitJson.JsonMapper.ToObject<MasterData.WasObject_Popup_Packages[]>(reader);
						break;
					case "bingo":
						Singleton<LocalUserData>.Instance.bingo = LitJson.JsonMapper.ToObject<MasterData.WASObject_BingoRow[]>(reader);
						break;
					case "sponsor":
						Singleton<LocalUserData>.Instance.sponsor = LitJson.JsonMapper.ToObject<MasterData.WASObject_SponsorInfo[]>(reader);
						break;
					case "sponsor_reward_count":
						Singleton<LocalUserData>.Instance.sponsor_reward_count = LitJson.JsonMapper.ToObject<uint>(reader);
						break;
					case "login_key":
						Singleton<LocalUserData>.Instance.login_key = LitJson.JsonMapper.ToObject<string>(reader);
						break;
					case "login_reward":
						Singleton<LocalUserData>.Instance.login_reward = LitJson.JsonMapper.ToObject<MasterData.WASObject_LoginReward[]>(reader);
						break;
					case "battle_server_info":
						Singleton<AppStatusChecker>.Instance.serverAddress4RTT = LitJson.JsonMapper.ToObject<string>(reader);
						break;
					case "freebox":
						Singleton<LocalUserData>.Instance.league_free_box = LitJson.JsonMapper.ToObject<MasterData.WasObject_Freebox>(reader);
						break;
					case "challenge":
						Singleton<LocalUserData>.Instance.challenge = LitJson.JsonMapper.ToObject<MasterData.WASObject_ChellengeInfo[]>(reader);
						break;
					case "season_pass":
						Singleton<CashShopManager>.Instance.season_pass = LitJson.JsonMapper.ToObject<MasterData.WASObject_SeasonPass>(reader);
						// season_pass is stored before SeasonPassUpdated fires.
						RadioStation.SeasonPassUpdated();
						break;
					case "season_pass_rewards":
						Singleton<CashShopManager>.Instance.season_pass_rewards = LitJson.JsonMapper.ToObject<MasterData.WASObject_SeasonPassReward[]>(reader);
						break;
					case "ads":
						Singleton<ADManager>.Instance.advertisementState = LitJson.JsonMapper.ToObject<MasterData.WASObject_Advertisement>(reader);
						break;
					case "quest_daily":
						Singleton<MafiaQuestManager>.Instance.dailyQuest = LitJson.JsonMapper.ToObject<MasterData.WASObject_QuestDaily[]>(reader);
						Singleton<MafiaQuestManager>.Instance.CheckDailyQuestComplete();
						break;
					case "quest_weekly":
						Singleton<MafiaQuestManager>.Instance.weeklyQuest = LitJson.JsonMapper.ToObject<MasterData.WASObject_QuestWeekly[]>(reader);
						Singleton<MafiaQuestManager>.Instance.CheckWeeklyQuestComplete();
						break;
					case "quest_event":
						Singleton<MafiaQuestManager>.Instance.eventQuest = LitJson.JsonMapper.ToObject<MasterData.WASObject_QuestEvent[]>(reader);
						Singleton<MafiaQuestManager>.Instance.CheckEventQuestComplete();
						// Completion is checked before the event quests are classified.
						Singleton<MafiaQuestManager>.Instance.ClassifyEventQuest();
						break;
					case "quest_progress_daily":
						Singleton<MafiaQuestManager>.Instance.dailyQuestProgress = LitJson.JsonMapper.ToObject<MasterData.WASObject_QuestProgress[]>(reader);
						break;
					case "quest_progress_weekly":
						Singleton<MafiaQuestManager>.Instance.weeklyQuestProgress = LitJson.JsonMapper.ToObject<MasterData.WASObject_QuestProgress[]>(reader);
						break;
					case "quest_progress_event":
						Singleton<MafiaQuestManager>.Instance.eventQuestProgress = LitJson.JsonMapper.ToObject<MasterData.WASObject_QuestProgress[]>(reader);
						break;
					case "gold_box":
						Singleton<LocalUserData>.Instance.gold_box = LitJson.JsonMapper.ToObject<MasterData.WASObject_Gold_Box>(reader);
						break;
					default:
						// 패킷 별로 처리할 data
						var result = packet.ProcessWasCustomData(reader, dataString);
						if (result.isSuccess == false)
							return result;
						break;
				}
			}
		}
		catch (System.Exception e)
		{
			// Logs the whole raw reply, then rethrows with throw e, which resets the exception's
			// stack trace to this line.
			Debug.LogErrorFormat("Was Exception : {0}", packet.responseData as string);
			throw e;
		}

		// Reached only when the reader ran out of tokens without an early return.
		return WasDataResult.Success;
	}
	#endregion
}
