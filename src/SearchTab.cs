using MAFIA.Chat;
using MAFIA.Family;
using System.Collections.Generic;
using System;
using UnityEngine;
using MasterData;

/// <summary>
/// 패밀리탑의 전체 탭을 관리 (전체 패밀리 검색, 전체 패밀리 추천, 랭킹 패밀리)
/// </summary>
public class SearchTab : FamilyTabBase
{
    /// <summary>
    /// The same tab controller pattern as RankTab, used to refresh and switch tabs after popups.
    /// </summary>
    public FamilyTabController tabController;
    public UIPanel scrollPanel;
    public UIScrollView scrollView;
    public UIWrapContent wrapContent;

    public UIButton searchButton;
    public UIButton searchOptionButton;
    public GrayScaleButton createFamilyButton;
    public UIButton searchBackButton;
    public CustomUIInput searchInput;
    public AdvancedSearchOption searchOption;

    public GameObject worldFamilyCellPrefab;

	public GameObject noSearchResult;
    public GameObject recommendList;
    /// <summary>
    /// Pool size for visible cells. For example, 20 results with the default of 7 gives 7 recycled
    /// cells.
    /// </summary>
    public int maxFamilyCellCount = 7;

    /// <summary>
    /// True while the advanced option panel is open. It decides whether a search uses the panel's
    /// filters.
    /// </summary>
    private bool _showSearchOption = false;
    /// <summary>
    /// While a search is active, re-entering the tab keeps its results instead of loading
    /// recommendations.
    /// </summary>
    private bool _isSearchingNow = false;

    /// <summary>
    /// 1-based page of search results. It is advanced by scrolling near the end of the list.
    /// </summary>
    private uint _curSearchPage = 1;
    private uint _totalSearchPageCount = 1;
    private bool _searchWithOption = false;
    private int _nextPageRequestedAt = -1;

    private List<WorldFamilyCell> _cells = new List<WorldFamilyCell>();
    private List<WASObject_Family> _recommendFamilies = new List<WASObject_Family>();
    private List<WASObject_Family> _searchFamilies = new List<WASObject_Family>();
    private WASObject_Family _selectedFamily = null;

    #region JSON REQUEST 클래스에서 다운로드 되었기 때문에 객체가 소멸돼지 않게 배열을 남겨 놓는다.
    /// <summary>
    /// Holds the last server array whichever request produced it.
    /// </summary>
    private WASObject_Family[] _families = null;
    #endregion JSON REQUEST

    /// <summary>
    /// The option panel always starts closed, but _showSearchOption is not reset here.
    /// </summary>
    void OnEnable()
    {
        searchOption.gameObject.SetActive(false);
    }
	
    /// <summary>
    /// One-time setup. InitTab runs each time the tab is shown and relies on these handlers already
    /// being set.
    /// </summary>
    public void Start()
    {
        wrapContent.onInitializeItem = OnInitialzeItem;
        searchInput.OnDeselecect = _OnDeselectSearchInput;
        // 데이터 초기화
        _recommendFamilies.Clear();
        _searchFamilies.Clear();
        _ClearFamilies();
        _selectedFamily = null;

        // 초기화되는동안은 view 꺼두기.
        wrapContent.gameObject.SetActive(false);
        _InitSearchInput();
        // The clear button starts disabled because the input is empty.
        searchBackButton.SetState(UIButtonColor.State.Disabled, true);
        searchBackButton.isEnabled = false;
        noSearchResult.SetActive(false);
    }
    /// <summary>
    /// Recommendations are only requested for players without a guild. Players in a guild get an
    /// empty list here.
    /// </summary>
    public override void InitTab()
    {
        // Recommand 리스트 우선 처리
        recommendList.SetActive(false);
        _CheckEnableCreateFamilyButton();
        tabController.ShowTabGuide(FamilyTab.Search);

        if (_isSearchingNow == false)
        {
            _ClearFamilies();
            if (LocalUserData.Instance.family == null)
            {
                recommendList.SetActive(true);
                SendRequestRecommendFamilies();
            }
        }
    }
    /// <summary>
    /// Unlike RankTab, this also empties both data lists, so a rebuild never mixes recommended and
    /// searched rows.
    /// </summary>
    private void _ClearFamilies()
    {
        for (int i = 0, len = _cells.Count; i < len; i++)
        {
            GameObject.DestroyImmediate(_cells[i].gameObject);
        }
        _cells.Clear();
        _searchFamilies.Clear();
        _recommendFamilies.Clear();
    }
    

    #region searchoption part
    public void ToggleSearchOption()
    {
        _showSearchOption = !_showSearchOption;
        // Stops any spring motion so the list does not keep moving while the panel opens or
        // closes.
        scrollView.DisableSpring();
        

        if (_showSearchOption)
        {
            searchOption.gameObject.SetActive(true);
        }
        else
        {
            searchOption.gameObject.SetActive(false);
        }
    }
    #endregion searchoption part

