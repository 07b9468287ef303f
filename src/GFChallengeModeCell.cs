/*
 * Challenge cell variant that runs the base cell update, then hides the rank label, shows the
 * godfather win count and shows the challenge's map. The map image comes from a fixed texture
 * bundle, with a texture name built from the map name. The status icon is the first icon found
 * among the map's status effects and their follow-up effects.
 */
using Singleton;

public class GFChallengeModeCell : ChallengeModeCell
{
	public UILabel RankLabel;

	public UILabel CountLabel;

	public LeagueInsigniaCreator userLeagueIcon;

	public UITexture MapImg;

	public UILabel MapLabel;

	public UITexture MapStatusIcon;

	public override void UpdateUI(MasterData.WASObject_ChellengeInfo info)
	{
		base.UpdateUI(info);
		if (null != this.RankLabel)
		{
			this.RankLabel.gameObject.SetActive(false);
		}
		this.CountLabel.text = Localization.Format("Label_GodFatherChallenge_Wins", new object[]
		{
			Singleton<LocalUserData>.Instance.league.godfather_win_count
		});
		MasterData.MasterMapInfo masterMapInfo = MasterTable.Instance.GetMasterMapInfo(info.MapPathGroupID);
		if (masterMapInfo != null)
		{
			this.MapImg.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<UnityEngine.Texture>("ui__texture__challenge_tex", string.Format("GodRivals_Map_{0}", masterMapInfo.Name), LoadedAssetType.Texture);
			this.MapLabel.text = Localization.Get(masterMapInfo.Name);
			this.MapStatusIcon.gameObject.SetActive(true);
			uint[] allSeIds = masterMapInfo.GetAllSeIds();
			UnityEngine.Texture mainTexture = null;
			// The first non-zero effect id that yields a texture is used. If none does, the icon
			// stays visible with its previous texture.
			for (int i = 0; i < allSeIds.Length; i++)
			{
				if (allSeIds[i] != 0u)
				{
					mainTexture = this.GetStatusIcon(allSeIds[i]);
					if (!(null == mainTexture))
					{
						this.MapStatusIcon.mainTexture = mainTexture;
						break;
					}
				}
			}
		}
		else
		{
			this.MapStatusIcon.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Depth-first search: an effect with a non-empty icon name returns its own icon; otherwise its
	/// next effects are tried in order, and the first non-null result wins. Id 0, or a chain with
	/// no icon, gives null.
	/// </summary>
	public UnityEngine.Texture GetStatusIcon(uint seID)
	{
		if (seID == 0u)
		{
			return null;
		}
		UnityEngine.Texture result = null;
		MasterData.MasterSkillStatusEffect info = Singleton<CSVManager>.Instance.skill_Status_EffectTable.GetInfo(seID);
		if (info.Icon != string.Empty && !string.IsNullOrEmpty(info.Icon))
		{
			return Singleton<ResourceManager>.Instance.LoadAsset<UnityEngine.Texture>(info.Icon_AssetBundleName, info.Icon, LoadedAssetType.Texture);
		}
		uint[] allNextSE = info.GetAllNextSE();
		for (int i = 0; i < allNextSE.Length; i++)
		{
			if (allNextSE[i] != 0u)
			{
				result = this.GetStatusIcon(allNextSE[i]);
				if (result != null)
				{
					break;
				}
			}
		}
		return result;
	}
}
