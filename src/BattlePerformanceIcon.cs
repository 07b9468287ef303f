/*
 * Fills a grid cell with a performance icon and its localized texts, then pops the background from
 * zero to full scale over 0.2 seconds and plays a sound; both start after the data's delay when it
 * is positive, otherwise at once.
 */
using UnityEngine;
using System.Collections;
using Singleton;

public class BattlePerformanceIcon : GridCellBase 
{
	public UISprite background;
	public UITexture iconTexture;
	public UILabel iconName;
	public UILabel desc;
	public AudioClip effectClip;

	void OnDisable()
	{
		// Drops a sound that is still waiting on its delay.
		CancelInvoke("PlayEffectSound");
	}

	protected override void UpdateCellData(object data)
	{
		PerformanceIconCellData cellData = data as PerformanceIconCellData;

		iconTexture.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(
			cellData.iconData.Icon_AssetBundleName, cellData.iconData.Icon, LoadedAssetType.EtcTexture);
		iconName.text = Localization.Get(cellData.iconData.Name);
		desc.text = Localization.Get(cellData.iconData.Description);

		System.Collections.Hashtable hash = new System.Collections.Hashtable();
		hash.Add("ease", LeanTweenType.easeOutBack);
		hash.Add("useEstimatedTime", true);

		if(0.0f < cellData.delay)
		{
			hash.Add("delay", cellData.delay);
		}

		background.transform.localScale = Vector3.zero;

		// Stops a tween left over from an earlier fill so it cannot fight this one.
		LeanTween.cancel(background.gameObject);
		LeanTween.scale(background.gameObject, Vector3.one, 0.2f, hash);

		if (0.0f >= cellData.delay)
		{
			PlayEffectSound();
		}
		else
		{
			Invoke("PlayEffectSound", cellData.delay);
		}		
	}

	private void PlayEffectSound()
	{
		NGUITools.PlaySound(effectClip);
	}
}
