using MAFIA.Chat;
using MAFIA.Family;
using System.Collections.Generic;
using MasterData;
using System;
using UnityEngine;

/// <summary>
/// 랭크 하이라키 다운로드 후 컨트롤.
/// </summary>
public class RankTab : FamilyTabBase
{
    /// <summary>
    /// Tab controller used to refresh tabs and switch to the Chat or Search tab after the guild
    /// popup closes.
    /// </summary>
    public FamilyTabController tabController;
    public UIPanel scrollPanel;
    public UIScrollView scrollView;
    public UIWrapContent wrapContent;

    public GameObject worldFamilyCellPrefab;
    public int maxFamilyCellCount = 8;
    private List<WorldFamilyCell> _cells = new List<WorldFamilyCell>();
    private List<WASObject_Family> _rankFamiles = new List<WASObject_Family>();

    private bool _animatingNow = false;
    private WASObject_Family _selectedFamily = null;

    #region JSON REQUEST 클래스에서 다운로드 되었기 때문에 객체가 소멸돼지 않게 배열을 남겨 놓는다.
    /// <summary>
    /// The last downloaded array stays referenced here while the cells show its entries.
    /// </summary>
    private WASObject_Family[] _families = null;
    #endregion JSON REQUEST


    /// <summary>
    /// Clears old cells and data, hides the list until the server answers, then requests the
    /// ranking.
    /// </summary>
    public override void InitTab()
    {
        // The wrap content calls this whenever it recycles a cell for another row.
        wrapContent.onInitializeItem = OnInitialzeItem;
        // 데이터 초기화
        _rankFamiles.Clear();
        _ClearFamilies();
        _selectedFamily = null;

        // 초기화되는동안은 view 꺼두기.
        wrapContent.gameObject.SetActive(false);
        // 랭킹 패밀리 데이터를 서버에서 받아온다.
        SendRequestRankFamilies();
        tabController.ShowTabGuide(FamilyTab.Rank);
    }
    /// <summary>
    /// Destroys every instantiated cell immediately, so a rebuild in the same frame starts from an
    /// empty wrap content.
    /// </summary>
    private void _ClearFamilies()
    {
        for(int i=0, len=_cells.Count;i<len;i++)
        {
            GameObject.DestroyImmediate(_cells[i].gameObject);
        }
        _cells.Clear();
    }
    /// <summary>
    /// Only the "family_list" field is handled; any other field is ignored and still reported as
    /// success.
    /// </summary>
    public void SendRequestRankFamilies()
    {
        WAS_GET_FAMILY_LIST req = new WAS_GET_FAMILY_LIST();
        req.resReadWasCustomDataFn += delegate (LitJson.JsonReader _reader, string _str)
        {
            switch (_str)
            {
                case "family_list":
                    _families = LitJson.JsonMapper.ToObject<WASObject_Family[]>(_reader);
                    // 네트웍 데이터 받았으니 켜기.
                    wrapContent.gameObject.SetActive(true);
                    // Cells are cleared before adding, so the `_cells.Count == 0` branch always
                    // rebuilds them for the new data.
                    _ClearFamilies();
                    _AddWorldFamilyList(_families);
                    break;
            }
            return WasDataResult.Success;
        };
        req.Send(true);
    }
    /// <summary>
    /// Appends the rows, builds at most maxFamilyCellCount pooled cells, and sets the wrap index
    /// range to cover every row.
    /// </summary>
    private void _AddWorldFamilyList(WASObject_Family[] list)
    {
        if (list != null)
        {
            _rankFamiles.AddRange(list);
        }
        // rank list 생성
        if (_cells.Count == 0)
        {
            GameObject obj = null;
            WorldFamilyCell cell = null;
            wrapContent.gameObject.SetActive(true);
            // Detaches leftover children so the wrap content only positions the cells created
            // below.
            wrapContent.transform.DetachChildren();
            // Only enough cells to fill the view are created, and they are recycled while
            // scrolling. For example, 30 families with the default of 8 gives 8 cells.
            int max = _rankFamiles.Count > this.maxFamilyCellCount ? this.maxFamilyCellCount : _rankFamiles.Count;
            
            for (int i=0; i<max; ++i)
            {
                obj = GameObject.Instantiate(worldFamilyCellPrefab) as GameObject;
                obj.transform.parent = wrapContent.transform;
                obj.transform.InitLocalTransform();
                cell = obj.GetComponent<WorldFamilyCell>();
                // Each initial cell pops in 0.2 seconds after the one before it.
                cell.SetFamilyData(_rankFamiles[i], WorldFamilyCell.FamilyType.Rank, i, i*0.2f);
                cell.selectCell = SelectWorldFamily;
                _cells.Add(cell);
            }
            scrollView.enabled = true;
            scrollView.ResetPosition();

            // While this flag is set, items initialised by the sort below get a staggered pop-in;
            // outside it they get none.
            _animatingNow = true;
            wrapContent.SortBasedOnScrollMovement();
            _animatingNow = false;

            // 탑밸류는 화면 y 크기 만큼만 정감
            if(_cells.Count * wrapContent.itemSize < scrollPanel.finalClipRegion.w)
            {
                scrollView.enabled = false;
                wrapContent.enabled = false;
            }
            else
            {
                scrollView.enabled = true;
                wrapContent.enabled = true;
            }
        }

        // Rows run downward, so indices are negative. For 20 families the range is -19..0, and a
        // single family gets -1..0.
        if(_rankFamiles.Count == 1)
        {
            wrapContent.minIndex = -1;
        }
        else
        {
            wrapContent.minIndex = -(_rankFamiles.Count - 1);
        }
        wrapContent.maxIndex = 0;
    }

	/// <summary>
	/// NGUI passes realIndex as 0 or negative here, so its absolute value is the row position. Rows
	/// past the data are left as they are.
	/// </summary>
	public void OnInitialzeItem(GameObject cell, int index, int realIndex)
    {
        WorldFamilyCell wCell = cell.GetComponent<WorldFamilyCell>();
	    if (null != wCell)
	    {
            realIndex = Mathf.Abs(realIndex);
            // list index 벗어남 방지
            if(realIndex < _rankFamiles.Count)
            {
                // The displayed rank is 1-based. A delay of -1 skips the scale animation.
                wCell.SetFamilyData(_rankFamiles[realIndex], WorldFamilyCell.FamilyType.Rank, realIndex + 1,
                    _animatingNow && realIndex <= maxFamilyCellCount ? realIndex * 0.1f : -1);
            }
	    }
	}

    /// <summary>
    /// Fetches the guild info and members, then opens the popup. Its first callback switches to
    /// Chat and its second to Search, each after refreshing the tabs.
    /// </summary>
    public void SelectWorldFamily(WorldFamilyCell cell)
    {
        _selectedFamily = cell.CurData;

        ChatManager.Instance.GetFamilyInfo(_selectedFamily.family_idx, (info, members) =>
        {
            PopupManager.Open<UserFamilyPopup>(new UserFamilyPopupData(info, members, () =>
            {
                tabController.UpdateTab();
                tabController.SelectTab(FamilyTab.Chat);
            }, delegate ()
            {
                tabController.UpdateTab();
                tabController.SelectTab(FamilyTab.Search);
            }), null, null, true);
        });
    }
}
