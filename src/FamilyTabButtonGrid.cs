/*
 * Builds the family tab bar and switches the visible page. UpdateFamilyTab picks the tab list
 * based on whether the local user has a family, rebuilds the grid cells from it and indexes the
 * new cells by tab category. OnSelectTab then uses that index to disable the chosen button and
 * enable the rest before showing and initialising the matching page.
 */
using System.Collections.Generic;

public class FamilyTabButtonGridCellData {
	public string tabName;
	public MAFIA.Family.FamilyTab tabCategory;
	public FamilyTabButtonGrid tabButtonGrid;
	public FamilyRedDot prefabRedDot;

	public FamilyTabButtonGridCellData(string name, MAFIA.Family.FamilyTab category, FamilyTabButtonGrid grid, FamilyRedDot prefab = null) {
		tabName = name;
		tabCategory = category;
		tabButtonGrid = grid;
		prefabRedDot = prefab;
	}
}

public class FamilyTabButtonGrid : GridBase {
	public ObjectSelector listSelector;

	public FamilyRedDot prefabChatTabRedDot;
	public FamilyRedDot prefabFamilyShopRedDot;

	private Dictionary<MAFIA.Family.FamilyTab, FamilyTabButtonCell> _familyTabs = new Dictionary<MAFIA.Family.FamilyTab, FamilyTabButtonCell>();

	protected override void OnEnable() {
		// The cell list is rebuilt before the base enable logic runs.
		UpdateFamilyTab();
		base.OnEnable();
	}

	public void UpdateFamilyTab() {
		FamilyTabButtonGridCellData[] celldata = null;
		// Members get Chat, Shop, Rank and Search, with badges on Chat and Shop. Non-members get
		// only Search, labelled as the family tab, and Rank.
		if(LocalUserData.Instance.family != null) {
			celldata = new FamilyTabButtonGridCellData[4];
			celldata[0] = new FamilyTabButtonGridCellData(Localization.Get("Family_Tab_Chat"), MAFIA.Family.FamilyTab.Chat, this, prefabChatTabRedDot);
			celldata[1] = new FamilyTabButtonGridCellData(Localization.Get("Family_Tab_Shop"), MAFIA.Family.FamilyTab.Shop, this, prefabFamilyShopRedDot);
			celldata[2] = new FamilyTabButtonGridCellData(Localization.Get("Family_Tab_Rank"), MAFIA.Family.FamilyTab.Rank, this, null);
			celldata[3] = new FamilyTabButtonGridCellData(Localization.Get("Family_Tab_Search"), MAFIA.Family.FamilyTab.Search, this, null);

		}
		else {
			celldata = new FamilyTabButtonGridCellData[2];
			celldata[0] = new FamilyTabButtonGridCellData(Localization.Get("Family_Tab_Family"), MAFIA.Family.FamilyTab.Search, this, null);
			celldata[1] = new FamilyTabButtonGridCellData(Localization.Get("Family_Tab_Rank"), MAFIA.Family.FamilyTab.Rank, this, null);
		}

		ClearChilds();
		AddCells(celldata);

		// The map is rebuilt after the cells, so it refers to the current cell objects; Add would
		// throw if two cells shared a category.
		_familyTabs.Clear();
		FamilyTabButtonCell tab = null;
		for(int i = 0, max = cellList.Count; i < max; i++) {
			tab = cellList[i] as FamilyTabButtonCell;
			_familyTabs.Add(tab.Category, tab);
		}
	}

	public void OnSelectTab(MAFIA.Family.FamilyTab selected) {
		var enumerator = _familyTabs.GetEnumerator();
		while(enumerator.MoveNext()) {
			if(enumerator.Current.Key == selected)
				enumerator.Current.Value.ButtonEnable(false);
			else
				enumerator.Current.Value.ButtonEnable(true);
		}

		// The page index is the FamilyTab value cast to int, so the pages in listSelector must be
		// ordered by enum value, not by button position.
		FamilyTabBase tab = listSelector.Select<FamilyTabBase>((int)selected);
		tab.InitTab();
	}
}
