/*
 * Shows one member card: portrait, grade frame, level, up to three bingo icons and a count gauge
 * toward the next upgrade. Init takes an owned member record, fills the level and count parts,
 * then calls InitMaster with that record's master data, which fills the portrait, bingo icons and
 * grade and turns the gauge on. InitMaster can also be called alone for a member the player does
 * not own. A null input to either method hides the whole card. DepthAlign shifts the draw depth of
 * every widget by a relative offset so cards can sit at different depths inside panels.
 */
using UnityEngine;

namespace MAFIA.Member
{
    public class MemberCard : MonoBehaviour , DefsInterface.ICardObject
    {
        public UISprite spritePortrait;
        public UISprite spriteGrade;
        public UILabel labelLevel;
        public UISprite spriteBingo1;
        public UISprite spriteBingo2;
        public UISprite spriteBingo3;
        public UIProgressBar progressCount;
        public UILabel labelCount;

        public UIWidget[] depthAlignList;

        public GameObject memberInfo;
        public GameObject objectUpgradeable;
        public ObjectSelector maxLevelStateSelector;        

        /// <summary>
        /// Set from the master record in InitMaster, so it is filled by both Init and InitMaster.
        /// </summary>
        [HideInInspector]
        public uint memberID;

        /// <summary>
        /// Owned member record last passed to Init; calling InitMaster alone does not change it.
        /// </summary>
        protected MasterData.Member currentMemberData;

        #region Grade Sprite
        /// <summary>
        /// Sprite names chosen by UpdateGrade for each grade, assigned from outside the inspector.
        /// </summary>
        [HideInInspector]
        public string spriteCommon;
        [HideInInspector]
        public string spriteRare;
        [HideInInspector]
        public string spriteEpic;
        #endregion


        public virtual void Init(MasterData.Member member)
        {
            if (member == null)
            {
                gameObject.SetActive(false);
                return;
            }
            
            gameObject.SetActive(true);

            currentMemberData = member;

            if (labelLevel != null)
            {
                labelLevel.text = currentMemberData.member_level.ToString();
            }

            // At max level the gauge value is left as it is, and the label shows only the raw
            // count with group separators, e.g. 1234 becomes 1,234 in cultures that use commas.
            if (currentMemberData.IsMaxLevel == true)
            {
                if (maxLevelStateSelector != null)
                {
                    //맥스레벨 이미지를 보여주고
                    maxLevelStateSelector.Select(1);
                }

                if (labelCount != null)
                {
                    labelCount.text = currentMemberData.member_count.ToString("N0");                 
                }
            }
            else
            {
                if (maxLevelStateSelector != null)
                {
                    //맥스레벨 이미지를 숨기고
                    maxLevelStateSelector.Select(0);
                }

                if (progressCount != null)
                {
                    // Fill ratio of count to max count, e.g. 3 of 10 cards gives 0.3; the float
                    // casts keep the division from truncating to 0.
                    progressCount.value = (float)currentMemberData.member_count / (float)currentMemberData.member_max_count;
                }

                if (labelCount != null)
                {
                    labelCount.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", currentMemberData.member_count, currentMemberData.member_max_count);
                }
            }

            if (objectUpgradeable != null)
            {
                // The upgradeable marker shows once the count reaches the max count, and this
                // check runs at max level too.
                objectUpgradeable.SetActive(currentMemberData.member_count >= currentMemberData.member_max_count);
            }

            // Master data is filled last; passing true turns the progress gauge on for owned
            // members.
            InitMaster(currentMemberData.Master, true);
        }

        public virtual void InitMaster(MasterData.MasterMember memberMaster, bool has)
        {
            if (memberMaster == null)
            {
                gameObject.SetActive(false);
                return;
            }

            //스페셜 빙고
            if (memberMaster.Card1_TBingoCard_ID != 0)
            {
                // A slot with a nonzero card id gets that card's icon; if the id is not found in
                // the table, the sprite keeps its previous name. The slot is hidden when the id is
                // zero.
                MasterData.MasterBingoCard bingoCard = MasterTable.Instance.GetMasterBingoCard(memberMaster.Card1_TBingoCard_ID);
                if (bingoCard != null)
                {
                    spriteBingo1.spriteName = bingoCard.GetBingoIcon();
                }
            }
            spriteBingo1.gameObject.SetActive(memberMaster.Card1_TBingoCard_ID != 0);

            if (memberMaster.Card2_TBingoCard_ID != 0)
            {
                MasterData.MasterBingoCard bingoCard = MasterTable.Instance.GetMasterBingoCard(memberMaster.Card2_TBingoCard_ID);
                if (bingoCard != null)
                {
                    spriteBingo2.spriteName = bingoCard.GetBingoIcon();
                }
            }
            spriteBingo2.gameObject.SetActive(memberMaster.Card2_TBingoCard_ID != 0);

            if (memberMaster.Card3_TBingoCard_ID != 0)
            {
                MasterData.MasterBingoCard bingoCard = MasterTable.Instance.GetMasterBingoCard(memberMaster.Card3_TBingoCard_ID);
                if (bingoCard != null)
                {
                    spriteBingo3.spriteName = bingoCard.GetBingoIcon();
                }
            }
            spriteBingo3.gameObject.SetActive(memberMaster.Card3_TBingoCard_ID != 0);

            memberID = memberMaster.ID;
            spritePortrait.spriteName = memberMaster.GetIcon();
            EnableGauge(has);

            UpdateGrade(memberMaster);
        }

        /// <summary>
        /// Offset already added to the widget depths; DepthAlign applies only the difference, so
        /// repeating the same value changes nothing.
        /// </summary>
        private int _addedDepth = 0;
        //패널 자식들의 뎁스 조정
        public void DepthAlign(int depth)
        {
            if (_addedDepth == depth)
                return;

            // Example: after DepthAlign(10), DepthAlign(15) adds 5 more, and DepthAlign(0)
            // subtracts 10, returning to the prefab depths.
            int gap = depth - _addedDepth;
            _addedDepth = depth;
            spritePortrait.depth += gap;
            spriteGrade.depth += gap;
            spriteBingo1.depth += gap;
            spriteBingo2.depth += gap;
            spriteBingo3.depth += gap;

            if (labelLevel != null)
            {
                labelLevel.depth += gap;
            }

            if (progressCount != null)
            {
                progressCount.foregroundWidget.depth += gap;
                progressCount.backgroundWidget.depth += gap;
            }

            if (labelCount != null)
            {
                labelCount.depth += gap;
            }

            // Extra widgets listed in the inspector get the same shift.
            for (int i = 0; i < depthAlignList.Length; ++i)
            {
                depthAlignList[i].depth += gap;
            }
        }

        protected void UpdateGrade(MasterData.MasterMember masterMember)
        {
            // Grades other than Common, Rare and Epic leave the grade sprite unchanged.
            if (masterMember.MemberGrade == DefsMember.MemberGrade.Common)
            {
                spriteGrade.spriteName = spriteCommon;
            }
            else if (masterMember.MemberGrade == DefsMember.MemberGrade.Rare)
            {
                spriteGrade.spriteName = spriteRare;
            }
            else if (masterMember.MemberGrade == DefsMember.MemberGrade.Epic)
            {
                spriteGrade.spriteName = spriteEpic;
            }
        }

        public void EnableGauge(bool enable)
        {
            // Cards without a progress bar ignore the call.
            if(progressCount == null)
            return;

            progressCount.gameObject.SetActive(enable);
        }
    }
}
