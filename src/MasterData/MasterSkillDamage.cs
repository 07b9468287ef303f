using System;
using System.Collections.Generic;

namespace MasterData {
/// <summary>
/// 고정 스킬 데미지 정보.
/// </summary>
[Serializable]
public class MasterSkillDamage {
    /// <summary>ID.</summary>
    public uint ID;
	/// <summary>설명</summary>
	public string Desc;
    /// <summary>지역화된 설명.</summary>
    public string LocalDesc;
    /// <summary>슈터 데미지.</summary>
    public int ShooterDamage;
    /// <summary>드라이버 데미지.</summary>
    public int DriverDamage;
    /// <summary>차량 데미지.</summary>
    public int CarDamage;

	/// <summary>
	/// [AdditionalData]
	/// 1.지역화 변환에 사용될 데이터 묶음 가져오기
	/// </summary>
	/// <returns>The descprition parameter.</returns>
	object[] GetDescParam() {
		List<object> retVal = new List<object>();
        // A zero damage is left out entirely, so positions shift. With only CarDamage = -50, the
        // array is {50}.
        if (ShooterDamage != 0)
        {
            if (ShooterDamage < 0)
            {
                // Negative values are shown as positive magnitudes.
                retVal.Add(ShooterDamage * -1);
            }
            else
            {
                retVal.Add(ShooterDamage);
            }
        }
        if (DriverDamage != 0)
        {
            if (DriverDamage < 0)
            {
                retVal.Add(DriverDamage * -1);
            }
            else
            {
                retVal.Add(DriverDamage);
            }
        }
        if (CarDamage != 0)
        {
            if (CarDamage < 0)
            {
                retVal.Add(CarDamage * -1);
            }
            else
            {
                retVal.Add(CarDamage);
            }
        }
        return retVal.ToArray();
	}

    /// <summary>
    /// [AdditionalData]
    /// 1. 지역화된 설명을 반환한다.
    /// </summary>
    /// <value>The description.</value>
    public string SkillDamageDesc
    {
        // LocalDesc placeholders must match the count of nonzero damages.
        get { return Localization.Format(LocalDesc, GetDescParam()); }
	}

}
}