    #region recommend family part
    /// <summary>
    /// Leaves search mode. A network error shows the server message and closes the whole guild
    /// popup once OK is pressed.
    /// </summary>
    public void SendRequestRecommendFamilies()
    {
        _isSearchingNow = false;
        WAS_GET_RECOMMEND_FAMILY_LIST req = new WAS_GET_RECOMMEND_FAMILY_LIST();
        req.resReadWasCustomDataFn += delegate (LitJson.JsonReader _reader, string _str)
        {
            switch (_str)
            {
                case "family_list":
                    _families = LitJson.JsonMapper.ToObject<WASObject_Family[]>(_reader);
                    // 네트웍 데이터 받았으니 켜기.
                    wrapContent.gameObject.SetActive(true);
                    _ClearFamilies();
                    _AddRecommendFamilyList(_families);
                    break;
            }
            return WasDataResult.Success;
        };
        req.resNetErrorFn = delegate (WASPacketBase _packet)
        {
            PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData), () =>
            {
                PopupManager.Close<FamilyPopup>();
            });
        };

        req.Send(true);
    }
    /// <summary>
    /// Same build as the rank list, but without pop-in delays and using the Recommand type.
    /// </summary>
    private void _AddRecommendFamilyList(WASObject_Family[] list)
    {
        if (list != null)
        {
            _recommendFamilies.AddRange(list);
        }

        if (_cells.Count == 0)
        {
            wrapContent.gameObject.SetActive(true);
            wrapContent.transform.DetachChildren();
            GameObject obj = null;
            WorldFamilyCell cell = null;
            int max = _recommendFamilies.Count > this.maxFamilyCellCount ? this.maxFamilyCellCount : _recommendFamilies.Count;

            for (int i = 0; i < max; ++i)
            {
                obj = GameObject.Instantiate(worldFamilyCellPrefab) as GameObject;
                obj.transform.parent = wrapContent.transform;
                obj.transform.InitLocalTransform();
                cell = obj.GetComponent<WorldFamilyCell>();
                // Recommand cells hide the rank label, so the index passed here is not displayed.
                cell.SetFamilyData(_recommendFamilies[i], WorldFamilyCell.FamilyType.Recommand, i, -1);
                cell.selectCell = SelectWorldFamily;
                _cells.Add(cell);
            }
            scrollView.enabled = true;
            scrollView.ResetPosition();
            wrapContent.SortBasedOnScrollMovement();

            // 탑밸류는 화면 y 크기 만큼만 정감
            if (_cells.Count * wrapContent.itemSize < scrollPanel.finalClipRegion.w)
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

        // The index range covers all rows. For example, 12 recommendations give -11..0.
        if (_recommendFamilies.Count == 1)
        {
            wrapContent.minIndex = -1;
        }
        else
        {
            wrapContent.minIndex = -(_recommendFamilies.Count - 1);
        }
        wrapContent.maxIndex = 0;
    }
    #endregion recommend family part

    #region search family part
    /// <summary>
    /// When the search started with the panel open, its filters are sent and the panel closes.
    /// Otherwise only a non-empty search bar keyword is sent with default region and zero filters.
    /// An empty keyword with the panel closed sends nothing.
    /// </summary>
    private void _SendRequestForSearchFamily(uint pageNum)
    {
        if (_searchWithOption)
        {
            WAS_SEARCH_FAMILY req = new WAS_SEARCH_FAMILY();
            req.reqData.keyword = searchOption.keywordInput.value;
            // These enum and condition values are sent cast to uint, so their numeric values must
            // match what the server expects.
            req.reqData.member_count = (uint)searchOption.memberCondition;
            req.reqData.fame = (uint)searchOption.fameCondition;
            req.reqData.join_available = (uint)searchOption.availableJoin;
            req.reqData.family_local = searchOption.regionCode;
            req.reqData.page = pageNum;

            // The list is only switched on after a successful response.
            req.resReadWasCustomDataFn += (_reader, _str) => WaitForSearchFamily(_reader, _str);
            req.resWasDataSuccessFn += (_packet) =>
            {
                wrapContent.gameObject.SetActive(true);
            };
            req.Send(true);
            _showSearchOption = false;
            searchOption.gameObject.SetActive(false);
        }
        else if (!string.IsNullOrEmpty(searchInput.value))
        {
            MasterFamilyRegion defaultRegion = MasterTable.Instance.GetDefaultMasterFamilyRegion();

            WAS_SEARCH_FAMILY req = new WAS_SEARCH_FAMILY();
            req.reqData.keyword = searchInput.value;
            req.reqData.member_count = 0;
            req.reqData.fame = 0;
            req.reqData.join_available = 0;
            // Without the panel, the search uses the default region's Code2.
            req.reqData.family_local = defaultRegion.Code2;
            req.reqData.page = pageNum;

            req.resReadWasCustomDataFn += (_reader, _str) => WaitForSearchFamily(_reader, _str);
            req.resWasDataSuccessFn += (_packet) =>
            {
                wrapContent.gameObject.SetActive(true);
            };
            req.Send(true);
        }
    }
    /// <summary>
    /// Parses one response field at a time. The result list and the total count arrive as separate
    /// calls.
    /// </summary>
    private WasDataResult WaitForSearchFamily(LitJson.JsonReader reader, string v)
    {
        switch (v)
        {
            case "search_family_list":
                _families = LitJson.JsonMapper.ToObject<WASObject_Family[]>(reader);
                // An empty result shows the no-result panel and leaves an empty list.
                if (_families.Length == 0)
                {
                    _selectedFamily = null;
                    noSearchResult.SetActive(true);
                }
                else
                {
                    noSearchResult.SetActive(false);
                }
                if (_curSearchPage == 1)
                {
                    _ClearFamilies();
                }
                _AddSearchFamilyList(_families);
                break;
            case "total_count":
                uint softMax = LitJson.JsonMapper.ToObject<uint>(reader);
                // Rounded-up division by 50. For example, total_count 120 gives 3 pages and 40 gives
                // 1.
                _totalSearchPageCount = (softMax + 49) / 50;
                break;
        }
               
        return WasDataResult.Success;
    }
    /// <summary>
    /// Cells are sized from this page's list rather than the accumulated list. The index range
    /// below uses the accumulated count.
    /// </summary>
    private void _AddSearchFamilyList(WASObject_Family[] list)
    {
        if (list != null)
        {
            _searchFamilies.AddRange(list);
        }
        // 셀 Instantiate
        if (_cells.Count == 0)
        {
            wrapContent.gameObject.SetActive(true);
            wrapContent.transform.DetachChildren();
            GameObject obj = null;
            WorldFamilyCell cell = null;
            // Reads list.Length, so a null list would throw here even though the check above
            // allows one.
            int max = list.Length > this.maxFamilyCellCount ? this.maxFamilyCellCount : list.Length;

            for (int i = 0; i < max; ++i)
            {
                obj = GameObject.Instantiate(worldFamilyCellPrefab) as GameObject;
                obj.transform.parent = wrapContent.transform;
                obj.transform.InitLocalTransform();
                cell = obj.GetComponent<WorldFamilyCell>();
                // Rank -1 is not displayed because Search cells hide the rank label.
                cell.SetFamilyData(list[i], WorldFamilyCell.FamilyType.Search, -1, -1);
                cell.selectCell = SelectWorldFamily;
                _cells.Add(cell);
            }

            scrollView.enabled = true;
            scrollView.ResetPosition();
            wrapContent.SortBasedOnScrollMovement();
            // 탑밸류는 화면 y 크기 만큼만 정감
            if (_cells.Count * wrapContent.itemSize < scrollPanel.finalClipRegion.w)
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
        if (_searchFamilies.Count == 1)
        {
            wrapContent.minIndex = -1;
        }
        else
        {
            wrapContent.minIndex = -(_searchFamilies.Count - 1);
        }
        wrapContent.maxIndex = 0;
    }
    #endregion search family part

    /// <summary>
    /// A cell's existing type decides which list feeds it, so recommend and search cells must not
    /// be mixed in one build.
    /// </summary>
    public void OnInitialzeItem(GameObject cell, int index, int realIndex)
    {
        WorldFamilyCell wCell = cell.GetComponent<WorldFamilyCell>();
        if (null != wCell)
        {
            realIndex = Mathf.Abs(realIndex);
            if (wCell.CellType == WorldFamilyCell.FamilyType.Recommand)
            {
                if (realIndex < _recommendFamilies.Count)
                {
                    wCell.SetFamilyData(_recommendFamilies[realIndex], WorldFamilyCell.FamilyType.Recommand, realIndex, -1);
                }
            }
            else
            {
                if (realIndex < _searchFamilies.Count)
                {
                    wCell.SetFamilyData(_searchFamilies[realIndex], WorldFamilyCell.FamilyType.Search, -1, -1);
                }
                // Asks for the next page when the row 5 from the end is initialised. For example,
                // with 50 rows this fires at row 45.
                if (realIndex == _searchFamilies.Count - 5 && _nextPageRequestedAt != _searchFamilies.Count)
                {
                    // The page counter advances only when a request is sent for it.
                    if (_curSearchPage < _totalSearchPageCount)
                    {
                        _nextPageRequestedAt = _searchFamilies.Count;
                        ++_curSearchPage;
                        _SendRequestForSearchFamily(_curSearchPage);
                    }
                }
            }
        }
    }
    #region serachbar
    /// <summary>
    /// Enables the clear button only while the input holds text.
    /// </summary>
    public void OnChangeSearch()
    {
        if (!string.IsNullOrEmpty(searchInput.value))
        {
            searchBackButton.isEnabled = true;
        }
        else
        {
            searchBackButton.isEnabled = false;
        }
    }

    /// <summary>
    /// Clears the search and goes back to recommendations when the player has no guild.
    /// </summary>
    public void RemoveSearchInput()
    {
        _InitSearchInput();
        _selectedFamily = null;
        _ClearFamilies();
        noSearchResult.SetActive(false);
        searchBackButton.isEnabled = false;
        if (LocalUserData.Instance.family == null)
        {
            recommendList.SetActive(true);
            SendRequestRecommendFamilies();
        }
    }


    /// <summary>
    /// Every new search restarts at page 1 and hides the recommend list.
    /// </summary>
    public void SendSearchFamily()
    {
        recommendList.SetActive(false);
        _isSearchingNow = true;
        _curSearchPage = 1;
        _nextPageRequestedAt = -1;
        _searchWithOption = _showSearchOption;
        _SendRequestForSearchFamily(_curSearchPage);
    }
    #endregion searchbar

    #region Create Family
    /// <summary>
    /// The create button appears only without a guild. It is enabled when the level meets the
    /// guide's Tutorial 15 value and rejoining is available. A disabled button still runs a click
    /// handler explaining why.
    /// </summary>
    private void _CheckEnableCreateFamilyButton()
    {
        if (LocalUserData.Instance.family == null)
        {
            createFamilyButton.gameObject.SetActive(true);
            // Tutorial 15번의 Value(레벨 Lv.10) 체크
            MasterContentsGuide joinGuide = MasterTable.Instance.GetMasterContentGuide("Tutorial", 15);
            // If the guide entry is missing, the button is shown but its enabled state is left
            // unchanged.
            if (joinGuide != null)
            {
                if (joinGuide.Value <= LocalUserData.Instance.user_level) //토탈레벨이 10보다 높을때
                {
                    if (LocalUserData.Instance.AvailableRejoinFamily)
                    {
                        createFamilyButton.isEnabled = true;
                    }
                    else
                    {
                        createFamilyButton.isEnabled = false;
                        // Handlers are cleared before adding one, so repeated InitTab calls don't
                        // stack popups.
                        createFamilyButton.onDisableClick.Clear();
                        createFamilyButton.onDisableClick.Add(new EventDelegate(delegate () // 설정된 날짜가 지났을 때 custom UI 터치시
                        {
                            // Remaining time until one day after the last leave.
                            TimeSpan time = LocalUserData.Instance.family_leave_datetime.AddDays(1) - Util.GetServerTime();
                            var durationStr = BeaconTool.DurationIndicator.SecondsToString(time, BeaconTool.DurationIndicator.TimeType.Default);
                            SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Label_Family_24h", durationStr),//%s 시간 후에 패밀리를 생성할 수 있습니다
                                SimpleInfoPopupData.SimpleInfoType.Warning);
                        }));
                    }
                }
                else
                {
                    createFamilyButton.isEnabled = false;
                    createFamilyButton.onDisableClick.Clear();
                    createFamilyButton.onDisableClick.Add(new EventDelegate(delegate () // 레벨이 10보다 낮을때.
                    {
                        SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Code_Low_level", joinGuide.Value.ToString()),
                            SimpleInfoPopupData.SimpleInfoType.Warning);
                    }));
                }
            }
        }
        else
        {
            createFamilyButton.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// After a guild is created, the tabs refresh and switch to Chat.
    /// </summary>
    public void OpenCreateFamilyPopup()
    {
        PopupManager.Open<FamilyInfoPopup>(new FamilyInfoPopupData() { OpenChatTab = delegate() {
            tabController.UpdateTab();
            tabController.SelectTab(FamilyTab.Chat);
        } }, null, null, true);
    }
    #endregion Create Family

    #region click family cell
    /// <summary>
    /// Same flow as RankTab.SelectWorldFamily. Closing the popup returns to Chat or to Search.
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
    #endregion click family cell
    #region Search Input
    private void _InitSearchInput()
    {
        // Clears savedAs as well, so the input does not restore a stored value.
        searchInput.savedAs = string.Empty;
        searchInput.value = string.Empty;
        searchInput.label.text = Localization.Get("Family_Search");
    }

    /// <summary>
    /// If the player leaves the input empty, the placeholder text is restored.
    /// </summary>
    private void _OnDeselectSearchInput()
    {
        if (string.IsNullOrEmpty(searchInput.value))
        {
            _InitSearchInput();
        }
    }
    #endregion Search Input
}
