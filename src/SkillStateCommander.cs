/*
 * Binds a skill to its state machine and relays slide-button events. InitData runs Init, creating
 * fresh SkillStateData, then stores the skill. ReqSlideBtn and InputSlideBtn invoke their
 * delegates only when one is attached.
 */
using System;

public class SkillStateCommander : StateCommanderBase
{
    public SkillStateData skillStateData;
    public Action ReqSlideBtnCallBack;
	public Action<float> InputSlideBtnCallBack;

    public override void Init()
    {
        base.Init();

        skillStateData = new SkillStateData();

        this.stateData = skillStateData;
    }

    public void InitData(mfSkillBase OwnerSkill)
    {
        Init();

        skillStateData.skill = OwnerSkill;
    }

    public void ReqSlideBtn()
    {
        if(ReqSlideBtnCallBack != null)
        {
            ReqSlideBtnCallBack();
        }
    }

	public void InputSlideBtn(float inputValue)
	{
		if (InputSlideBtnCallBack != null)
		{
            InputSlideBtnCallBack(inputValue);
		}
	}
}
