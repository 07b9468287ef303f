/*
 * Pushes two slide values into the draw call's dynamic material as _SlideX and _SlideY. Setting a
 * property to the value it already has does nothing, while SetSlide always pushes both values.
 */
using UnityEngine;

/// <summary>
/// 커스텀 쉐이더 문제로 기본 WidgetShader에 대한 점령패널이 Hue/Saturation이 정상적으로 적용되지 않는다.
/// -> Texture를 WidgetShader로 그리고 이 스크립트를 적용해주어야함
/// </summary>
[RequireComponent(typeof(UITexture))]
public class CustomTextureSlider : MonoBehaviour
{	
	private UITexture _uiTexture;
	private Material _textureMaterial;
	private float _sliderX;
	private float _sliderY;

	public float SliderX
	{
		get { return _sliderX; }
		set
		{
			if (_sliderX != value)
			{
				_sliderX = value;
				ForceUpdate();
			}
		}
	}

	public float SliderY
	{
		get { return _sliderY; }
		set
		{
			if (_sliderY != value)
			{
				_sliderY = value;
				ForceUpdate();
			}
		}
	}

	private void ForceUpdate()
	{
		// The UITexture and its material are looked up on the first push, not in Awake.
		if (null == _textureMaterial)
		{
			if (null == _uiTexture) { _uiTexture = GetComponent<UITexture>(); }
			_textureMaterial = _uiTexture.material;
		}

		// Before NGUI has built a draw call, nothing reaches the shader. The stored values are
		// applied on the next push.
		if (null == _uiTexture.drawCall || null == _uiTexture.drawCall.dynamicMaterial)
		{
			return;
		}

		_uiTexture.drawCall.dynamicMaterial.SetFloat("_SlideX", _sliderX);
		_uiTexture.drawCall.dynamicMaterial.SetFloat("_SlideY", _sliderY);
	}

	public void SetSlide(float x, float y)
	{
		_sliderX = x;
		_sliderY = y;
		ForceUpdate();
	}
}
