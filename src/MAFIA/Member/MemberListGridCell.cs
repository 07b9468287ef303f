/*
 * Shows one member card inside the member grid and handles selecting it. The grid passes the
 * cell's data to UpdateCellData, which creates the card once, clears the cell's highlight and
 * draws either the user record, the master data or an empty card. A click toggles the highlight,
 * clears its siblings in single-select mode, and reports the choice to the grid. Card depth
 * follows the highlight layer unless depth alignment is turned off. The bingo methods grey out or
 * restore the card's three bingo sprites.
 */
using MafiaDebug;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MAFIA.Member
{
    public class MemberListGridCell : GridCellBase
    {
        public MemberCard memberCardPrefab;
        public GameObject pivotMemberCard;
        public UISprite layerSelect;
        public MafiaNewBuyButton buttonLevelUp;

        /// <summary>
        /// When true, the card's depth is never re-aligned, and the cell's bounds come from the
        /// card pivot's widget instead of the highlight layer.
        /// </summary>
        public bool ignoreCellDepthAlign;

        /// <summary>
        /// When false, a click clears the highlight on every sibling cell first.
        /// </summary>
        public bool isMultipleSelect;

        /// <summary>
        /// Created on the first UpdateCellData call and reused each time the cell is given new
        /// data.
        /// </summary>
        private MemberCard _initializedMemberCard;
        private MemberListGridCellData _cellData;
        private MemberListGrid _memberGrid;

        private UIWidget    _cellWidget;


        public MemberListGridCellData CellData
        {
            get { return _cellData; }
        }

        // Shortcut to UpdateMemberUI.
        private void OnEnable()
        {
            RadioStation.OnMemberUpdated += UpdateMemberUI;
        }

        // Cancel subscribed function.
        private void OnDisable()
        {
            RadioStation.OnMemberUpdated -= UpdateMemberUI;
        }

        /// <summary>
        /// The pivot's widget is looked up once and cached.
        /// </summary>
        public Bounds CellBound(Transform relativeParent) {
            if (ignoreCellDepthAlign) {
                if (null == _cellWidget) {
                    _cellWidget = pivotMemberCard.GetComponent<UIWidget>();
                }
                return _cellWidget.CalculateBounds(relativeParent);
            }
            return layerSelect.CalculateBounds(relativeParent);
        }

        /// <summary>
        /// Before the first UpdateCellData call, _cellData is null, so an early member-updated
        /// broadcast does nothing. A cell with master data uses the user record when it has one.
        /// The level-up button is shown only for cells that hold only a user record. It is enabled
        /// when member_count has reached member_max_count.
        /// </summary>
        private void UpdateMemberUI()
        {
            if (null != _cellData)
            {
                if (null == _cellData.member && null == _cellData.masterMember)
                {
                    //dummy
                    _initializedMemberCard.Init(null);
                }
                else if (null != _cellData.masterMember)
                {
                    if (null != _cellData.member) {
                        _initializedMemberCard.Init(_cellData.member);
                    }
                    else {
                        _initializedMemberCard.InitMaster(_cellData.masterMember, false);
                    }
                }
                else if (null != _cellData.member)
                {
                    _initializedMemberCard.Init(_cellData.member);
                    if (null != buttonLevelUp) {
                        buttonLevelUp.IsEnabled     = _cellData.member.member_count >= _cellData.member.member_max_count;
                        buttonLevelUp.SetDirtyMoney(_cellData.member.LevelUpPrice);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters here. The card must exist before the job time is passed to it and before
        /// UpdateMemberUI draws it. The highlight is cleared, so a cell reused for new data does
        /// not stay selected.
        /// </summary>
        protected override void UpdateCellData(object data)
        {
            _cellData = data as MemberListGridCellData;
            _memberGrid = grid as MemberListGrid;

            if (null == _initializedMemberCard) {
                _initializedMemberCard = (MemberCard) GameObject.Instantiate(memberCardPrefab);
                PluginUtil.AttachGameObject(_initializedMemberCard.transform, pivotMemberCard.transform);
            }

            // Only the job-select card type receives the job time.
            var jobTimeCell         = _initializedMemberCard as MemberCardJobSelect;
            if (null != jobTimeCell) {
                jobTimeCell.timeWeight  = _cellData.jobTime;
            }

            ReleaseAllCellCheck();
            UpdateMemberUI();    
        }

        public void OnClickCell() {
            Select(0);
        }

        /// <summary>
        /// Turns the highlight on without telling the grid or clearing other cells. Cells without a
        /// user record are skipped.
        /// </summary>
        public void SetSelect() {
	        if (null == _cellData.member) {
		        return;
            }
            layerSelect.gameObject.SetActive(true);

            UpdateCellDepth();
        }

	    /// <summary>
	    /// Greys out each of the three bingo sprites whose card ID is not in collectables. The IDs
	    /// come from the user record if there is one, otherwise from the master data. An empty list
	    /// changes nothing.
	    /// </summary>
	    public void CheckCollectableBingos(List<uint> collectables)
	    {
		    if (0 >= collectables.Count) {
                return;
            }

            if (null == _cellData.member && null == _cellData.masterMember) {
                return;
            }

            if (null != _cellData.member) {
			    if (collectables.Contains(_cellData.member.member_bingo_card_master_id1) == false) {
                    _initializedMemberCard.spriteBingo1.color = Color.gray;
                }
			    if (collectables.Contains(_cellData.member.member_bingo_card_master_id2) == false) {
                    _initializedMemberCard.spriteBingo2.color = Color.gray;
                }
			    if (collectables.Contains(_cellData.member.member_bingo_card_master_id3) == false) {
                    _initializedMemberCard.spriteBingo3.color = Color.gray;
                }
            } else  {
			    if (collectables.Contains(_cellData.masterMember.Card1_TBingoCard_ID) == false) {
                    _initializedMemberCard.spriteBingo1.color = Color.gray;
                }
			    if (collectables.Contains(_cellData.masterMember.Card2_TBingoCard_ID) == false) {
                    _initializedMemberCard.spriteBingo2.color = Color.gray;
                }
			    if (collectables.Contains(_cellData.masterMember.Card3_TBingoCard_ID) == false) {
                    _initializedMemberCard.spriteBingo3.color = Color.gray;
                }
            }
	    }

        /// <summary>
        /// Sets a bingo sprite back to white only if its card ID is non-zero. Slots with ID 0 keep
        /// whatever colour they had.
        /// </summary>
        public void UncheckBingos()
        {
	        if (null == _cellData.member && null == _cellData.masterMember) {
                return;
            }

		    if (null != _cellData.member) {
			    if (0u != _cellData.member.member_bingo_card_master_id1) {
                    _initializedMemberCard.spriteBingo1.color = Color.white;
                }
                if (0u != _cellData.member.member_bingo_card_master_id2) {
                    _initializedMemberCard.spriteBingo2.color = Color.white;
                }
                if (0u != _cellData.member.member_bingo_card_master_id3) {
                    _initializedMemberCard.spriteBingo3.color = Color.white;
                }
            } else  {
			    if (0u != _cellData.masterMember.Card1_TBingoCard_ID) {
                    _initializedMemberCard.spriteBingo1.color = Color.white;
                }
			    if (0u != _cellData.masterMember.Card2_TBingoCard_ID) {
                    _initializedMemberCard.spriteBingo2.color = Color.white;
                }
			    if (0u != _cellData.masterMember.Card3_TBingoCard_ID) {
                    _initializedMemberCard.spriteBingo3.color = Color.white;
                }
            }
        }


        /// <summary>
        /// The highlight state is read before siblings are released. The cell releases itself too,
        /// so toggling from the saved state still works. Turning a highlight off is allowed even
        /// while the grid blocks new selections. The grid is told about both selecting and
        /// deselecting.
        /// </summary>
        private void Select(int index)
        {
            if (null == _cellData.member)
            {
                return;
            }

            var isActive = layerSelect.gameObject.activeSelf;

            if (!isMultipleSelect)
            {
                for (int i = 0; i < transform.parent.childCount; ++i)
                {
                    // Sent to every child of the parent by method name. Renaming
                    // ReleaseAllCellCheck breaks this call without any error.
                    transform.parent.GetChild(i).gameObject.SendMessage("ReleaseAllCellCheck", SendMessageOptions.DontRequireReceiver);
                }
            }

            if (_memberGrid.IsAvailableSelect() || isActive) {
                layerSelect.gameObject.SetActive(!isActive);
                UpdateCellDepth();
                if (_cellData.member != null) {
                    _memberGrid.OnMemberSelected(this);
                }
            }
        }

        private void ReleaseAllCellCheck() {
            layerSelect.gameObject.SetActive(false);
            UpdateCellDepth();
        }
        /// <summary>
        /// A highlighted card is drawn one depth step above the highlight sprite. Otherwise its
        /// depth goes back to 0.
        /// </summary>
        private void UpdateCellDepth() {
            if (ignoreCellDepthAlign) {
                return;
            }

            if (layerSelect.gameObject.activeSelf) {
                _initializedMemberCard.DepthAlign(layerSelect.depth + 1);
            } else {
                _initializedMemberCard.DepthAlign(0);
            }
        }
    }
}
