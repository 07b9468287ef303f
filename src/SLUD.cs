/*
 * Tracks reward IDs marked as new, stored through GameDataManager under one file name per reward
 * type. Rewards enter through SaveNewRewardData, which keeps only first-earned gun, member, add-on
 * and accessory rewards and sends RadioStation notices for guns and members.
 * LoadSavedNewRewardData reads a stored list back. The check, query and remove methods use that
 * list, and the car skin and costume checks count only entries whose info the LocalUserData
 * singleton can resolve. The save switch and _GetSavedNewDataFileName must give the same name for
 * a type, or saved lists would not be found on load.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

using Debug = MafiaDebug.Debug;

/// <summary>
/// 게임상에서 사용하는 유저 데이터.
/// </summary>
public class SLUD : Singleton.Singleton<LocalUserData> {
    /// <summary>
    /// Types outside the eight cases leave fileName null, so an error is logged and nothing is
    /// stored. Otherwise the IDs go to AddSavedNewData under that type's name.
    /// </summary>
    public static void SaveNewRewardData(uint[] datas, DefsReward.RewardType rewardType) {
        string fileName = null;
        switch (rewardType) {
            case DefsReward.RewardType.CAR: fileName = "NewCar"; break;
            case DefsReward.RewardType.CAR_SKIN: fileName = "NewCarSkin"; break;
            case DefsReward.RewardType.CHARACTER: fileName = "NewCharacter"; break;
            case DefsReward.RewardType.COSTUME: fileName = "NewCostume"; break;
            case DefsReward.RewardType.GUN: fileName = "NewGun"; break;
            case DefsReward.RewardType.MEMBER: fileName = "NewMember"; break;
            case DefsReward.RewardType.GUN_ADDON: fileName = "NewAddON"; break;
            case DefsReward.RewardType.ACCESSORY: fileName = "NewAccessory"; break;
        }

        if (!string.IsNullOrEmpty(fileName)) {
            GameDataManager.AddSavedNewData(fileName, datas);
        } 
        else {
            Debug.LogError("SaveNewRewardData Invalid FileName");
        }
    }

    /// <summary>
    /// Car, car skin, character and costume rewards are not saved by this overload. A type with no
    /// first-earned rewards is skipped, so it sends no notice. Add-ons and accessories are saved
    /// without any notice.
    /// </summary>
    public static void SaveNewRewardData(MasterData.BaseReward[] rewards) {
        if (rewards == null) {
            return;
        }

        uint[] data = _GetSaveData(rewards, DefsReward.RewardType.GUN);
        if (data != null && data.Length != 0) {
            SaveNewRewardData(data, DefsReward.RewardType.GUN);
            RadioStation.NewGunSaved();
        }

        data = _GetSaveData(rewards, DefsReward.RewardType.MEMBER);
        if (data != null && data.Length != 0) {
            SaveNewRewardData(data, DefsReward.RewardType.MEMBER);
            RadioStation.MemberUpdated();
        }

        data = _GetSaveData(rewards, DefsReward.RewardType.GUN_ADDON);
        if (data != null && data.Length != 0) {
            SaveNewRewardData(data, DefsReward.RewardType.GUN_ADDON);
        }

        data = _GetSaveData(rewards, DefsReward.RewardType.ACCESSORY);
        if (data != null && data.Length != 0) {
            SaveNewRewardData(data, DefsReward.RewardType.ACCESSORY);
        }
    }

    private static uint[] _GetSaveData(MasterData.BaseReward[] rewards, DefsReward.RewardType rewardType) {
        // Keeps only rewards of the given type that are first earns, and returns their type2 IDs
        // in order, duplicates included. Example: {GUN, 7, first}, {GUN, 9, not first}, {MEMBER,
        // 4, first} asked for GUN gives [7].
        return rewards.Where(x => x.type1 == (uint)rewardType && x.IsFirstEarn).Select(x => x.type2).ToArray();
    }

    private static string _GetSavedNewDataFileName(DefsReward.RewardType rewardType) {
        switch (rewardType) {
            case DefsReward.RewardType.GUN: return "NewGun";
            case DefsReward.RewardType.MEMBER: return "NewMember";
            case DefsReward.RewardType.GUN_ADDON: return "NewAddON";
            case DefsReward.RewardType.ACCESSORY: return "NewAccessory";

            case DefsReward.RewardType.CAR: return "NewCar";
            case DefsReward.RewardType.CAR_SKIN: return "NewCarSkin";
            case DefsReward.RewardType.CHARACTER: return "NewCharacter";
            case DefsReward.RewardType.COSTUME: return "NewCostume";

            default:
                Debug.LogError("_GetSavedNewDataFileName - Invalid Type");
                return null;
        }
    }

    public static uint[] LoadSavedNewRewardData(DefsReward.RewardType rewardType) {
        object data = GameDataManager.LoadGameData(_GetSavedNewDataFileName(rewardType));
        if (data == null) {
            return null;
        }

        // A stored object that is not a uint[] also gives null, through the as cast.
        return data as uint[];
    }

    /// <summary>
    /// Returns true after asking GameDataManager to remove the first matching ID. Returns false
    /// when nothing is stored for the type or the ID is absent.
    /// </summary>
    public static bool CheckSavedNewDataAndRemove(DefsReward.RewardType rewardType, uint rewardID) {
        uint[] data = LoadSavedNewRewardData(rewardType);
        if (data == null) {
            return false;
        }

        for (int i = 0; i < data.Length; ++i) {
            if (data[i] == rewardID) {
                GameDataManager.RemoveData(_GetSavedNewDataFileName(rewardType), rewardID);
                return true;
            }
        }


        return false;
    }

    /// <summary>
    /// An ID of 0 means any: the result is true when the type's list has at least one entry, so 0
    /// itself can't be looked up as a specific ID. Example: with [0] stored, the call with 0
    /// returns true because the list is not empty, not because 0 matched.
    /// </summary>
    public static bool IsSavedNewRewardData(DefsReward.RewardType rewardType, uint rewardID = 0) {
        uint[] data = LoadSavedNewRewardData(rewardType);
        if (data == null) {
            return false;
        }

        if (0 == rewardID) {
            return data.Length != 0;
        }

        for (int i = 0; i < data.Length; ++i) {
            if (data[i] == rewardID) {
                return true;
            }
        }


        return false;
    }

    /// <summary>
    /// An ID counts only if its skin info resolves and that skin's car info resolves too, so
    /// unknown IDs are skipped. Nothing is removed from the stored list.
    /// </summary>
    public static bool IsSavedNewCarSkin() {
        uint[] data = LoadSavedNewRewardData(DefsReward.RewardType.CAR_SKIN);
        if (data != null) {
            for (int i = 0; i < data.Length; ++i) {
                MasterData.WASObject_CarSkin info = Singleton.Singleton<LocalUserData>.Instance.GetCarSkinInfo(data[i]);
                if (info == null) {
                    continue;
                }

                MasterData.WAS_CarInfo carInfo = Singleton.Singleton<LocalUserData>.Instance.GetCarInfo(info.car_master_id);
                if (carInfo != null) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same check as car skins: the costume must resolve and so must its character. Entries stay
    /// stored.
    /// </summary>
    public static bool IsSavedNewCostume() {
        uint[] data = LoadSavedNewRewardData(DefsReward.RewardType.COSTUME);
        if (data != null) {
            for (int i = 0; i < data.Length; ++i) {
                MasterData.CostumeInfo info = Singleton.Singleton<LocalUserData>.Instance.GetCostumeInfoByCostumeID(data[i]);
                if (info == null) {
                    continue;
                }

                MasterData.WASObject_CharacterInfo charInfo = Singleton.Singleton<LocalUserData>.Instance.GetCharacterInfo(info.character_master_id);
                if (charInfo != null) {
                    return true;
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Removes only the first match and writes the whole list back under "NewGun". Example: [3,5,3]
    /// with gunID 3 becomes [5,3]. The company notice and the callback run only when a match was
    /// removed. With no list or no match, nothing is saved and neither runs.
    /// </summary>
    public static void RemoveSavedNewGunData(uint gunID, System.Action removedCallBack = null) {
        uint[] newGunList = LoadSavedNewRewardData(DefsReward.RewardType.GUN);
        if (newGunList != null) {
            List<uint> newGunArr = new List<uint>(newGunList);
            if (newGunArr != null && newGunArr.Count > 0) {
                int idx = -1;
                for (int i = 0; i < newGunArr.Count; ++i) {
                    if (newGunArr[i] == gunID) {
                        idx = i;
                        break;
                    }
                }
                if (idx != -1) {
                    newGunArr.RemoveAt(idx);
                    GameDataManager.SaveGameData("NewGun", newGunArr.ToArray());

                    RadioStation.CompanyNewGunSaved();
                    if (removedCallBack != null) {
                        removedCallBack();
                    }
                }
            }
        }
    }

}
