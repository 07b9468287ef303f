/*
 * Pooled floating damage number. SetDamageNumber, which acts only during a Duel, parents a pooled
 * pivot to the hit unit and places it at the head bone, at the unit's origin, or at the packet's
 * local offset, then starts one of two coroutines delayed by shot_time in real seconds. Fixed
 * shows the text at offset for duration seconds; PopOut launches it upward at a random tilt and
 * lets it fall. Both end in DeactiveSelef, which despawns the pivot and this object; OnDisable
 * cancels any pending invoke and the PopOut coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MAFIA;
using MafiaPacket;
using Singleton;

public class DamageNumber : World2ScreenUI
{
    public TextMesh textMesh;
    public AnimationType type;

    /// <summary>
    /// Kept so the coroutines, started later, can reach the unit and pivot.
    /// </summary>
    private Unit _targetUnit;
    private mfObjectPoolElement _pivotElement;
    // PopOut third Variable (뽑히는 방향)
    public float directionAngle = 45.0f;

    // PopOut second Variable (뽑히는 힘)
    public float force = 10.0f;

    // PopOut first Variable (뽑히는 힘의 지속 시간)
    public float duration = 1.0f;

    /// <summary>
    /// Local offset of the text from the pivot's screen position.
    /// </summary>
    public Vector3 offset = Vector3.zero; //pivot으로부터 떨어지는 정도

    public enum AnimationType
    {
        Fixed,
        PopOut,
    }

    public void OnDisable()
    {
        // Stopped by name because the coroutines are started by name; Unity's
        // StopCoroutine(string) only stops coroutines started that way.
        CancelInvoke("DeactiveSelef");
        StopCoroutine("_CoroutinePopOut");
    }

    public void SetDamageNumber(int damage, Unit ownerUnit, Camera uiCamera, Camera worldCamera, DamageTypeUnit damageType, mfObjectPoolElement pivotElement)
    {
        // Outside a Duel nothing is set up and no coroutine starts.
        if (Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState != MAFIA.BattleState.Duel)
        {
            return;
        }

        _UICamera = uiCamera;
        _worldCamera = worldCamera;
        _targetUnit = ownerUnit;
        _pivotElement = pivotElement;
        // Hidden until the delay has passed; the text is set now so it is ready when shown.
        textMesh.gameObject.SetActive(false);
        textMesh.text = damage.ToString();


        pivotElement.transform.parent = _targetUnit.transform; // 타겟의 자식으로 설정.
        // Resets the pivot's local transform after parenting, so it starts at the unit's origin.
        PluginUtil.InitLocalTransform(pivotElement.transform);

        MafiaDebug.Debug.Log("[ShotTime]", "Shot time : " + damageType.shot_time);

        // All-zero target coordinates mean the packet gave no hit point, so the pivot goes to a
        // default anchor for the unit type.
        if (damageType.target_x == 0 && damageType.target_y == 0 && damageType.target_z == 0)
        {
            switch (_targetUnit.GetBattleObjectType())
            {
                case MAFIA.BATTLE_OBJECT_TYPE.DRIVER:
                case MAFIA.BATTLE_OBJECT_TYPE.SHOOTER:
                    {
                        // Shooters and drivers anchor at the head bone; other units anchor at
                        // their origin.
                        ShooterBase shooter = _targetUnit as ShooterBase;

                        pivotElement.transform.position = shooter.mafiaAnimator.headBone.transform.position;
                    }
                    break;
                default:
                    pivotElement.transform.position = _targetUnit.transform.position;
                    break;
            }
        }
        else
        {
            // A non-zero target is applied as a local position, so it is relative to the unit the
            // pivot was just parented to.
            _pivotElement.transform.localPosition = new Vector3(damageType.target_x, damageType.target_y, damageType.target_z);
        }

        // Every type other than PopOut uses the fixed display.
        switch (type)
        {
            case AnimationType.PopOut:
                StartCoroutine("_CoroutinePopOut", damageType.shot_time);
                break;
            default:
                StartCoroutine("_CoroutineAcivate", damageType.shot_time);
                break;
        }
    }

    IEnumerator _CoroutinePopOut(float delay)
    {

        // WaitForSecondsRealtime ignores Time.timeScale, so the delay holds even in slow motion or
        // pause.
        if (delay > 0.0f)
        {
            yield return new WaitForSecondsRealtime(delay);
        }

        textMesh.gameObject.SetActive(true);

        // Assigned to the inherited target field before positioning, so the base class follows the
        // pivot.
        _targetTransfrom = _pivotElement.transform;

        _SetUIPosition(_UICamera, _worldCamera, _targetTransfrom);
        PluginUtil.InitLocalTransform(textMesh.transform);
        textMesh.transform.localPosition = offset;

        // Force points straight up, then is turned about Z by a random angle in ±directionAngle;
        // with 45 the number leaves anywhere within 45 degrees either side of vertical.
        Vector3 direction = new Vector3(0.0f, force, 0.0f);
        direction = Quaternion.Euler(0.0f, 0.0f, Random.Range(-directionAngle, directionAngle)) * direction;

        Vector3 gravity = new Vector3(0.0f, -40.0f, 0.0f);

        Vector3 speed = direction;

        float time = 0.0f;

        // Each frame moves the text by speed times unscaled frame time and then adds the gravity
        // vector to speed, so it rises and then falls.
        while (time <= duration)
        {
            textMesh.transform.localPosition += speed * Time.unscaledDeltaTime;
            speed += gravity;
            time += Time.deltaTime;
            yield return null;
        }

        DeactiveSelef();
    }


    IEnumerator _CoroutineAcivate(float delay)
    {

        if (delay > 0.0f)
        {
            yield return new WaitForSecondsRealtime(delay);
        }

        textMesh.gameObject.SetActive(true);

        _targetTransfrom = _pivotElement.transform;

        _SetUIPosition(_UICamera, _worldCamera, _targetTransfrom);
        PluginUtil.InitLocalTransform(textMesh.transform);
        textMesh.transform.localPosition = offset;

        // Waits duration seconds in real time, not scaled time.
        yield return new WaitForSecondsRealtime(duration);

        DeactiveSelef();
    }

    void DeactiveSelef()
    {
        // Pivot and number each go back to their own pool; either may be missing, so both are
        // checked.
        if(null != _pivotElement)
        {
            _pivotElement.Despawn();
        }

        mfObjectPoolElement pool = this.gameObject.GetComponent<mfObjectPoolElement>();
        if(null != pool)
        {
            pool.Despawn();
        }    
    }
}
