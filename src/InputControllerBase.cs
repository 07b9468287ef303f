/*
 * Base MonoBehaviour for shooter input controllers: it holds the controlled shooter and provides
 * empty virtual hooks for the battle lifecycle, guns, stance, zoom, charging and skills, which
 * subclasses fill in. Each frame, Update runs LookAtTarget and, unless the owner is crouched,
 * UpdateAim, but only while a shooter is set and not dead. CheckAdditionalBattleEvent uses the
 * timing fields that subclasses share. During a duel it records the car's HP and, at most once per
 * aim-sync term, sends the aim point as a position on the target's bullet board.
 */
using UnityEngine;

public class InputControllerBase : MonoBehaviour
{
    /// <summary>
    /// Starts false; UserInputController sets it true at battle start, and the AI, friendly and
    /// user controllers all clear it at battle end.
    /// </summary>
    public bool inputControll = false;

    protected float lastAimDirectionSyncTime;
    /// <summary>
    /// The aim sync term is 0.2 s when the caller asks for the minimum term and 0.25 s otherwise.
    /// </summary>
    protected const float MIN_AIM_DIRECTION_SYNC_TERM = 0.2f;
    protected const float MAX_AIM_DIRECTION_SYNC_TERM = 0.25f;

    protected float lastHPSyncTime;
    /// <summary>
    /// The HP sync term is 1 s for the minimum and 2 s otherwise, chosen by checkMinTerm.
    /// </summary>
    protected const float MIN_HP_SYNC_TERM = 1.0f;
    protected const float MAX_HP_SYNC_TERM = 2.0f;
    /// <summary>
    /// Car HP from the previous CheckAdditionalBattleEvent call; it starts at 0.
    /// </summary>
    protected float preCarHP;
    
    protected ShooterBase Owner;

    public virtual void SetControlledShooter(ShooterBase shooter, bool updateUI)
    {
        // Pairs the two objects: the controller stores the shooter, and a non-null shooter gets
        // this controller as its inputController.
        Owner = shooter;
        if(Owner!= null)
            Owner.inputController = this;
    }

    //전투 씬이 로딩된 후
    public virtual void OnLoaded_Battle()
    {

    }

    //전투 시작
    public virtual void OnStart_Battle()
    {

    }

    //전투 종료시 초기화
    public virtual void OnEnd_Battle() 
    {
        // The base end-of-battle hook only logs; it leaves Owner and inputControll unchanged.
        MafiaDebug.Debug.Log("[GameEnd]", "  OnEnd_Battle in InpuControllerBase");
    }

    public virtual void ReloadStart()
    {

    }

    public virtual void ReloadEnd(int count)
    {

    }

    public virtual void ChangeGunStart()
    {

    }

    public virtual void EndChangeGun()
    {

    }

    public virtual void Boom()
    {

    }

    public virtual void FireTrigger()
    {

    }

    public virtual void FireDetrigger()
    {

    }

    public virtual void OnFire()
    { 
        
    }

    public virtual void CrouchPressed()
    {
       
    }

    public virtual void UncrouchPressed()
    {
       
    }

    public virtual void FixedUpdate()
    {
    }

    public virtual void Update()
    {
        // Aiming is skipped entirely when no shooter is set or when its state is DIE.
        if(null != Owner && Owner.shooterCommander.stateData.state != SHOOTER_STATE.DIE)
        {
            LookAtTarget();

            //엎드려 있으면 UpdateAim을 하지 않는다
            if (Owner.crouched == false)
            {
                UpdateAim();
            }
        }
    }

    public virtual void LookAtTarget()
    {

    }
   
    public virtual void UpdateAim()
    {

    }

    public virtual void Zoom(bool enable)
    {
       
    }

    //충전효과
    public virtual void StartCharging(float duration)
    { 
    }

    public virtual void EndCharging()
    { 
    }

    public virtual void CheckAdditionalBattleEvent(bool checkMinTerm)
    {
        MAFIA.Player targetPlayer = null;

        // Only AI-flagged owners with an aim target get past this point, and a target without a
        // player also ends the call.
        if (Owner != null && Owner.AI && Owner.gunManager.aimTarget != null)
        {
            targetPlayer = Owner.gunManager.aimTarget.player;
        }

        if (targetPlayer == null)
            return;

        Unit owner_car = Owner.player.GetUnit(MAFIA.CharType.Car);

        if (null != Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager && Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == MAFIA.BattleState.Duel)
        {
            lastHPSyncTime = Time.time;
            float hpSyncTerm = checkMinTerm ? MIN_HP_SYNC_TERM : MAX_HP_SYNC_TERM;
            if ((Time.time - lastHPSyncTime > hpSyncTerm) || (preCarHP > 0 && owner_car.health.currentHP <= 0))
            {
                lastHPSyncTime = Time.time;
            }
            // preCarHP keeps this call's HP so the next call can detect a drop from above zero to
            // zero or below.
            preCarHP = owner_car.health.currentHP;

            // While crouched, the aim timer is pushed to now, so no aim packet is sent until the
            // owner has stood for longer than the aim term.
            if(Owner.crouched)
                lastAimDirectionSyncTime = Time.time;
            
            // Example: with checkMinTerm true and the last send at 10.0 s, the next send happens
            // on the first call after 10.2 s; with it false, after 10.25 s.
            float aimSyncTerm = checkMinTerm ? MIN_AIM_DIRECTION_SYNC_TERM : MAX_AIM_DIRECTION_SYNC_TERM;
            if (Owner.gunManager.selectedGun != null && (Time.time - lastAimDirectionSyncTime > aimSyncTerm))
            {
                // The hole position stays (0, 0) when the target has no bullet board.
                Vector2 _bulletHolePos = Vector2.zero;

                Ray _ray = new Ray(Owner.gunManager.selectedGun.gunController.GetNowGunMuzzle().position, Owner.gunManager.aimDirection);

                if (targetPlayer.bulletBoard != null)
                {
                    RaycastHit hitData;

                    targetPlayer.bulletBoard.GetComponent<Collider>().Raycast(_ray, out hitData, 100.0f);

                    // The hit point is converted into the board's local space, and its x and y
                    // become the hole position.
                    Vector3 localPoint = targetPlayer.bulletBoard.transform.InverseTransformPoint(hitData.point);

                    _bulletHolePos.x = localPoint.x;
                    _bulletHolePos.y = localPoint.y;
                }

                // Sends the owner and the 2D board position through BattleServerClient, then
                // restarts the aim timer.
                Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendAimDirection(Owner, _bulletHolePos.x, _bulletHolePos.y);

                lastAimDirectionSyncTime = Time.time;
            }
        }
    }

    public virtual void StartSkill(mfSkillBase skill)
    {
    }
}
