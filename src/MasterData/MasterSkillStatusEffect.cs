using System;
using System.Collections.Generic;

namespace MasterData {
/// <summary>
/// 스킬 상태이상의 정보.
/// </summary>
[Serializable]
public class MasterSkillStatusEffect {
    /// <summary>ID.</summary>
    public uint StatusEffectID;
    /// <summary>스킬 ID.</summary>
    public uint SkillID;
    /// <summary>상태이상 그룹. 홈 찌의 상태이상 아이콘 표시 용도.</summary>
    public uint StatusEffectGroupID;
	/// <summary>설명</summary>
	public string Desc;
	/// <summary>이름.</summary>
	public string Name;
    /// <summary>짧은 설명.</summary>
    public string DescShort;
    /// <summary>동적인 부분만 표시.</summary>
    public string Value_Desc;
    /// <summary>타입.</summary>
    public int Type;
    /// <summary>AppliedObject.</summary>
    public int What;
    /// <summary>Value1.</summary>
    public int Value1;
    /// <summary>Value2.</summary>
    public float Value2;
    /// <summary>Value3.</summary>
    public float Value3;
    /// <summary>Value4.</summary>
    public float Value4;
    /// <summary>관련된 스텟.</summary>
    public int RelatedStatus;
    /// <summary>시작 조건</summary>
    public uint StartConditionID;
    /// <summary>업데이트 조건</summary>
    public uint UpdateConditionID;
    /// <summary>끝.</summary>
    public uint EndConditionID;
    /// <summary>다음 상태 이상 조건.</summary>
    public uint NextSECondition;
    /// <summary>다음 상태이상1.</summary>
    public uint NextSE1;
    /// <summary>다음 상태이상2.</summary>
    public uint NextSE2;
	/// <summary>다음 상태이상3.</summary>
	public uint NextSE3;
    /// <summary>다음 상태이상4.</summary>
    public uint NextSE4;
    /// <summary>다음 상태이상5.</summary>
    public uint NextSE5;
	/// <summary>이전 상태이상 삭제.</summary>
	public uint DeletePrevSE;
    /// <summary>조준점 표시. 0이면 기본 조준점.</summary>
    public uint CrossHairIndicator;
    /// <summary>아이콘 에셋 번들.</summary>
    public string Icon_AssetBundleName;
    /// <summary>아이콘.</summary>
    public string Icon;
    /// <summary>Effect Prefab.</summary>
    public string EffectPrefab01;
    /// <summary>Effect Prefab2.</summary>
    public string EffectPrefab02;
    /// <summary>Effect Prefab3.</summary>
    public string EffectPrefab03;
    /// <summary>Effect Prefab.</summary>
    public string ActionEffectPrefab01;
    /// <summary>Effect Prefab2.</summary>
    public string ActionEffectPrefab02;
    /// <summary>Effect Prefab3.</summary>
    public string ActionEffectPrefab03;
    /// <summary>연출 스크립트.</summary>
	public string StatusEffectBehaviourName;
	/// <summary>아이콘 표시.</summary>
	public uint Show_Icon;
	/// <summary>
	/// [AdditionalData]
	/// 1.NextSE1~5에 저장된 다음 상태 이상 가져오기
	/// </summary>
	/// <returns>The next se.</returns>
	public uint[] GetAllNextSE() {
        // The order is fixed: index 0 is NextSE1 through index 4 is NextSE5. Unused slots stay in
        // the array as whatever value the table holds, so callers must filter them.
        return new uint[] { NextSE1, NextSE2, NextSE3, NextSE4, NextSE5 };
    }
	
	/// <summary>
	/// [AdditionalData]
	/// 1.지역화된 이름 가져오기
	/// </summary>
	/// <returns>The skill name.</returns>
	public string GetStatusEffectName() {
		// Name is a localization key, not display text.
		return Localization.Get(Name);
	}
	
