/*
 * Displays one character stat and animates its rise when the same character is shown again with
 * new values. SetCharacterStat writes a master-data value and records only the master id.
 * SetCharacterInfo checks the stored info and id, then either redraws directly or loads from/to
 * values and starts the base class's effect.
 */
using UnityEngine;
using MasterData;

public class CharacterAddStatEffect : LevelUpAddStatEffect
{
    public CharacterStatType    statType;

    WASObject_CharacterInfo     _prevCharInfo           = null;
    uint                        _prevCharacterMasterID  = 0;


    /// <summary>
    /// Clearing both remembered values makes the next SetCharacterInfo call redraw without
    /// animation.
    /// </summary>
    public void Init()
    {
        _prevCharInfo = null;
        _prevCharacterMasterID = 0;
    }

    public void SetCharacterStat(MasterCharacterInfo masterCharacter)
    {
        _EndLevelUpEffect();

        labelValue.text = _GetFormattedString(masterCharacter.GetCharacterStat(statType));

        _prevCharacterMasterID = masterCharacter.CharacterID;
    }

    public void SetCharacterInfo(WASObject_CharacterInfo characterInfo)
    {
        // A null remembered info, as after Init, or a different master id forces a direct redraw
        // even when the stored id matches.
        if( _prevCharInfo == null || _prevCharacterMasterID != characterInfo.character_master_id )
        {
            _EndLevelUpEffect();
            
            labelValue.text = _BuildAddStatString(characterInfo.GetBaseStat(statType), characterInfo.GetAddedStat(statType));
        }
        else if (_prevCharInfo != characterInfo)
        {
            _fromValue = _prevCharInfo.GetBaseStat(statType);
            _toValue = characterInfo.GetBaseStat(statType);

            _fromAddedValue = _prevCharInfo.GetAddedStat(statType);
            _toAddedValue = characterInfo.GetAddedStat(statType);

            _StartLevelUpEffect();
        }

        // Both the object and its master id are stored, so the next call can tell a new character
        // from new stats for the same one.
        _prevCharInfo = characterInfo;
        _prevCharacterMasterID = characterInfo.character_master_id;
    }
}
