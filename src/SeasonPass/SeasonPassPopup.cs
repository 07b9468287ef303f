/*
 * Popup that, on opening, replaces its grid's cells with the cash shop manager's current season
 * pass reward list.
 */
using System;
using UnityEngine;
using Singleton;

namespace SeasonPass
{
	public class SeasonPassPopup : PopupBase
	{
		public GridBase grid;

		public override void OnOpenEnter (object data, Action callback)
		{
			base.OnOpenEnter (data, callback);

			DateTime date = Singleton<CashShopManager>.Instance.season_pass.start_datetime;

			grid.ClearChilds();
			grid.AddCells(Singleton<CashShopManager>.Instance.season_pass_rewards);
		}
	}
}
