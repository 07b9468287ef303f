/*
 * Shows one status effect's localized short description and icon, and keeps the effect ID and a
 * completion callback; End hands this instance back through that callback so its owner can release
 * it and show the next queued description.
 */
using UnityEngine;
using System;
using MafiaDebug;
using Singleton;
using Debug = MafiaDebug.Debug;

public class BaseStatusEffectDesc : MonoBehaviour
{
    public UITexture iconTexture;
    public UILabel descLabel;

    public uint StatusEffectID { get { return _statusEffectId; } }

    private Action<BaseStatusEffectDesc> _endCallback;
    private uint _statusEffectId;

    public void SetIconDesc(MasterData.MasterSkillStatusEffect statusEffect, Action<BaseStatusEffectDesc> end)
    {
        descLabel.text = Localization.Get(statusEffect.DescShort);
        _statusEffectId = statusEffect.StatusEffectID;

        _endCallback = end;

        // A missing texture only logs an error; the label text, ID and callback set above stay in
        // place.
        Texture icon = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(statusEffect.Icon_AssetBundleName, statusEffect.Icon, LoadedAssetType.Texture);

        if (null != icon)
        {
            iconTexture.mainTexture = icon;
        }
        else
        {
            Debug.LogError(string.Format("Can't find Icon texture :{0}", statusEffect.Icon));
        }
    }

    public void End()
    {
        if (null != _endCallback)
        {
            _endCallback(this);
        }
    }
}
