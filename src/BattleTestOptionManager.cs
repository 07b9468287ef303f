/* 전투 시스템에서 디버깅 테스트를 위한 옵션 매니져
 */
using UnityEngine;
using System.Collections.Generic;
using MAFIA;
using Singleton;

/// <summary>
/// Holds battle debug tuning values in a singleton. Each getter returns the stored value only while
/// activate is true, and otherwise returns a fixed fallback, so callers read the same property
/// whether testing is on or off.
/// </summary>
public class BattleTestOptionManager : Singleton.Singleton<BattleTestOptionManager>
{
    /// <summary>
    /// Gates the re-apply step in the activate setter; when this is false, turning activate on
    /// changes no other property.
    /// </summary>
    public bool _testDebug = true;
    public bool _activate;
    private bool _traceBullet = false;
    /// <summary>
    /// Last zone chosen through dist; dist has no getter, so only its own setter reads this.
    /// </summary>
    private TRACK_POSITION_ZONE _dist;
    private float _trackSpeed = 1.0f;
    private float _carMovement = 1.0f;
    private float _carSpeed = 1.0f;
    private bool _shooterAI = true;

    private float _throwSensitive = 1.0f;
    private float _throwFlyTime = 1.0f;

    /// <summary>
    /// Backing values for the aim and recoil properties. They are returned only while activate is
    /// true; otherwise each getter below substitutes its own fixed number, which is not always the
    /// default stored here.
    /// </summary>
    private float _minIncrement = 100f;
    private float _maxIncrement = 120f;
    private float _recoilAngle = 60f;
    private float _maxRecoilRadius = 100f;
    private float _maxSpreadRadius = 100f;
    private float _decrement = 20f;
    private float _deTriggerDecrement = 100f;
    private float _recoilWeight = 3f;
    private float _cameraFollowingRatio = 1.0f;
    private float _recoilSpeed = 100f;

    /// <summary>
    /// Toggled by the space key in BattleTestOption_Aim; nothing in this class reads it.
    /// </summary>
    public bool stopAim;

    public bool activate
    {
        get
        {
            return _activate;
        }
        set
        {
            _activate = value;
            // Reassigning each stored value through its own property pushes carMovement, carSpeed
            // and shooterAI into the live players, because those setters have side effects; the
            // rest only store the same value again. activate is already true at this point, so
            // every setter takes its active branch.
            if (activate && _testDebug)
            {
                traceBullet = _traceBullet;
                trackSpeed = _trackSpeed;
                carMovement = _carMovement;
                carSpeed = _carSpeed;
                shooterAI = _shooterAI;
                throwSensitive = _throwSensitive;
                throwFlyTime = _throwFlyTime;

                MinIncrement = _minIncrement;
                MaxIncrement = _maxIncrement;
                RecoilAngle = _recoilAngle;
                MaxRecoilRadius = _maxRecoilRadius;
                MaxSpreadRadius = _maxSpreadRadius;
                Decrement = _decrement;
                DeTriggerDecrement = _deTriggerDecrement;
                RecoilWeight = _recoilWeight;
                CameraFollowRatio = _cameraFollowingRatio;
            }
        }
    }
    /// <summary>
    /// Write-only. It stores the zone, then, if testing is active and the zone is neither zero nor
    /// NONE, it sends every non-local CarPathRunner to that zone, passing 3 as the second argument.
    /// </summary>
    public TRACK_POSITION_ZONE dist    
	{
        set
        {
            _dist = value;
            // An early return still keeps the stored value in _dist, so the choice is not lost
            // while activate is off.
            if ((activate == false) 
                || ((int)value == 0 )
                || value == TRACK_POSITION_ZONE.NONE)
                return;

            if (GameManager.Instance.carPathManager != null)
            {
                foreach (KeyValuePair<int, CarPathRunner> pair in GameManager.Instance.carPathManager.pathRunners)
                {
                    CarPathRunner runner = pair.Value as CarPathRunner;
                    // The local player's own runner stays where it is; only the other runners
                    // move.
                    if (runner.isLocalPlayer == false)
                        runner.MoveToTrackPosition(_dist, 3);
                }
            }
        }
    }
    /// <summary>
    /// Reads false whenever testing is inactive, whatever the stored flag holds.
    /// </summary>
    public bool traceBullet
    {
        get
        {
            if (!activate)
                return false;
            return _traceBullet;
        }
        set
        {
            _traceBullet = value;
        }
    }
    /// <summary>
    /// Falls back to a neutral 1 while inactive; the setter only stores the value.
    /// </summary>
    public float trackSpeed
    {
        get
        {
            if (!activate)
                return 1f;
            return _trackSpeed;
        }
        set
		{
            _trackSpeed = value;
        }
    }

