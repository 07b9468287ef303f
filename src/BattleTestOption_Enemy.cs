/*
 * Shows enemy car movement and speed from BattleTestOptionManager in two inputs and writes parsed
 * values back; the manager's setters apply them at once to every graph-path player. Start also
 * clears the AI toggle.
 */
using UnityEngine;
using MAFIA;
using Singleton;

public class BattleTestOption_Enemy : MonoBehaviour
{
    public UIInput carMovement;
    public UIInput carSpeed;
    public UIToggle AI;

    void Start()
    {
        AI.value = false;

        carMovement.value = BattleTestOptionManager.Instance.carMovement.ToString();
        carSpeed.value = BattleTestOptionManager.Instance.carSpeed.ToString();
    }

    public void SetCarMovement()
    {
        BattleTestOptionManager.Instance.carMovement = System.Convert.ToSingle(carMovement.value);
    }

    public void SetCarSpeed()
    {
        BattleTestOptionManager.Instance.carSpeed = System.Convert.ToSingle(carSpeed.value);
    }

    public void SetAI()
    {
    }
}
