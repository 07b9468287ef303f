/*
 * Inspector-editable AI stat values with defaults. SetData writes them into a MasterData.AIData
 * through a ref parameter, so the caller's variable receives them.
 */
using UnityEngine;
using UnityEngine.UI;

public class AITestData : MonoBehaviour
{
    /// <summary>
    /// Neutrality is marked from -1 to 1, while the personality values below are marked 0 to 1.
    /// </summary>
    [Range(-1, 1)]
    public double Neutrality;

    public int Gun_ID = 1;
    public int Character_ID = 5;
    public double Health = 350;
    public double Health_Regen = 35;
    public double RegenMax_Ratio = 70;
    public double Gun_Attack_Ratio = 1;

    [Range(0, 1)]
    public double Accuracy = 0.75;
    [Range(0, 1)]
    public double Aggressive = 0.55;
    [Range(0, 1)]
    public double Aim_Speed = 0.75;
    [Range(0, 1)]
    public double Coolness = 0.6;

    /// <summary>
    /// Copies all eleven fields onto the same-named members of ai as they are, with no clamping or
    /// checks.
    /// </summary>
    public void SetData(ref MasterData.AIData ai)
    {
        ai.Gun_ID = Gun_ID;
        ai.Character_ID = Character_ID;
        ai.Health = Health;
        ai.Health_Regen = Health_Regen;
        ai.RegenMax_Ratio = RegenMax_Ratio;
        ai.Gun_Attack_Ratio = Gun_Attack_Ratio;
        ai.Accuracy = Accuracy;
        ai.Aggressive = Aggressive;
        ai.Aim_Speed = Aim_Speed;
        ai.Coolness = Coolness;
        ai.Neutrality = Neutrality;
    }
}
