/*
 * PlayMaker state action that writes one personal-data field of the ShooterAI on shooterAIObj each
 * time its state is entered. OnEnter first resolves and caches the ShooterAI component. _SetValue
 * then limits the value according to Type and dispatches through a switch to the matching field.
 * Without the object or the component nothing is written.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Writes one chosen personal-data field. The ratio fields (aggressiveness and accuracy onward)
    /// are clamped to 0.001 to 0.999; the time and count fields are written as given.
    /// </summary>
    [ActionCategory("EventAI / ShooterAI의 ShooterAIPersonalData 값을 변경하는 Action")]
    public class FSM_EventAI_Action_SetShooterAIPersonalData : FsmStateAction
    {
        public FsmGameObject shooterAIObj;

        /// <summary>
        /// Chooses the one field this action instance writes on every entry.
        /// </summary>
        public ShooterAIPersonalDataType Type;

        public float value = 0f;

        ShooterAI shooterAI;

        /// <summary>
        /// Member order matters: _SetValue tests Type &gt;= accuracy, so every member declared
        /// after accuracy counts as a ratio. Inserting or moving a member changes which fields get
        /// clamped.
        /// </summary>
        public enum ShooterAIPersonalDataType
        {
            crouchFrequencyTime,
            standFrequencyTime,
            aggressiveness,
            fireTermSecMin,
            fireTermSecMax,
            fireSequentialMin,
            fireSequentialMax,
            accuracy,
            aimSpeed,
            reloadBulletRatioStart,
            reloadBulletRatioEnd,
            reloadProbabilityEnd,
            targetCoreRate,
            careful
        }

        public override void OnEnter()
        {
            _Init();

            _SetValue();
        }

        private void _Init()
        {
            // The lookup runs only while nothing is cached, so the first ShooterAI found stays the
            // target even if shooterAIObj changes later.
            if (shooterAI == null && shooterAIObj != null && shooterAIObj.Value != null)
            {
                shooterAI = shooterAIObj.Value.GetComponent<ShooterAI>();
            }
        }

        void _SetValue()
        {
            if (shooterAI == null)
                return;


            // Only the ratio Types are clamped. The clamped value also overwrites the public field.
            bool ratio = Type == ShooterAIPersonalDataType.aggressiveness || Type >= ShooterAIPersonalDataType.accuracy;
            // Example: with Type aimSpeed, 1.2 is stored as 0.999 and -0.3 as 0.001; with Type
            // fireTermSecMax, 1.2 is stored as 1.2.
            if (ratio && value <= 0.0f) value = 0.001f;
            if (ratio && value >= 1.0f) value = 0.999f;
            // Each case writes the personal-data field of the same name; a Type value outside the
            // declared members matches no case and writes nothing.
            switch (Type)
            {
                case ShooterAIPersonalDataType.crouchFrequencyTime:
                    shooterAI.shooterAIPersonalData.crouchFrequencyTime = value;
                    break;
                case ShooterAIPersonalDataType.standFrequencyTime:
                    shooterAI.shooterAIPersonalData.standFrequencyTime = value;
                    break;
                case ShooterAIPersonalDataType.aggressiveness:
                    shooterAI.shooterAIPersonalData.aggressiveness = value;
                    break;
                case ShooterAIPersonalDataType.fireTermSecMin:
                    shooterAI.shooterAIPersonalData.fireTermSecMin = value;
                    break;
                case ShooterAIPersonalDataType.fireTermSecMax:
                    shooterAI.shooterAIPersonalData.fireTermSecMax = value;
                    break;
                case ShooterAIPersonalDataType.fireSequentialMin:
                    shooterAI.shooterAIPersonalData.fireSequentialMin = value;
                    break;
                case ShooterAIPersonalDataType.fireSequentialMax:
                    shooterAI.shooterAIPersonalData.fireSequentialMax = value;
                    break;
                case ShooterAIPersonalDataType.accuracy:
                    shooterAI.shooterAIPersonalData.accuracy = value;
                    break;
                case ShooterAIPersonalDataType.aimSpeed:
                    shooterAI.shooterAIPersonalData.aimSpeed = value;
                    break;
                case ShooterAIPersonalDataType.reloadBulletRatioStart:
                    shooterAI.shooterAIPersonalData.reloadBulletRatioStart = value;
                    break;
                case ShooterAIPersonalDataType.reloadBulletRatioEnd:
                    shooterAI.shooterAIPersonalData.reloadBulletRatioEnd = value;
                    break;
                case ShooterAIPersonalDataType.reloadProbabilityEnd:
                    shooterAI.shooterAIPersonalData.reloadProbabilityEnd = value;
                    break;
                case ShooterAIPersonalDataType.targetCoreRate:
                    shooterAI.shooterAIPersonalData.targetCoreRate = value;
                    break;
                case ShooterAIPersonalDataType.careful:
                    shooterAI.shooterAIPersonalData.careful = value;
                    break;
            }
        }
    }
}
