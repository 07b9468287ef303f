/*
 * Tracks damage dealt to the first enemy player and fires More once it reaches a goal, showing
 * progress on an optional label. OnEnter sums the max HP of the chosen units, shooter and/or car,
 * and draws the first label text. OnUpdate reads the damage from the tutorial actions each frame
 * and compares it either with a fixed amount or, as a percentage, with that summed max HP.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("적의 데미지량을 옵션에 따라 비교하여 이벤트를 호출합니다.")]
    public class DamageCheck : FsmStateAction
    {
        public FsmBool AddShooter;
        public FsmBool AddCar;

        //비교조건 데미지냐, 데미지 깍은 퍼센테이지냐, 합이 전체HP의 몇%냐.
        public FsmBool CheckAmount = false;
        public FsmFloat CompareAmount;
        public FsmFloat Percent;

        public FsmEvent More;

        public FsmGameObject LabelObject;

        /// <summary>
        /// Sum of the selected units' max HP; the percentage mode divides by it.
        /// </summary>
        float maxHP = 0f;
        UILabel progressLabel;
        public override void OnEnter()
        {
            maxHP = 0f;
            BattlePlayerManager battlePlayerManager = Singleton<BattlePlayerManager>.Instance;
            var enemyPlayer = battlePlayerManager.GetFirstEnemyPlayer();

            if (AddShooter.Value == true)
            {
                //슈터 최대체력
                Unit shooter = enemyPlayer.GetUnit(MAFIA.CharType.Shooter00);
                maxHP += shooter.health.maxHP;
            }

            if (AddCar.Value == true)
            {
                //차량 최대 체력
                Unit car = enemyPlayer.GetUnit(MAFIA.CharType.Car);
                maxHP += car.health.maxHP;
            }

            if (LabelObject.Value != null)
            {
                progressLabel = LabelObject.Value.GetComponent<UILabel>();
                if (progressLabel != null)
                {
                    // Amount mode starts the label at 0 of the rounded target, e.g. 0 of 1500.
                    if (CheckAmount.Value == true)
                    {
                        progressLabel.text = Localization.Format("Label_Tutorial_Golden_Desc1", 0, Mathf.RoundToInt(CompareAmount.Value));
                    }
                    else
                    {
                        float CompareDamage = TutorialActions.instance.GetDamage(AddShooter.Value, AddCar.Value);
                        // The label shows the raw float percentage, e.g. 600 damage against 2000
                        // max HP gives (30/100).
                        progressLabel.text = string.Format("({0}/100)", CompareDamage / maxHP * 100f);
                    }
                }
            }
        }

        public override void OnUpdate()
        {
            float CompareDamage = TutorialActions.instance.GetDamage(AddShooter.Value, AddCar.Value);

            if (CheckAmount.Value == true)
            {
                if (progressLabel != null)
                {
                    progressLabel.text = Localization.Format("Label_Tutorial_Golden_Desc1", Mathf.RoundToInt(CompareDamage), Mathf.RoundToInt(CompareAmount.Value));
                }

                // Amount mode: with a CompareAmount of 1500, damage of 1500 or more fires More
                // every frame until the state changes.
                if (CompareDamage >= CompareAmount.Value)
                {
                    if (More != null)
                        Fsm.Event(More);
                }
            }
            else
            {
                if (progressLabel != null)
                {
                    progressLabel.text = string.Format("({0}/100)", CompareDamage / maxHP * 100f); 
                }

                // Percent mode: 600 damage against 2000 max HP is 30, which fires More when
                // Percent is 30 or less.
                if (CompareDamage / maxHP * 100f >= Percent.Value)
                {
                    if (More != null)
                        Fsm.Event(More);
                }
            }
        }
    }
}
