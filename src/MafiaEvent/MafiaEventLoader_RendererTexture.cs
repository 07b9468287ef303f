/*
 * Applies an event texture to a renderer's material: after the base loader picks a bundle and
 * asset name, a non-null texture becomes the main texture.
 */
using UnityEngine;

namespace MafiaEvent
{
	public class MafiaEventLoader_RendererTexture : MafiaEventLoaderBase
	{
		public Renderer targetRenderer;

		//---------------------------------------------------

		protected override void OnLoad(string assetBundle, string prefab)
		{
			Texture	tex = ResourceManager.Instance.LoadAsset<Texture>(assetBundle, prefab, LoadedAssetType.AGIT);
			if(tex == null)
				return;

			targetRenderer.material.mainTexture = tex;
		}
	}
}
