/*
 * Shows an event texture on an NGUI texture widget: once the base loader picks a bundle and asset
 * name, the loaded texture replaces the widget's main texture.
 */
using UnityEngine;

namespace MafiaEvent
{
	public class MafiaEventLoader_NGUITexture : MafiaEventLoaderBase
	{
		public UITexture nguiTexture;

		//---------------------------------------------------

		protected override void OnLoad(string assetBundle, string prefab)
		{
			Texture	tex = ResourceManager.Instance.LoadAsset<Texture>(assetBundle, prefab, LoadedAssetType.AGIT);
			if(tex == null)
				return;
			
			nguiTexture.mainTexture = tex;
		}
	}
}
