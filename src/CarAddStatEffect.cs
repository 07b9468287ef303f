/*
 * Shows one car stat on the inherited label and animates level-ups. SetCharInfo compares each car
 * info with the one from its previous call. Another car master id redraws the label directly,
 * while a different object for the same car hands the old and new stats to the base class effect.
 */
using MasterData;
using UnityEngine;

public class CarAddStatEffect : LevelUpAddStatEffect
{
    public CarStatType  statType;

    WAS_CarInfo         _prevCarInfo = null;
    WAS_CarInfo         _curCarInfo  = null;

    public override void OnDisable()
    {
        base.OnDisable();
        _prevCarInfo = null;
        _curCarInfo = null;
    }

    public void SetCarStat(float value)
    {
        _EndLevelUpEffect();

        labelValue.text = _GetFormattedString(value);
    }

    public void SetCharInfo(WAS_CarInfo carInfo)
    {
        _curCarInfo = carInfo;

        if (_curCarInfo != null)
        {
            // A first call, or a switch to another car, has nothing to animate from, so the label
            // jumps straight to the new base and bonus values.
            if( _prevCarInfo == null || _prevCarInfo.car_master_id != _curCarInfo.car_master_id )
            {
                _EndLevelUpEffect();

                labelValue.text = _BuildAddStatString(carInfo.GetBaseStatForUI(statType), carInfo.GetAddedStatForUI(statType));
            }
            else if (_curCarInfo != _prevCarInfo)
            {
                _fromValue = _prevCarInfo.GetBaseStatForUI(statType);
                _toValue = _curCarInfo.GetBaseStatForUI(statType);

                _fromAddedValue = _prevCarInfo.GetAddedStatForUI(statType);
                _toAddedValue = _curCarInfo.GetAddedStatForUI(statType);

                _StartLevelUpEffect();
            }
        }

        // A null info skips every display change but still clears the remembered info, so the next
        // non-null call redraws without animation.
        _prevCarInfo = _curCarInfo;
    }
}
