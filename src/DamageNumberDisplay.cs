/*
 * Battle UI root that spawns pooled damage numbers and car damage-level markers. OnLoadEnd_Battle
 * takes the main game camera and creates a pool for each configured prefab not already pooled.
 * DamageDisplay rounds the damage up, classifies the hit into a car or shooter UI type from its
 * attack and defense types, flashes a critical overlay for the top cases, then spawns the matching
 * number prefab plus a pivot and hands both to DamageNumber. OnEnd_Battle hides the overlays and
 * every spawned child.
 */
using UnityEngine;
using System.Collections.Generic;
using MAFIA;
using Singleton;

/// <summary>
/// Inspector rows pairing a car damage UI type with its number prefab; _SpawnDamageNumber picks the
/// first row whose type matches.
/// </summary>
[System.Serializable]
public class CarDamageNumberType
{
    public CarDamageUIType type;
    public GameObject prefab;
}

/// <summary>
/// Same pairing for shooter and driver hits.
/// </summary>
[System.Serializable]
public class ShooterDamageNumberType
{
    public ShooterDamageUIType type;
    public GameObject prefab;
}

/// <summary>
/// Pairs a car damage level with the marker shown by ShowCarDamageLevelUI.
/// </summary>
[System.Serializable]
public class CarDamageLevelType
{
    public DamagedLevel level;
    public GameObject prefab;
}


public class DamageNumberDisplay : MonoBehaviour
{
    /// <summary>
    /// One pivot is spawned per number and parented to the hit unit as its world anchor.
    /// </summary>
    public GameObject damageNumberPivotPrefab;
    public List<ShooterDamageNumberType> shooterPrefabList;
    public List<CarDamageNumberType> carPrefabList;
    public List<CarDamageLevelType> carDamagePrefabList;

    /// <summary>
    /// Overlays flashed for critical engine hits on cars and critical head hits on shooters.
    /// </summary>
    public GameObject criticalCore;
    public GameObject criticalHead;


    public Camera uiCamera;
    /// <summary>
    /// Stays null until OnLoadEnd_Battle runs, and is passed to every number and marker.
    /// </summary>
    private Camera _ingameWorldCamera;

    void Awake()
    {
        // Hidden from the start so they only appear when a matching hit restarts them.
        criticalCore.SetActive(false);
        criticalHead.SetActive(false);
    }

    public void OnLoadEnd_Battle()
    {
        criticalCore.SetActive(false);
        criticalHead.SetActive(false);

        //넘버 출력용 카메라
        _ingameWorldCamera = Singleton<GameManager>.Instance.cameraManager.MainGameCamera;

        // One settings object is used for all pools and changed between groups: number pools use
        // the constructor values, the pivot pool initSize 20 and increase 2, and damage-level
        // pools initSize 2 and increase 1.
        ObjectPoolData objectData = new ObjectPoolData(20, true, 2);

        for (int i = 0; i < shooterPrefabList.Count; ++i)
        {
            // Null prefabs and prefabs already pooled are skipped, so loading another battle does
            // not make duplicate pools.
            if (null != shooterPrefabList[i].prefab && !Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool(shooterPrefabList[i].prefab))
            {
                Singleton<GameManager>.Instance.inGameUI.CreateUIPool(shooterPrefabList[i].prefab, objectData);
            }
        }

        for (int i = 0; i < carPrefabList.Count; ++i)
        {
            if (null != carPrefabList[i].prefab && !Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool(carPrefabList[i].prefab))
            {
                Singleton<GameManager>.Instance.inGameUI.CreateUIPool(carPrefabList[i].prefab, objectData);
            }
        }

        objectData.initSize = 20;
        objectData.increasementSize = 2;
        if (null != damageNumberPivotPrefab && !Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool(damageNumberPivotPrefab))
        {
            Singleton<GameManager>.Instance.inGameUI.CreateUIPool(damageNumberPivotPrefab, objectData);
        }

        objectData.initSize = 2;
        objectData.increasementSize = 1;
        for (int i = 0; i < carDamagePrefabList.Count; ++i)
        {
            if (null != carDamagePrefabList[i].prefab && !Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool(carDamagePrefabList[i].prefab))
            {
                Singleton<GameManager>.Instance.inGameUI.CreateUIPool(carDamagePrefabList[i].prefab, objectData);
            }
        }
    }
        
