/*
 * Shows skill cooldown: while driver is set, Update fills gauge with coolTimeNow / coolTimeMax,
 * and IsCoolTime reports whether that ratio is still below one.
 */
using UnityEngine;

public class FriendFireBtn : MonoBehaviour
{
    public UIButton button;
    Driver driver;
    SkillBaseData driverSkillData;

    public UISprite gauge;
    // Use this for initialization
    void Start()
    {

    }

    public void Prepare()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (driver)
        {
            gauge.fillAmount = driverSkillData.coolTimeNow / driverSkillData.coolTimeMax;
        }
    }

    public bool IsCoolTime()
    {
        return driver && driverSkillData.coolTimeNow < driverSkillData.coolTimeMax;
    }

}