    public float carMovement
    {
        get
        {
            if (!activate)
                return 1f;
            return _carMovement;
        }
        // Writes straight into every player's graph position maker: the stored value while active,
        // or 2.0 while inactive. The getter reports 1 while inactive, so the two disagree in that
        // state.
        set
        {
            _carMovement = value;
            if (activate)
            {
                Dictionary<int, Player> playerAll = BattlePlayerManager.Instance.GetPlayerAll();
                foreach (KeyValuePair<int, Player> pair in playerAll)
                {
                    // The as cast yields null for any other behaviour type, and the null check
                    // skips those players.
                    TrackGraphPathBehaviour behaviour = pair.Value.tracker.trackBehaviour as TrackGraphPathBehaviour;
                    if (behaviour != null)
                    {
                        behaviour.GetGraphPositionMaker.movement = _carMovement;
                    }
                }
            }
            else
            {
                Dictionary<int, Player> playerAll = BattlePlayerManager.Instance.GetPlayerAll();
                foreach (KeyValuePair<int, Player> pair in playerAll)
                {
                    TrackGraphPathBehaviour behaviour = pair.Value.tracker.trackBehaviour as TrackGraphPathBehaviour;
                    if (behaviour != null)
                    {
                        behaviour.GetGraphPositionMaker.movement = 2.0f;
                    }
                }
            }
        }
    }