	/// <summary>
	/// [AdditionalData]
	/// 1.조준점 표시 여부 가져오기
	/// 2.섬광탄 스킬 전용.
	/// </summary>
	/// <value><c>true</c> if CrossHairIndicator; otherwise, <c>false</c>.</value>
	public bool IsCrossHairIndicator {
        // Any nonzero value counts as on; the value itself is not used here.
        get { return CrossHairIndicator == 0 ? false : true; }
	}
    /// <summary>
    /// [AdditionalData]
    /// 1. 시작, 업데이트, 종료 조건 중에서 UI에 보여줄 값이 있으면 반환한다.
    /// </summary>
    object GetConditionParam()
    {
        // A condition ID of 1 is skipped in all three checks. The first condition that resolves to
        // a row wins, even if its param is null.
        if (StartConditionID != 1)
        {
            MasterSkillStatusEffectCondition data = MasterTable.Instance.GetMasterSkillCondition(StartConditionID);
            if (data != null)
                return data.GetSkillDescParam();
        }
        if (UpdateConditionID != 1)
        {
            MasterSkillStatusEffectCondition data = MasterTable.Instance.GetMasterSkillCondition(UpdateConditionID);
            if (data != null)
                return data.GetSkillDescParam();
        }
        if (EndConditionID != 1)
        {
            MasterSkillStatusEffectCondition data = MasterTable.Instance.GetMasterSkillCondition(EndConditionID);
            if (data != null)
                return data.GetSkillDescParam();
        }
        // An empty string, not null, is the fallback, so the last format slot always holds
        // something.
        return string.Empty;
    }
	
	/// <summary>
	/// [AdditionalData]
	/// 1.지역화 변환에 사용될 데이터 묶음 가져오기
	/// </summary>
	/// <returns>The descprition parameter.</returns>
	object[] GetDescParam() {
		List<object> retVal = new List<object>();
		// What is added only when nonzero, so every later index shifts down by one when it is
		// zero. Desc strings must match that layout.
		if (What != 0) {
			retVal.Add (What);
		}
		// Values are shown as magnitudes. For example, Value1 = -30 becomes 30, so the sign never
		// reaches the text.
		if (Value1 < 0) {
			retVal.Add(Value1 * -1);
		} else {
			retVal.Add(Value1);
		}
		if (Value2 < 0) {
			retVal.Add(Value2 * -1);
		} else {
			retVal.Add(Value2);
		}
		if (Value3 < 0) {
			retVal.Add(Value3 * -1);
		} else {
			retVal.Add(Value3);
		}
		if (Value4 < 0) {
			retVal.Add(Value4 * -1);
		} else {
			retVal.Add(Value4);
		}
        // The condition param is always the last argument, after the four values.
        retVal.Add(GetConditionParam());
        return retVal.ToArray();
	}

    /// <summary>
    /// [AdditionalData]
    /// 1.지역화된 스킬 설명 가져오기
    /// 2.툴팁에 사용한다.
    /// </summary>
    /// <value>The description.</value>
    public string Description {
        // Builds the argument list again on every read, including the condition table lookups.
        get { return Localization.Format(Desc, GetDescParam()); }
	}
    public List<PrepareAsset> GetLoadAssetKeyList(LoadedAssetType assetType)
    {
        List<PrepareAsset> retVal = new List<PrepareAsset>();
        // The icon is added only when both the bundle and the asset name are set.
        if (!string.IsNullOrEmpty(Icon_AssetBundleName) && !string.IsNullOrEmpty(Icon))
        {
            retVal.Add(new PrepareAsset(new LoadedAssetKey(Icon_AssetBundleName, Icon), assetType));
        }
        // Unlike the icon check, these use Length, so a null field throws here. ActionEffectPrefab
        // fields are not preloaded.
        if (EffectPrefab01.Length > 0)
            retVal.Add(new PrepareAsset(new LoadedAssetKey("battle__statuseffect", EffectPrefab01), assetType));
        if (EffectPrefab02.Length > 0)
            retVal.Add(new PrepareAsset(new LoadedAssetKey("battle__statuseffect", EffectPrefab02), assetType));
        if (EffectPrefab03.Length > 0)
            retVal.Add(new PrepareAsset(new LoadedAssetKey("battle__statuseffect", EffectPrefab03), assetType));
        // The behaviour name is loaded from the same bundle as the effect prefabs.
        if (StatusEffectBehaviourName.Length > 0)
            retVal.Add(new PrepareAsset(new LoadedAssetKey("battle__statuseffect", StatusEffectBehaviourName), assetType));


        return retVal;
    }
}
}
