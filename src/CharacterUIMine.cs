/*
 * Shows a character card as owned or not owned. UpdateUI swaps the icon sprite, recolours two
 * groups of labels, and toggles two sets of objects in opposite ways. It also drives the agit
 * camera's ColorCorrectionCurves: for a card that is not owned it turns on zero saturation, and
 * for an owned card it turns the effect off. OnDisable puts back the saturation recorded during
 * the last UpdateUI call and turns the effect off.
 */
using UnityEngine;

public class CharacterUIMine : MonoBehaviour
{
	public UISprite spriteCharacterIcon;
	public UILabel[] labelBrownColors;
	public UILabel[] labelGrayColors;
	public Color disableColor;
	public Color brownColor;
	public Color grayColor;
	public GameObject[] objectEnable;
	public GameObject[] objectDisable;
	[HideInInspector]
	public string enableCharacterIconName;
	[HideInInspector]
	public string disableCharacterIconName;
	/// <summary>
	/// Taken from the agit camera in UpdateUI; every colorCorrection branch is skipped when that
	/// camera or its component is missing.
	/// </summary>
	private UnityStandardAssets.ImageEffects.ColorCorrectionCurves colorCorrection;
	/// <summary>
	/// This value is recorded on every UpdateUI call. After a call for a card that is not owned, a
	/// second call records 0, and OnDisable then restores 0.
	/// </summary>
	private float lastSaturation;
	public void UpdateUI(bool isMine)
	{
		Camera camera = Singleton.Singleton<MafiaCameraManager>.Instance.FindCamera(MafiaCustomCameraType.AgitCamera);
		if (camera != null)
		{
			colorCorrection = camera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>();
		}
		// If the camera is missing on a later call, the component found on an earlier call is
		// still used.
		if (colorCorrection != null)
		{
			lastSaturation = colorCorrection.saturation;
		}
		if (isMine)
		{
			if (spriteCharacterIcon != null)
			{
				spriteCharacterIcon.spriteName = enableCharacterIconName;
			}
			for (int i = 0; i < labelBrownColors.Length; i++)
			{
				labelBrownColors[i].color = brownColor;
			}
			for (int j = 0; j < labelGrayColors.Length; j++)
			{
				labelGrayColors[j].color = grayColor;
			}
			if (colorCorrection != null)
			{
				colorCorrection.enabled = false;
			}
			SetObjectEnable(true);
		}
		else
		{
			if (spriteCharacterIcon != null)
			{
				spriteCharacterIcon.spriteName = disableCharacterIconName;
			}
			for (int k = 0; k < labelBrownColors.Length; k++)
			{
				labelBrownColors[k].color = disableColor;
			}
			for (int l = 0; l < labelGrayColors.Length; l++)
			{
				labelGrayColors[l].color = disableColor;
			}
			if (colorCorrection != null)
			{
				colorCorrection.enabled = true;
				colorCorrection.saturation = 0f;
			}
			SetObjectEnable(false);
		}
	}
	/// <summary>
	/// Objects in objectEnable follow the flag, and objects in objectDisable get the opposite.
	/// </summary>
	private void SetObjectEnable(bool enableValue)
	{
		for (int i = 0; i < objectEnable.Length; i++)
		{
			objectEnable[i].SetActive(enableValue);
		}
		for (int j = 0; j < objectDisable.Length; j++)
		{
			objectDisable[j].SetActive(!enableValue);
		}
	}
	/// <summary>
	/// This only restores the effect if a component was found. Otherwise the camera is left as it
	/// is.
	/// </summary>
	private void OnDisable()
	{
		if (colorCorrection != null)
		{
			colorCorrection.saturation = lastSaturation;
			colorCorrection.enabled = false;
		}
	}
}
