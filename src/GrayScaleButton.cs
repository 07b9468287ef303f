/*
 * A disable-aware button that also greys out its visuals. Init collects the sprites, textures and
 * UIDisableLabels on this object and its children. Setting isEnabled to false puts the button into
 * the Disabled state and turns grayscale on for each collected widget, and setting it to true
 * reverses both.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIButton 에 비활성 버튼이 추가됨.
/// 비활성 버튼인 경우 OnClick 시 OnDisableClick이 호출됨.
/// </summary>
public class GrayScaleButton : DisableButton
{
	/// <summary>
	/// These lists are filled only by Init. Widgets added as children later are not affected until
	/// Init runs again.
	/// </summary>
	private List<UISprite> _sprites = new List<UISprite>();
	private List<UITexture> _textures = new List<UITexture>();
	private List<UIDisableLabel> _labels = new List<UIDisableLabel>();
	
	public GrayScaleButton() {}

	public void Awake()
	{
		Init();
	}

	public void Init()
	{
		_sprites.Clear();
		_textures.Clear();
		_labels.Clear();

		UISprite thisSprite = this.GetComponent<UISprite>();
		if (null != thisSprite)
		{
			_sprites.Add(thisSprite);
		}

		UITexture thisTexture = this.GetComponent<UITexture>();
		if (null != thisTexture)
		{
			_textures.Add(thisTexture);
		}

		_sprites.AddRange(this.GetComponentsInChildren<UISprite>());
		_textures.AddRange(this.GetComponentsInChildren<UITexture>());
		_labels.AddRange(this.GetComponentsInChildren<UIDisableLabel>());
	}

	/// <summary>
	/// This override has an empty body, so the base class's disable handling does not run for this
	/// button.
	/// </summary>
	protected override void OnDisable()
	{

	}

	public override bool isEnabled
	{
		get
		{
			return base.isEnabled;
		}
		set
		{
			// Disabling first sets the state immediately, then again through the base setter. The
			// labels, sprites and textures are greyed in that order.
			if (false == value)
			{
				SetState(UIButtonColor.State.Disabled, true);
				base.isEnabled = false;

				for (int i = 0, max = _labels.Count; i < max; ++i)
				{
					_labels[i].SetDisable(true);
				}

				for (int i = 0, max = _sprites.Count; i < max; ++i)
				{
					_sprites[i].GrayScale(true);
				}

				for (int i = 0, max = _textures.Count; i < max; ++i)
				{
					_textures[i].SetGrayScale(true);
				}
			}
			else
			{
				// The base setter sets the state to Normal before the greying is removed.
				base.isEnabled = true;

				for (int i = 0, max = _labels.Count; i < max; ++i)
				{
					_labels[i].SetDisable(false);
				}

				for (int i = 0, max = _sprites.Count; i < max; ++i)
				{
					_sprites[i].GrayScale(false);
				}

				for (int i = 0, max = _textures.Count; i < max; ++i)
				{
					_textures[i].SetGrayScale(false);
				}
			}
		}
	}
}
