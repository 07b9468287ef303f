/*
 * Sensor that keeps a list of enemy units and a current target for a unit AI. InsertTarget skips
 * same-team units by default, along with units whose id is already listed. Each insert or remove
 * flags a pending refresh, which the next Update applies by running the overridable _UpdateTarget
 * hook and caching the squared distance to the first listed unit. When no target is set, GetTarget
 * falls back to a random pick, rebuilding an empty list first from every other team's units.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitAISensor : AISensor{
    protected UnitAI        OwnerUnitAI = null;

    protected Unit          target     = null;
    private bool            needTargetUpdate = false;
    /// <summary>
    /// Stored squared, so a unit 10 away stores 100. It is refreshed only when an update is pending
    /// and the list is non-empty.
    /// </summary>
    public float            targetDistanceSqrMagnitude = 0f;
    public List<Unit>       targets    = new List<Unit>();

    public UnitAISensor(AIBase Owner):base(Owner) {
        OwnerUnitAI = Owner as UnitAI;    
    }

    public override void Init(){ 
    }

    public override void Update(float dt){        
        if( false == needTargetUpdate ) {
            return;
        }
        if( 0 >= this.targets.Count ) {
            return;
        }
        this._UpdateTarget();
        needTargetUpdate = false;
        // Uses targets[0], not the selected target, so the stored distance can belong to a
        // different unit than the one GetTarget returns.
        Vector3 distance = targets[0].transform.position - Owner.AIObj.AI.Body.transform.position;
        targetDistanceSqrMagnitude = distance.sqrMagnitude;
    }

    public virtual Unit      GetTarget                              ()        { 
        if( null == target ) {
            return GetRandomTarget();
        }
        return target; 
    }
    protected virtual
    void    _UpdateTarget                           (){        
    }

    protected
    void    _SortAggroTarget                         (bool select){  
        if( true == select ) {
            target = this.targets[0];       
        }
    }

    /// <summary>
    /// Prefers a SHOOTER-type unit in the STAND state, otherwise takes any other unit, and the last
    /// match of each kind wins. Example: [A standing shooter, B other, C standing shooter] selects
    /// C; [B other, D non-standing shooter] selects D.
    /// </summary>
    protected
    void    _SelectTarget_Temp                      (){
        Unit selectedUnit = null;
        Unit shooterUnit = null;
        Unit tankerUnit = null;
        
        for( int index = 0 ; index < targets.Count ; ++index ) {
            selectedUnit = targets[ index ];
            //if not tanker 
            if( mfTypeConverter.ConvertShooterType( selectedUnit.GetBattleObjectType() ) == MAFIA.SHOOTER_TYPE.SHOOTER && selectedUnit.commander.stateData.state == SHOOTER_STATE.STAND ) {
                shooterUnit = selectedUnit;
                continue;
            } 
            tankerUnit = selectedUnit;
        }
        if( shooterUnit != null ) {
            target = shooterUnit;
        } else {
            target = tankerUnit;
        }
    }

    /// <summary>
    /// Sets the refresh flag and runs the hook at once. The flag stays set, so the next Update with
    /// a non-empty list runs the hook again and refreshes the distance.
    /// </summary>
    public
    Unit     GetAggroTarget                         (){
        this.ReserveUpdateTargets();
        _UpdateTarget();
        return GetTarget();
    }

    public
    void     ReserveUpdateTargets                   (){
        needTargetUpdate = true;
    }

    protected
    void     _SetTarget                             ( Unit targetUnit ){
        target = targetUnit;     
    }

    private
    void    RemakeTargets                           (){
        // Each unit of the returned players goes through InsertTarget, so the team and duplicate
        // filtering still apply.
        List<MAFIA.Player> enemys = Singleton.Singleton<BattlePlayerManager>.Instance.GetOtherPlayers( OwnerUnitAI.OwnerUnit.player.playerInfo.playerData.teamNum, true );
        for( int index = 0 ; index < enemys.Count ; ++index ) {
            enemys[ index ].RunFunctionAllUnit( delegate( Unit unit ) {
                this.InsertTarget( unit );
            } );

        }   
    }

    /// <summary>
    /// Rebuilds the list only when it is empty, then picks a random index. The int Range excludes
    /// its max, so 3 targets give index 0, 1 or 2. With no enemies, the target is cleared and null
    /// is returned.
    /// </summary>
    public
    Unit    GetRandomTarget                         (){
        if( this.targets.Count <= 0 ) {
            RemakeTargets();
        }

        if( this.targets.Count <= 0 ) {
            _SetTarget( null ); 
            return null;
        }
        int randomIndex = UnityEngine.Random.Range( 0, targets.Count );
        _SetTarget( targets[ randomIndex ] );
        return GetTarget();
    }

    /// <summary>
    /// A null player keeps the list and only sets the target. Otherwise the list is cleared and
    /// refilled from that player's units before targetUnit is set, even if targetUnit is not among
    /// them.
    /// </summary>
    public
    void        ResetPlayerTarget                     ( MAFIA.Player targetPlayer, Unit targetUnit ){
        if( null != targetPlayer ) {
            targets.Clear();
            target = null;
        }
            
        for( int index = 0 ; null != targetPlayer && index < targetPlayer.unitList.Count ; ++index ) {
            InsertTarget( targetPlayer.unitList[index] );
        }
        _SetTarget( targetUnit );
    }

    public
    void    InsertTarget                            ( Unit unit, bool exceptMyTeam = true  ){
        if( true == exceptMyTeam && null != unit && OwnerUnitAI.OwnerUnit.player.playerInfo.playerData.teamNum == unit.player.playerInfo.playerData.teamNum ) {   // ignore unit if same team
            return;  
        }
        if( null != unit ) {
            // Duplicates are detected by unit id, not by reference.
            if( false == targets.Exists( delegate( Unit x ){ return x.unitBaseInfo.nUnitId == unit.unitBaseInfo.nUnitId; } ) ) {
                targets.Add( unit );            
            } 
        }
        ReserveUpdateTargets();
    }

    public
    void    RemoveTarget                            ( Unit unit ){
        if( null != unit ) {
            if( true == targets.Exists( delegate( Unit x ){ return x.unitBaseInfo.nUnitId == unit.unitBaseInfo.nUnitId; } ) ) {
                targets.Remove( unit );            
            }
        }
        // Clearing the current target makes the next GetTarget fall back to a random pick.
        if( unit == target ) {
            target = null;

        }
        ReserveUpdateTargets();
    }
    /// <summary>
    /// Makes the first listed SHOOTER-type unit the target. With no such unit, or an empty list,
    /// the target is cleared, so GetTarget makes a random pick and rebuilds the list if it is
    /// empty.
    /// </summary>
    public 
    Unit    GetShooterTarget() {
        if( this.targets.Count <= 0 ) {
            _SetTarget( null );
            return GetTarget();
        }
        for( int index = 0; this.targets.Count > index ; index++ ) {
            if( mfTypeConverter.ConvertShooterType( this.targets[ index ].GetBattleObjectType() ) == MAFIA.SHOOTER_TYPE.SHOOTER ) {
                _SetTarget( this.targets[ index ] );
                return GetTarget();
            }
        }
        _SetTarget( null );
        return GetTarget();
    }
}
