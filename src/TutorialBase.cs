using UnityEngine;

/// <summary>
/// One step of a tutorial prefab, run by the PlayMaker graphs on its object. The flags say which
/// battle UI stays shown while the step plays; IncludeDepthCheck puts dialogues above its panel.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class TutorialBase : MonoBehaviour
{
	public bool IncludeDepthCheck = false;

	public bool Hp_UI = true;
	public bool FireBtn = true;
	public bool SkillBtnDefault_Btn = true;
	public bool SkillButton1_Btn = true;
	public bool SkillButton2_Btn = true;
	public bool SkillButton_ThrowBtn = true;
	public bool Charging = true;
	public bool MenuBtn = true;
	public bool PvE_UI = true;
	public bool GunSwapBtn = true;

	/// <summary>
	/// Runs the step's per-frame update now, so its graphs see a change without waiting a frame.
	/// </summary>
	public void ForcedUpdate()
	{
		gameObject.SendMessage("Update", SendMessageOptions.DontRequireReceiver);
	}
}