    public void OnEnd_Battle()
    {
        criticalCore.SetActive(false);
        criticalHead.SetActive(false);

        // Hides every child, which includes the numbers and markers parented here on spawn.
        for (int i = 0, childCount = transform.childCount; i < childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    private Transform _SpawnDamageNumber(Unit targetUnit, MafiaPacket.DamageTypeUnit damageType)
    {
        if (damageType != null)
        {
            GameObject prefabToInstantiate = null;

            // Cars use the car table; shooters and drivers share the shooter table; other unit
            // types spawn nothing.
            switch (targetUnit.GetBattleObjectType())
            {
                case MAFIA.BATTLE_OBJECT_TYPE.CAR:
                    var carNumberType = carPrefabList.Find(item => item.type == _GetCarDamageUIType(damageType));
                    prefabToInstantiate = carNumberType.prefab;
                    break;
                case MAFIA.BATTLE_OBJECT_TYPE.SHOOTER:
                case MAFIA.BATTLE_OBJECT_TYPE.DRIVER:
                    var shooterNumberType = shooterPrefabList.Find(item => item.type == _GetShooterDamageUIType(damageType));
                    prefabToInstantiate = shooterNumberType.prefab;
                    break;
                default:
                    break;
            }

            if (null != prefabToInstantiate)
            {
                mfObjectPoolElement go = Singleton<mfObjectPoolManager>.Instance.Spawn(prefabToInstantiate);

                // An empty pool returns null and no number is shown.
                if (go == null)
                {
                    return null;
                }

                // Parented under this object so OnEnd_Battle can hide it with the other children.
                go.transform.parent = transform;

                PluginUtil.InitLocalTransform(go.transform);

                return go.transform;
            }
        }

        return null;
    }

    private void _ShowDamageNumber(int damage, Unit OwnerUnit, MafiaPacket.DamageTypeUnit damageType)
    {
        // Zero or negative damage and a missing damage type show nothing, not even an overlay.
        if (damage <= 0 || damageType == null)
        {
            return;
        }

        switch (OwnerUnit.GetBattleObjectType())
        {
            case MAFIA.BATTLE_OBJECT_TYPE.CAR:
                // A car overlay shows only for hits classified as CriticalEngine.
                if (_GetCarDamageUIType(damageType) == CarDamageUIType.CriticalEngine)
                {
                    // Turned off first when already on, so SetActive(true) fires OnEnable again
                    // and the overlay restarts for a repeated hit.
                    if (criticalCore.activeSelf == true)
                    {
                        criticalCore.SetActive(false);
                    }

                    criticalCore.SetActive(true);
                }
                break;
            // Drivers have no case here, so they never flash the head overlay, though their
            // numbers still use the shooter table.
            case MAFIA.BATTLE_OBJECT_TYPE.SHOOTER:
                if (_GetShooterDamageUIType(damageType) == ShooterDamageUIType.CriticalHead)
                {
                    if (criticalHead.activeSelf == true)
                    {
                        criticalHead.SetActive(false);
                    }

                    criticalHead.SetActive(true);
                }
                break;
        }
        
        // The number is spawned first; a pivot is taken only when a number came back.
        Transform numberDisplayTransform = _SpawnDamageNumber(OwnerUnit, damageType);

        if (null != numberDisplayTransform)
        {
            mfObjectPoolElement pivotElement = Singleton<mfObjectPoolManager>.Instance.Spawn(damageNumberPivotPrefab);

            if (null != pivotElement)
            {

                DamageNumber number = numberDisplayTransform.GetComponent<DamageNumber>();
                // The number takes the pivot and parents it to the unit, with this object's UI
                // camera and the battle's world camera.
                number.SetDamageNumber(damage, OwnerUnit, uiCamera, _ingameWorldCamera, damageType, pivotElement);
            }
        }
    }

    public void DamageDisplay(float damage, Unit ownerUnit, MafiaPacket.DamageTypeUnit damageType)
    {
        // Rounds up, so 0.2 shows as 1, while 0 or -0.5 becomes 0 and shows nothing.
        int RoundDamage = Mathf.CeilToInt(damage);

        if (RoundDamage <= 0)
        {
            return;
        }
        _ShowDamageNumber(RoundDamage, ownerUnit, damageType);
    }

    public void ShowCarDamageLevelUI(Transform target, DamagedLevel level)
    {
        // Finds the first row with this level; with no row nothing is shown.
        CarDamageLevelType damageLevelType = carDamagePrefabList.Find(x => x.level == level);

        if (damageLevelType != null)
        {
            mfObjectPoolElement UI = Singleton<mfObjectPoolManager>.Instance.Spawn(damageLevelType.prefab);

            if (UI != null)
            {
                // Parenting keeps the world pose, so the local transform is reset after it.
                UI.transform.parent = transform;             
                PluginUtil.InitLocalTransform(UI.transform);
                // The marker returns to its pool after 2 seconds.
                UI.Despawn(2.0f);

                World2ScreenUI ui2d = UI.GetComponent<World2ScreenUI>();
                // Follows the given target using the UI and world cameras.
                ui2d.SetUIData(uiCamera, _ingameWorldCamera, target);
            }
        }
    }

    private CarDamageUIType _GetCarDamageUIType(MafiaPacket.DamageTypeUnit damageType)
    {
        bool isCritical = false;
        bool isEngineAttack = false;

        // Critical attack and engine defense combine: both gives CriticalEngine, only critical
        // gives Critical, only engine gives Engine, neither gives Normal.
        if (damageType.attack_type == (int)MafiaPacket.AttackTypeEnum.AtkCritical)
        {
            isCritical = true;
        }

        if (damageType.defense_type == (int)MafiaPacket.DefenseTypeEnum.DefCarEngine)
        {
            isEngineAttack = true;
        }

        if (isCritical && isEngineAttack)
        {
            return CarDamageUIType.CriticalEngine;
        }
        else if (isCritical)
        {
            return CarDamageUIType.Critical;
        }
        else if (isEngineAttack)
        {
            return CarDamageUIType.Engine;
        }
        else
        {
            return CarDamageUIType.Normal;
        }
    }

    private ShooterDamageUIType _GetShooterDamageUIType(MafiaPacket.DamageTypeUnit damageType)
    {
        // Zero attack and zero defense type is read as Dot before any other test, so it never
        // counts as Normal.
        if (damageType.attack_type == 0 &&
            damageType.defense_type == 0)
        {
            return ShooterDamageUIType.Dot;
        }

        bool isCritical = false;
        bool isHeadshot = false;

        if (damageType.attack_type == (int)MafiaPacket.AttackTypeEnum.AtkCritical)
        {
            isCritical = true;
        }

        // A head defense type marks a headshot, combined with critical like the car case: both
        // gives CriticalHead.
        if (damageType.defense_type == (int)MafiaPacket.DefenseTypeEnum.DefShooterHead)
        {
            isHeadshot = true;
        }

        if (isCritical && isHeadshot)
        {
            return ShooterDamageUIType.CriticalHead;
        }
        else if (isCritical)
        {
            return ShooterDamageUIType.Critical;
        }
        else if (isHeadshot)
        {
            return ShooterDamageUIType.Head;
        }
        else
        {
            return ShooterDamageUIType.Normal;
        }
    }
}
