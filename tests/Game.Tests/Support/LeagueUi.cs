using System;
using System.Collections.Generic;
using MasterData;

namespace Game.Tests
{
	public static class LeagueUi
	{
		/// <summary>An asset as its bundle would give it, for the prefabs a screen loads by name.</summary>
		public static void Asset(string bundle, string name, UnityEngine.Object asset)
		{
			Singleton.Singleton<AssetPool>.Instance.AddLoadedAsset(new LoadedAssetKey(bundle, name), asset, LoadedAssetType.Prefab);
		}

		/// <summary>The ad manager as the scene holds it: the ad network's controller, which has no ad to show.</summary>
		public static ADManager NoAds()
		{
			ADManager ads = ADManager.Instance;
			ads.Ads = new List<AdControllerBase> { Prefab.Make<AdMobController>(ads.transform, true) };
			return ads;
		}

		public static MasterRewardTableRows Rewards { get { return new MasterRewardTableRows(); } }

		public static string ServerTime(DateTime time)
		{
			return time.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	/// <summary>Reward display rows of the master table, each with a name and a kind.</summary>
	public sealed class MasterRewardTableRows
	{
		readonly List<MasterRewardTable> rows = new List<MasterRewardTable>();

		public MasterRewardTableRows Add(DefsReward.RewardType type1, uint type2, string ui = "Common", uint grade = 1)
		{
			rows.Add(new MasterRewardTable { Type1 = (uint)type1, Type2 = type2, RewardUIType = ui, RewardGrade = grade, Name_Local = type1 + "_" + type2, Icon_Rtexture = "icon" });
			return this;
		}

		public void Into(MasterTable master)
		{
			master.master_reward_type = rows.ToArray();
		}
	}
}
