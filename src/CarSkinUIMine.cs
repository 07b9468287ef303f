/*
 * Switches the car panel between owned and not-owned looks: label colours, two groups of objects,
 * and greyscale through the agit camera's ColorCorrectionCurves. The camera's original saturation
 * is kept in lastSaturation and restored in OnDisable.
 */
using Singleton;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

	public class CarSkinUIMine : MonoBehaviour
	{
		public UILabel[] labelBrownColors;
		public UILabel[] labelGrayColors;

		public GameObject[] objectEnable;
		public GameObject[] objectDisable;

		public Color disableColor;
		public Color brownColor;
		public Color grayColor;

		private ColorCorrectionCurves colorCorrection;
		private float lastSaturation;

		public void UpdateUI(bool isMine)
		{
			Camera camera = Singleton<MafiaCameraManager>.Instance.FindCamera(MafiaCustomCameraType.AgitCamera);
			// If the camera is not found, the component found on an earlier call is used again.
			if (camera != null)
			{
				colorCorrection = camera.GetComponent<ColorCorrectionCurves>();
			}

			// A zero saturation is not recorded, so the 0 set by the not-owned path never replaces
			// the stored value; an original 1 survives a switch to 0 and is restored on disable.
			if (colorCorrection != null && colorCorrection.saturation != 0)
			{
				lastSaturation = colorCorrection.saturation;
			}

			if (isMine)
			{
				// 갈색 텍스트
				for (int i = 0; i < labelBrownColors.Length; i++)
				{
					labelBrownColors[i].color = brownColor;
				}

				// 회색 텍스트
				for (int i = 0; i < labelGrayColors.Length; i++)
				{
					labelGrayColors[i].color = grayColor;
				}

				// 흑백 되돌리기
				if (colorCorrection != null)
				{
					colorCorrection.enabled = false;
				}

				// 불끄기
				for (int i = 0; i < objectEnable.Length; i++)
				{
					objectEnable[i].SetActive(true);
				}
				for (int i = 0; i < objectDisable.Length; i++)
				{
					objectDisable[i].SetActive(false);	
				}
			}
			else
			{
				// 갈색 텍스트
				for (int i = 0; i < labelBrownColors.Length; i++)
				{
					labelBrownColors[i].color = disableColor;
				}

				// 회색 텍스트
				for (int i = 0; i < labelGrayColors.Length; i++)
				{
					labelGrayColors[i].color = disableColor;
				}

				// 흑백
				if (colorCorrection != null)
				{
					colorCorrection.enabled = true;
					colorCorrection.saturation = 0f;
				}

				// 불켜기
				for (int i = 0; i < objectEnable.Length; i++)
				{
					objectEnable[i].SetActive(false);
				}
				for (int i = 0; i < objectDisable.Length; i++)
				{
					objectDisable[i].SetActive(true);
				}
			}
		}

		void OnDisable()
		{
			if (colorCorrection != null)
			{
				colorCorrection.saturation = lastSaturation;
				colorCorrection.enabled = false;
			}
		}
	}
