/*
 * Holds the costume state of the character on display: the character ID and the head and body
 * costume IDs. It pushes these to the character stand after each change and refreshes the costume
 * grid. It also keeps the list of costume IDs still flagged as new. That list is loaded when the
 * component is enabled and saved on disable, pause and quit, so flags cleared during a visit are
 * kept.
 */
using System;
using MasterData;
using UnityEngine;
using System.Collections.Generic;

public class CharacterCostume : MonoBehaviour {
    public CharacterCostumeGrid costumeGrid;

    [HideInInspector]
    public CharacterStand characterStand;

    uint _characterID;
    uint _headCostumeID;
    uint _bodyCostumeID;

    /// <summary>
    /// Stays null until OnEnable loads it, and IsNewCustume and RemoveNewCostume rely on that load.
    /// </summary>
    List<uint> _newCostumeSavedData;

    public void SetCharacter(MasterData.WASObject_CharacterInfo characterInfo)
    {
        _characterID = characterInfo.character_master_id;
        _headCostumeID = characterInfo.head_costume_master_id;
        _bodyCostumeID = characterInfo.body_costume_master_id;
        characterStand.SetCostumeCharacter(_characterID, _headCostumeID, _bodyCostumeID);
    }

    public void UpdateCostumeList()
    {
        costumeGrid.UpdateCostumeList(_characterID);
    }

    public void UpdateCharacter(MasterData.WASObject_CharacterInfo characterInfo)
    {
        _characterID = characterInfo.character_master_id;
        costumeGrid.UpdateCostumeList(_characterID);
        _headCostumeID = characterInfo.head_costume_master_id;
        _bodyCostumeID = characterInfo.body_costume_master_id;
        characterStand.SetCostumeCharacter(_characterID, _headCostumeID, _bodyCostumeID);
    }

    /// <summary>
    /// Overload that takes only a character ID. It leaves the stored costume IDs unchanged and sets
    /// the stand from the ID alone.
    /// </summary>
    public void SetCharacter(uint characterID)
    {
        _characterID = characterID;
        characterStand.SetCostumeCharacter(_characterID);
    }

    public void SelectCostume(uint costumeID, DefsCostume.COSTUME_AVATA_TYPE costumeType)
    {
        // Any costume type other than Head is stored as the body costume.
        if(costumeType == DefsCostume.COSTUME_AVATA_TYPE.Head)
        {
            _headCostumeID = costumeID;
        }
        else
        {
            _bodyCostumeID = costumeID;
        }

        characterStand.SetCostumeCharacter(_characterID, _headCostumeID, _bodyCostumeID);
    }

    void OnEnable()
    {
        _LoadNewCostumeData();
    }

    void OnDisable()
    {
        _SaveNewCostumeData();
    }

    void OnApplicationQuit()
    {
        _SaveNewCostumeData();
    }

    void OnApplicationPause()
    {
        _SaveNewCostumeData();
    }

    void _LoadNewCostumeData()
    {
        uint[] data = SLUD.LoadSavedNewRewardData(DefsReward.RewardType.COSTUME);

        if (data != null)
        {
            // The saved array is copied into a list so IDs can be removed as costumes are seen.
            _newCostumeSavedData = new List<uint>(data);
        }
        else
        {
            _newCostumeSavedData = new List<uint>();
        }
    }

    void _SaveNewCostumeData()
    {
        GameDataManager.SaveGameData("NewCostume", _newCostumeSavedData.ToArray(), false);
    }

    public bool IsNewCustume(uint costumeID)
    {
        return _newCostumeSavedData.Contains(costumeID);
    }

    public void RemoveNewCostume(uint costumeID)
    {
        // Removing an ID that is not in the list does nothing, so calling this twice has no
        // further effect.
        _newCostumeSavedData.Remove(costumeID);
    }
}
