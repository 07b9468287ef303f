/*
 * Shows target and special-target markers above a player's main shooter, at the shooter's
 * horizontal position and at its head bone's height plus an offset. Init decides once whether the
 * markers may render: only for uncontrolled AI players not spawned as users, and only in PVE.
 * Select calls made before OnStartBattle only record the requested state, and OnStartBattle
 * applies it. After that, each select call shows or hides a marker immediately. Enabled markers
 * are parented to the shooter, disabled ones return under this object, and Update repositions
 * enabled markers every frame.
 */
using UnityEngine;

public class PlayerFocusUI : MonoBehaviour
{
    public MAFIA.Player OwnerPlayer;
    public ShooterBase OwnerShooter;

    /// <summary>
    /// uiParentY supplies the marker height from the head bone, and uiParentXZ supplies the
    /// horizontal position from the shooter transform.
    /// </summary>
    private Transform uiParentY;
    private Transform uiParentXZ;

    public GameObject targetMarker;
    public GameObject specialTargetMarker;
    public float targetMakerHeight = 0.2f;
    public float specialTargetMarkerHeight = 0.3f;

    private bool _activateTarget = false;
    private bool _activateSpecial = false;
    private bool _canRender = false;
    private bool _ready = false;

    public void Init(MAFIA.Player player)
    {
        OwnerPlayer = player;
        OwnerShooter = OwnerPlayer.GetMainShooter();

        uiParentY = OwnerShooter.mafiaAnimator.headBone;
        uiParentXZ = OwnerShooter.transform;

        // All four must hold: not a controlled target, an AI user type, and a spawn type other
        // than User or User_dressup.
        if (!OwnerPlayer.playerInfo.playerData.controlledTarget
            && OwnerPlayer.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.AI
            && OwnerPlayer.playerInfo.playerData.spawnType != MafiaPacket.SpawnTypeEnum.User
            && OwnerPlayer.playerInfo.playerData.spawnType != MafiaPacket.SpawnTypeEnum.User_dressup)
        {
            _canRender = true;
        }

        // Outside PVE this overrides the result above.
        if (!Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.IsPVE())
            _canRender = false;

        // Markers are hidden here only when rendering is allowed; otherwise they stay as they are
        // until a select call after OnStartBattle hides them.
        if (_canRender)
        {
            if (targetMarker != null)
                targetMarker.SetActive(false);

            if (specialTargetMarker != null)
                specialTargetMarker.SetActive(false);
        }
    }

    public void OnStartBattle()
    {
        _ready = true;
        SelectTarget(_activateTarget);
        SelectSpecialTarget(_activateSpecial);
    }

    public void EnableAll(bool enable)
    {
        SelectTarget(enable);
        SelectSpecialTarget(enable);
    }

    public void SelectTarget(bool enable)
    {
        // Forcing enable to false means a marker that may not render is always hidden and
        // reparented here, whatever the caller asked for.
        if (_canRender == false)
            enable = false;

        // Before OnStartBattle the active state is left alone, but parenting and _activateTarget
        // still update.
        if (targetMarker != null && _ready)
            targetMarker.SetActive(enable);
        
        if (targetMarker != null && enable)
        {
            targetMarker.transform.parent = uiParentXZ;
            targetMarker.transform.InitLocalTransform();
        }
        else if (targetMarker != null)
        {
            targetMarker.transform.parent = this.transform;
            targetMarker.transform.InitLocalTransform();
        }

        _activateTarget = enable;
    }

    public void SelectSpecialTarget(bool enable)
    {
        if (_canRender == false)
            enable = false;

        if (specialTargetMarker != null && _ready)
            specialTargetMarker.SetActive(enable);
        
        if (specialTargetMarker != null && enable)
        {
            specialTargetMarker.transform.parent = uiParentXZ;
            specialTargetMarker.transform.InitLocalTransform();
        }
        else if (specialTargetMarker != null)
        {
            specialTargetMarker.transform.parent = this.transform;
            specialTargetMarker.transform.InitLocalTransform();
        }

        _activateSpecial = enable;
    }

    void Update()
    {            
        if (_activateTarget && targetMarker != null)
        {
            // Example: with the head bone at y 1.6 and targetMakerHeight 0.2, the marker sits at y
            // 1.8, directly over the shooter's x and z.
            targetMarker.transform.position = new Vector3(uiParentXZ.transform.position.x, uiParentY.transform.position.y + targetMakerHeight, uiParentXZ.transform.position.z);
        }

        if (_activateSpecial && specialTargetMarker != null)
        {
            specialTargetMarker.transform.position = new Vector3(uiParentXZ.transform.position.x, uiParentY.transform.position.y + specialTargetMarkerHeight, uiParentXZ.transform.position.z);
        }
    }
}
