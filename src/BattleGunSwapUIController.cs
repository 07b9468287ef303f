/*
 * Animates the two gun slot icons of the swap button and shows the front gun's name. SetShooter
 * registers this UI with the shooter's gun manager, records both slots' start positions, loads
 * both icons, and disables the swap button when slot 2 is empty. ChangeStart tweens the front slot
 * to the back position at 0.8 scale and the back slot to the front. It also starts an alpha
 * coroutine and swaps the front/back references at once. ChangeEnd then reassigns sprite depths
 * and shows the new front gun's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BattleGunSwapUIController : MonoBehaviour
{
    #region InGame ReadyState
    public UIButton swapButton;
    public float swappingSpeed = 1.0f;
    public UITexture gun1;
    public UITexture gun2;
    public UISprite slot1;
    public UISprite slot2;
    public UILabel gunName;

    
    public float backSlotAlpha = 0.2f;
    Shooter _owner;

    /// <summary>
    /// These slot positions are captured once at init, and the swap tweens move the slots between
    /// them.
    /// </summary>
    Vector3 _front;
    Vector3 _back;
    UISprite _frontSlot;
    UISprite _backSlot;
    UIBasicSprite[] _frontSprites;
    UIBasicSprite[] _backSprites;

    /// <summary>
    /// Holds the running alpha coroutine, so a new swap can stop the previous one and OnDisable can
    /// finish it.
    /// </summary>
    System.Collections.IEnumerator _changeSlotAlpha = null;

    /// <summary>
    /// Shared tween options for every swap tween: easeOutBack easing and estimated time.
    /// </summary>
    System.Collections.Hashtable _optional;

    void OnDisable()
    {
        if(null != _changeSlotAlpha)
        { 
            if(_changeSlotAlpha.MoveNext())
            {
                // After ChangeStart has swapped the references, _frontSlot is the slot that moved
                // forward, so it is given full alpha.
                _frontSlot.alpha = 1f;
                _backSlot.alpha = backSlotAlpha;
            }
        }
    }

    void _InitSlot()
    {
        _front = slot1.transform.localPosition;
        _back = slot2.transform.localPosition;
        
        _frontSlot = slot1;
        _backSlot = slot2;

        _frontSprites = _frontSlot.GetComponentsInChildren<UIBasicSprite>();
        _backSprites = _backSlot.GetComponentsInChildren<UIBasicSprite>();

        for(int i =0; i < _backSprites.Length; i++)
        {
            // Back sprites get depths counting up from -10, e.g. three sprites get -10, -9 and -8,
            // so they sit below the front sprites' 0-based depths.
            _backSprites[i].depth = i - 10;
        }

        _optional = new System.Collections.Hashtable();

        _optional.Add("ease", LeanTweenType.easeOutBack);
        _optional.Add("useEstimatedTime", true);
    }

    /// <summary>
    /// Must run before ChangeStart or ChangeEnd, since it fills the slot, sprite and option fields
    /// they use.
    /// </summary>
    public void SetShooter(Shooter shooter)
    {
        _owner = shooter;
        _owner.gunManager.SetGunSwapUI(this);

        _InitSlot();
        _SetGunIcons();
        _UpdateSlot(GunSlot.Slot1);
    }

    /// <summary>
    /// 건들 교체 시작
    /// </summary>
    public void ChangeStart()
    {
        if (null != _frontSlot)
        {
            LeanTween.cancel(_frontSlot.gameObject);
            LeanTween.moveLocal(_frontSlot.gameObject, _back, swappingSpeed, _optional);
            LeanTween.scale(_frontSlot.gameObject, Vector3.one * 0.8f, swappingSpeed, _optional);
        }

        if (null != _backSlot)
        {
            LeanTween.cancel(_backSlot.gameObject);
            LeanTween.moveLocal(_backSlot.gameObject, _front, swappingSpeed, _optional);
            LeanTween.scale(_backSlot.gameObject, Vector3.one, swappingSpeed, _optional);
        }
        
        if(null != _frontSlot && null != _backSlot)
        { 
            if(null != _changeSlotAlpha)
            {
                StopCoroutine(_changeSlotAlpha);
            }

            _changeSlotAlpha = _Coroutine_ChangeSlotAlpha(_frontSlot, _backSlot, backSlotAlpha, 1f, swappingSpeed);
            StartCoroutine(_changeSlotAlpha);
        }


        // The references swap right away, before the tweens finish, so ChangeEnd's depth pass
        // treats the slot moving forward as the front.
        UISprite tempSlot = _frontSlot;
        _frontSlot = _backSlot;
        _backSlot = tempSlot;

        UIBasicSprite[] tempSprites = _frontSprites;
        _frontSprites = _backSprites;
        _backSprites = tempSprites;
    }

    System.Collections.IEnumerator _Coroutine_ChangeSlotAlpha(UISprite front, UISprite back, float fAlpha, float bAlpha, float duration)
    {
        // Speed is the alpha change per second, e.g. a duration of 0.5 gives 2 per second, and the
        // loop ends after duration seconds of frame time.
        float speed = 1f / duration;

        float passedTime = 0f;
        float ratio = 0f;

        while(passedTime < duration)
        {
            passedTime += Time.deltaTime;
            ratio = Mathf.Clamp01(passedTime / duration);

            front.alpha += speed * Time.deltaTime;
            front.alpha = Mathf.Min(front.alpha, fAlpha);

            back.alpha -= speed * Time.deltaTime;
            back.alpha = Mathf.Max(back.alpha, bAlpha);


            yield return null;
        }
    }

    /// <summary>
    /// 건들 교체 끝지점
    /// </summary>
    /// <param name="slot">본교체후 앞으로 오게되는 건슬롯</param>
    public void ChangeEnd(GunSlot slot)
    {
        // The new front sprites get depths 0, 1, 2 and so on, and the new back ones count up from
        // -10, so the front slot draws on top.
        for (int i = 0; i < _frontSprites.Length; i++)
        {
            _frontSprites[i].depth = i;
        }

        for (int i = 0; i < _backSprites.Length; i++)
        {
            _backSprites[i].depth = i - 10;
        }

        _UpdateSlot(slot);
    }

    // UI를 표시함
    void _UpdateSlot(GunSlot frontSlot)
    {
        GunBase gun = _owner.gunManager.GetGun(frontSlot);

        // An empty slot leaves the previous name on screen.
        if (gun == null)
        {
            return;
        }

        MasterData.MasterGunInfo gunInfo = CSVManager.Instance.gunTable.GetInfo( gun.gunInfo.ID );

        if (gunInfo != null)
            gunName.text = gunInfo.GetLocalName();
    }

    void _SetGunIcons()
    {
        GunBase gun;

        gun = _owner.gunManager.GetGun(GunSlot.Slot1);
        // The swap button is enabled by default and disabled only when slot 2 has no gun; an empty
        // slot 1 does not disable it.
        swapButton.isEnabled = true;
        if (null != gun)
        {
            MasterData.MasterGunInfo gunInfo = CSVManager.Instance.gunTable.GetInfo(gun.gunInfo.ID);

            // An icon loads only when its name is non-empty; otherwise the texture stays as it
            // was.
            if (gunInfo != null && gunInfo.Icon != null && gunInfo.Icon.Length > 0)
                gun1.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(gunInfo.Icon_AssetBundleName, gunInfo.Icon, LoadedAssetType.Unit);
        }

        gun = _owner.gunManager.GetGun(GunSlot.Slot2);
        if (null != gun)
        {
            MasterData.MasterGunInfo gunInfo = CSVManager.Instance.gunTable.GetInfo(gun.gunInfo.ID);
            if (gunInfo != null && gunInfo.Icon != null && gunInfo.Icon.Length > 0)
                gun2.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(gunInfo.Icon_AssetBundleName, gunInfo.Icon, LoadedAssetType.Unit);
        }
        else
        {
            swapButton.isEnabled = false;
        }
    }
    #endregion InGame ReadyState


    public void ShowUI(bool show)
    {
        // Hiding the widget also triggers OnDisable, which settles any running alpha fade.
        gameObject.SetActive(show);
    }
}
