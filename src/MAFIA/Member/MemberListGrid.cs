/*
 * Fills a scrolling grid of member cards from one of three sources: every master member, the
 * user's members, or only the user's members whose status is 1. The chosen source depends on the
 * all-members toggle. The list is sorted by the current sort type, then padded with empty cells so
 * the grid fills at least 12 slots or completes its last row. UpdateCell must be called first. It
 * stores the receiver and job time that the toggle and sort handlers reuse later. Picking a cell
 * sends the member to that receiver and scrolls the panel so the whole cell is visible.
 */
using MafiaDebug;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MAFIA.Member
{
    /// <summary>
    /// Data for one grid cell. If both member and masterMember are null, the cell is an empty
    /// padding cell.
    /// </summary>
    public class MemberListGridCellData
    {
	    public MasterData.MasterMember	masterMember;	// when just showing static master data
	    public MasterData.Member	    member;		// when displaying user data
        /// <summary>
        /// -1 is used when no job time was supplied.
        /// </summary>
        public float                    jobTime = -1f;

	    public MemberListGridCellData() {
            member = null;
            masterMember = null;
	    }
        /// <summary>
        /// member is looked up by master ID in the local user data, so a cell built from master
        /// data can also carry the user's own record.
        /// </summary>
        public MemberListGridCellData(MasterData.MasterMember mem) {
            member = Singleton.Singleton<LocalUserData>.Instance.GetMemberInfo(mem.ID);
            masterMember = mem;
            jobTime = -1.0f;
        }
        public MemberListGridCellData(MasterData.Member mem, float time) {
            member = mem;
            masterMember = null;
            jobTime = time;
        }
        public MemberListGridCellData(MasterData.MasterMember mem, float time) {
            member = Singleton.Singleton<LocalUserData>.Instance.GetMemberInfo(mem.ID);
            masterMember = mem;
            jobTime = time;
        }
    }

    public class MemberListGrid : GridBase
    {
        public  UIToggle    toggleAllMember;
        public  PlayMakerFSM    sortFSM;

        public  MemberListSort  sortType = MemberListSort.RarityInverse;

        /// <summary>
        /// Set by UpdateCell. Selection callbacks and the all-members toggle do nothing while this
        /// is null.
        /// </summary>
        private GameObject _currentEventReceiver;
        private bool _isAvailableSelect = true;
        private float _currentJobTime = -1f;

        /// <summary>
        /// Clears the all-members toggle, so the list starts from the user's members. It also turns
        /// selection back on.
        /// </summary>
        public void UpdateCell(GameObject eventReceiver = null) {
            _currentEventReceiver = eventReceiver;
            _currentJobTime = -1f;

            if (null != toggleAllMember) {
                toggleAllMember.value  = false;
            }

            AddMembers();
            SetAvailableSelect(true);
        }

        public void UpdateCell(float jobTime, GameObject eventReceiver = null) {
            _currentEventReceiver = eventReceiver;
            _currentJobTime = jobTime;

            if (null != toggleAllMember) {
                toggleAllMember.value   = false;
            }

            AddMembers(jobTime);
            SetAvailableSelect(true);
        }

        /// <summary>
        /// Padding example: 5 members get 7 empty cells, for 12 in total. 14 members with
        /// maxPerLine 4 leave a remainder of 2, so 2 empty cells are added, for 16 in total.
        /// </summary>
        void AddMembers(float jobTime = -1f) {
            var memberList = _GetMemberList(jobTime);

	        int dummyCount = 0;
	        if(memberList.Count < 12)
	        {
	            dummyCount = 12 - memberList.Count;
            }
	        else
	        {
		        int mod = memberList.Count % grid.maxPerLine;
		        if(mod > 0)
		        {
			        dummyCount = grid.maxPerLine - mod;
		        }
	        }

	        // Padding is added after sorting, so the comparers only ever see cells that hold data.
	        for (int dummy = 0; dummy < dummyCount; ++dummy) {
		        var d = new MemberListGridCellData();
		        memberList.Add(d);
	        }

            // Old cells are removed before the new array is added, and the scroll position is then
            // reset.
            ClearChilds();
            AddCells<MemberListGridCellData>(memberList.ToArray());
            ResetPosition();
        }

        List<MemberListGridCellData> _GetMemberList(float jobTime) {
            List<MemberListGridCellData> memberList = new List<MemberListGridCellData>();

            // Without a toggle, only members whose member_status is 1 are listed. With a toggle,
            // the status is not checked.
            if (null != toggleAllMember) {
                if (toggleAllMember.value) {
                    for (int i = 0; i < MasterTable.Instance.master_member.Length; ++i) {
                        var member  = new MemberListGridCellData(MasterTable.Instance.master_member[i], jobTime);
                        memberList.Add(member);
                    }
                } else {
                    for (int i = 0; i < Singleton.Singleton<LocalUserData>.Instance.members.Length; ++i) {
                        var member  = new MemberListGridCellData(Singleton.Singleton<LocalUserData>.Instance.members[i], jobTime);
                        memberList.Add(member);
                    }
                }
            } else {
                for (int i = 0; i < Singleton.Singleton<LocalUserData>.Instance.members.Length; ++i) {
                    if (1u != Singleton.Singleton<LocalUserData>.Instance.members[i].member_status) {
                        continue;
                    }
                    var member  = new MemberListGridCellData(Singleton.Singleton<LocalUserData>.Instance.members[i], jobTime);
                    memberList.Add(member);
                }
            }

            // Any sort value that is not matched here, including LevelInverse, falls through to
            // descending level.
            if (MemberListSort.GoldPerHour == sortType) {
	            memberList.Sort(ComparitonGoldPerHour);
            } else if (MemberListSort.Rarity == sortType) {
	            memberList.Sort(ComparitonRarity);
            } else if (MemberListSort.RarityInverse == sortType) {
	            memberList.Sort(ComparitonRarityInverse);
            } else if (MemberListSort.Level == sortType) {
	            memberList.Sort(ComparitonLevel);
            } else {
	            memberList.Sort(ComparitonLevelInverse);
            }

        // Sends the sort type's name as an FSM event, so the FSM's event names must match the enum
        // names.
        if (null != sortFSM) {
			    sortFSM.SendEvent(sortType.ToString());
		    }

            return memberList;
        }

	    /// <summary>
	    /// Each cell's grade comes from the user record when there is one, otherwise from the
	    /// master data.
	    /// </summary>
	    int CompRarity(MemberListGridCellData first, MemberListGridCellData second)
	    {
		    DefsMember.MemberGrade firstGrade	= (null == first.member ? first.masterMember.MemberGrade : first.member.MemberGrade);
		    DefsMember.MemberGrade secondGrade	= (null == second.member ? second.masterMember.MemberGrade : second.member.MemberGrade);
		    return firstGrade.CompareTo(secondGrade);
	    }

        int CompGoldPerHour(MemberListGridCellData first, MemberListGridCellData second) {
            uint firstHourStar = (null == first.member ? first.masterMember.GoldPerHour : first.member.GoldPerHour);
	        uint secondHourStar = (null == second.member ? second.masterMember.GoldPerHour : second.member.GoldPerHour);
	        return firstHourStar.CompareTo(secondHourStar);
        }

        /// <summary>
        /// In ascending order, a cell with no user record ranks before one that has a record. Two
        /// cells without records are equal. Level is compared only when both cells have records.
        /// </summary>
        int CompLevel(MemberListGridCellData first, MemberListGridCellData second) {
	        if (null == first.member) {
		        if (null != second.member) {
			        return -1;
                } else {
			        return 0;
                }
            }
	        else if (null == second.member) {
		        // first has a record on this path, so it ranks after second.
		        if (null != first.member) {
			        return 1;
                } else {
			        return -1;
                }
            }

            return first.member.member_level.CompareTo(second.member.member_level);
        }

        /// <summary>
        /// Gold per hour from high to low. Ties are broken by level from high to low.
        /// </summary>
        int ComparitonGoldPerHour(MemberListGridCellData first, MemberListGridCellData second) {
            int result = CompGoldPerHour(second, first);
            if (0 == result) {
                return CompLevel(second, first);
            } else {
                return result;
            }
        }

        /// <summary>
        /// Rarity from low to high. Ties are broken by level from high to low.
        /// </summary>
        int ComparitonRarity(MemberListGridCellData first, MemberListGridCellData second) {
            int result = CompRarity(first, second);
            if (0 == result) {
                return CompLevel(second, first);
            }
            else {
                return result;
            }
        }

        /// <summary>
        /// Rarity from high to low. Ties are broken by level from high to low.
        /// </summary>
        int ComparitonRarityInverse(MemberListGridCellData first, MemberListGridCellData second) {
	        int result = CompRarity(second, first);
            if (0 == result) {
                return CompLevel(second, first);
            } else {
                return result;
            }
        }

        /// <summary>
        /// Level from low to high, so cells without user records come first. Ties are broken by
        /// rarity from low to high.
        /// </summary>
        int ComparitonLevel(MemberListGridCellData first, MemberListGridCellData second) {
	        int result = CompLevel(first, second);
            if (0 == result) {
                return CompRarity(first, second);
            } else {
                return result;
            }
        }

        /// <summary>
        /// Level from high to low. Ties are broken by rarity from high to low.
        /// </summary>
        int ComparitonLevelInverse(MemberListGridCellData first, MemberListGridCellData second) {
	        int result = CompLevel(second, first);
	        if (0 == result) {
		        return CompRarity(second, first);
            } else {
                return result;
            }
        }

        /// <summary>
        /// Called by a cell, which passes itself. The receiver gets the cell's user record through
        /// SendMessage, so it needs a method named OnMemberSelected.
        /// </summary>
        public void OnMemberSelected(object member) {
            if (null != _currentEventReceiver) {
                var memberCell  = member as MemberListGridCell;
                if (null != memberCell) {
                    _currentEventReceiver.SendMessage("OnMemberSelected", memberCell.CellData.member);
                    // update scroll
                    UpdateSpringScroll(memberCell);
                }
            }
        }

        /// <summary>
        /// Finds the chosen cell in cellList and checks its bounds against the panel's clip region.
        /// Example: with the clip centre at y=0 and height 400, the limits are -200 and 200. A cell
        /// with min.y of -250 moves the panel by +50. If the cell is too tall for both limits, the
        /// second adjustment is the one used.
        /// </summary>
        void UpdateSpringScroll(MemberListGridCell memberCell) {
            for (int i = 0; i < cellList.Count; ++i) {
                if (cellList[i] != memberCell) {
                    continue;
                }

                int totalLine   = cellList.Count / 4;
                int curLine     = i / 4;

                var clipRegion  = Panel.finalClipRegion;
                var cellBound   = memberCell.CellBound(Panel.transform);
                float   halfHeight  = clipRegion.w * 0.5f;
                float   topLine     = clipRegion.y - halfHeight;
                float   bottomLine  = clipRegion.y + halfHeight;

                bool isValidPosition    = true;
                Vector3 targetPosition  = Vector3.zero;
                if (cellBound.min.y < topLine) {
                    isValidPosition = false;
                    targetPosition.Set(0, Panel.transform.localPosition.y + (topLine - cellBound.min.y), 0);
                }
                if (cellBound.max.y > bottomLine) {
                    isValidPosition = false;
                    targetPosition.Set(0, Panel.transform.localPosition.y - (cellBound.max.y - bottomLine), 0);
                }

                // Bounds are recalculated first, so the restrict or spring step works from the
                // current content.
                scrollView.ForceCalculateBound();
                if (isValidPosition) {
                    scrollView.RestrictWithinBounds(false);
                } else {
                    // Springs the panel to the target position with strength 8.
                    SpringPanel.Begin(Panel.gameObject, targetPosition, 8);
                }

                break;
            }
        }

        /// <summary>
        /// Rebuilds the list with the job time from the last UpdateCell call, then scrolls back to
        /// the start.
        /// </summary>
        public void OnToggleAllMember() {
            if (null != _currentEventReceiver) {
                AddMembers(_currentJobTime);
                scrollView.ResetPosition();
            }
        }

        public bool IsAvailableSelect() {
            return _isAvailableSelect;
        }

        public void SetAvailableSelect(bool available) {
            _isAvailableSelect = available;
        }

        /// <summary>
        /// Switches between Rarity and RarityInverse. From any other sort type it starts at Rarity.
        /// </summary>
        public void OnSortTypeRarity() {
            if (MemberListSort.Rarity == sortType) {
                sortType    = MemberListSort.RarityInverse;
            } else {
                sortType    = MemberListSort.Rarity;
            }
            AddMembers(_currentJobTime);
        }

        /// <summary>
        /// Switches between Level and LevelInverse. From any other sort type it starts at Level.
        /// </summary>
        public void OnSortTypeLevel() {
            if (MemberListSort.Level == sortType) {
                sortType    = MemberListSort.LevelInverse;
            } else {
                sortType    = MemberListSort.Level;
            }
            AddMembers(_currentJobTime);
        }
    }
}
