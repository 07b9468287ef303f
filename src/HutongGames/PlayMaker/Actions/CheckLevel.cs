/*
 * Compares the current character's or car's level with Level and fires More, Equal or Less
 * accordingly.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("캐릭터와 차량의 레벨을 체크합니다. 지정 레벨보다 높으면 More,같으면 Equal,적으면 Less")]
    public class CheckLevel : FsmStateAction
    {
        public FsmBool Character;
        public FsmBool Car;
        public FsmInt Level;

        public FsmEvent More;
        public FsmEvent Equal;
        public FsmEvent Less;

        public override void OnEnter()
        {
            // Character takes priority: when both flags are true only the character is checked,
            // and when neither is, no event fires.
            if(Character.Value)
            {
                var character = LocalUserData.Instance.GetCurrentChar();
                // For example, a level of 5 against Level 3 fires More, 3 fires Equal and 1 fires
                // Less.
                if (character.character_level > Level.Value)
                {
                    Fsm.Event(More);
                }
                else if (character.character_level < Level.Value)
                {
                    Fsm.Event(Less);
                }
                else
                {
                    Fsm.Event(Equal);
                }
                return;
            }

            if(Car.Value)
            {
                // Same three-way comparison, using the current car's car_level.
                var car = LocalUserData.Instance.GetCurrentCar();
                if(car.car_level > Level.Value)
                {
                    Fsm.Event(More);
                }
                else if(car.car_level < Level.Value)
                {
                    Fsm.Event(Less);
                }
                else
                {
                    Fsm.Event(Equal);
                }
                return;
            }
        }
    }
}
