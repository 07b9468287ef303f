using System;

namespace MasterData {
/// <summary>
/// A condition row whose values can feed status effect description text.
/// </summary>
[Serializable]
public class MasterSkillStatusEffectCondition {
    /// <summary>ID.</summary>
    public uint ConditionID;
    /// <summary>설명.</summary>
    public string Desc;
    /// <summary>조건. </summary>
    public int Condition;
    /// <summary>Value1.</summary>
    public float Value1;
    /// <summary>Value2.</summary>
    public float Value2;
    /// <summary>Value3.</summary>
    public float Value3;

    /// <summary>
    /// 1. UI에 표시할 값을 반환한다.
    /// </summary>
    public object GetSkillDescParam()
    {
        switch((DefsBattle.SkillStatusEffectCondition)Condition)
        {
            // Only this condition type supplies a UI value. Every other type yields null.
            case DefsBattle.SkillStatusEffectCondition.OverStatusEffectCount:   // 해당 타입만 UI에 표시되도록한다.
                return Value1;
        }
        return null;
    }
}
}