    public float carSpeed
    {
        get
        {
            if (!activate)
                return 1f;
            return _carSpeed;
        }
        // Same pattern as carMovement, but it sets speed and restores 1 while inactive.
        set
        {
            _carSpeed = value;
            if (activate)
            {
                Dictionary<int, Player> playerAll = BattlePlayerManager.Instance.GetPlayerAll();
                foreach (KeyValuePair<int, Player> pair in playerAll)
                {
                    TrackGraphPathBehaviour behaviour = pair.Value.tracker.trackBehaviour as TrackGraphPathBehaviour;
                    if (behaviour != null)
                    {
                        behaviour.GetGraphPositionMaker.speed = _carSpeed;
                    }
                }
            }
            else
            {
                Dictionary<int, Player> playerAll = BattlePlayerManager.Instance.GetPlayerAll();
                foreach (KeyValuePair<int, Player> pair in playerAll)
                {
                    TrackGraphPathBehaviour behaviour = pair.Value.tracker.trackBehaviour as TrackGraphPathBehaviour;
                    if (behaviour != null)
                    {
                        behaviour.GetGraphPositionMaker.speed = 1f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Write-only and applied to enemy-team players only. While active it enables or disables every
    /// unit's AI to match the value; while inactive it re-enables them all, so turning testing off
    /// never leaves enemies idle.
    /// </summary>
    public bool shooterAI
    {
        set
        {
            _shooterAI = value;
            if (activate)
            {
                List<Player> players = BattlePlayerManager.Instance.GetPlayers(BATTLE_TEAM.ENEMY);
                for (int i = 0; i < players.Count; i++)
                {
                    foreach (Unit unit in players[i].unitList)
                    {
                        if (unit.AI != null)
                        {
                            unit.AI.Enable(_shooterAI);
                        }
                    }
                }

            }
            else
            {
                List<Player> players = BattlePlayerManager.Instance.GetPlayers(BATTLE_TEAM.ENEMY);
                for (int i = 0; i < players.Count; i++)
                {
                    foreach (Unit unit in players[i].unitList)
                    {
                        if (unit.AI != null)
                        {
                            unit.AI.Enable(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A plain stored value with no side effect; readers see a change on their next get.
    /// </summary>
    public float throwSensitive
    {
        get
        {
            if (!activate)
                return 1f;
            return _throwSensitive;
        }
        set
        {
            _throwSensitive = value;
        }
    }

    public float throwFlyTime
    {
        get
        {
            if (!activate)
                return 1f;
            return _throwFlyTime;
        }
        set {
            _throwFlyTime = value;
        }
    }



    /// <summary>
    /// While inactive the fallbacks are 300 here and 400 for MaxIncrement, far from the stored
    /// defaults of 100 and 120. Toggling activate therefore changes what readers see even if
    /// nothing was edited.
    /// </summary>
    public float MinIncrement
    {
        get
        {
            if (!activate)
            {
                return 300.0f;
            }

            return _minIncrement;
        }
        set
        {
            _minIncrement = value;
        }
    }

    public float MaxIncrement
    {
        get
        {
            if (!activate)
            {
                return 400.0f;

            }

            return _maxIncrement;
        }
        set
        {
            _maxIncrement = value;
        }
    }

    /// <summary>
    /// MaxRecoilRadius, MaxSpreadRadius, RecoilAngle, CameraFollowRatio and RecoilSpeed fall back
    /// to the same numbers as their stored defaults, so for them activate matters only once a value
    /// has been edited.
    /// </summary>
    public float MaxRecoilRadius
    {
        get
        {
            if (!activate)
            {
                return 100f;
            }

            return _maxRecoilRadius;
        }
        set
        {
            _maxRecoilRadius = value;
        }
    }

    public float MaxSpreadRadius
    {
        get
        {
            if (!activate)
            {
                return 100f;
            }

            return _maxSpreadRadius;
        }
        set
        {
            _maxSpreadRadius = value;
        }
    }

    public float RecoilAngle
    {
        get
        {
            if (!activate)
            {
                return 60f;
            }

            return _recoilAngle;
        }
        set
        {
            _recoilAngle = value;
        }
    }

    /// <summary>
    /// Inactive fallback is 500, against a stored default of 20.
    /// </summary>
    public float Decrement
    {
        get
        {
            if (!activate)
            {
                return 500.0f;
            }

            return _decrement;
        }
        set
        {
            _decrement = value;
        }
    }

    /// <summary>
    /// Inactive fallback is 3000, against a stored default of 100.
    /// </summary>
    public float DeTriggerDecrement
    {
        get
        {
            if (!activate)
            {
                return 3000.0f;
            }

            return _deTriggerDecrement;
        }
        set
        {
            _deTriggerDecrement = value;
        }
    }

    /// <summary>
    /// Inactive fallback is 0.4, against a stored default of 3.
    /// </summary>
    public float RecoilWeight
    {
        get
        {
            if (!activate)
            {
                return 0.4f;
            }

            return _recoilWeight;
        }
        set
        {
            _recoilWeight = value;
        }
    }

    public float CameraFollowRatio
    {
        get
        {
            if (!activate)
            {
                return 1f;
            }

            return _cameraFollowingRatio;
        }
        set
        {
            _cameraFollowingRatio = value;
        }
    }

    /// <summary>
    /// Changed only through this setter; the activate setter's re-apply list does not include it.
    /// </summary>
    public float RecoilSpeed
    {
        get
        {
            if (!activate)
            {
                return 100f;
            }

            return _recoilSpeed;
        }
        set
        {
            _recoilSpeed = value;
        }
    }

}
