/*
 * Colors a UILabel by gun grade, setting both its text color and its effect color from values set
 * in the inspector. The last grade is kept in _grade so SetDisable can switch to the matching
 * disabled colors and back. SetGradeLabel also writes the localized grade name.
 */
using UnityEngine;


[ RequireComponent( typeof(UILabel) ) ]
public class GunLabelGrade : MonoBehaviour
{
	public Color	labelColorNormal;
	public Color	labelColorRare;
	public Color	labelColorEpic;
	public Color	labelColorLegendary;
	public Color	labelEffectColorNormal;
	public Color	labelEffectColorRare;
	public Color	labelEffectColorEpic;
	public Color	labelEffectColorLegendary;

	/// <summary>
	/// The disabled colors have hex defaults that inspector values replace.
	/// </summary>
	public Color	disableLabelColorNormal = Util.HexToRGB( "f1f1f1" );
	public Color	disableLabelColorRare = Util.HexToRGB( "c7c7c7" );
	public Color	disableLabelColorEpic = Util.HexToRGB( "cacaca" );
	public Color	disableLabelColorLegendary = Util.HexToRGB( "f1f1f1" );
	public Color	disableLabelEffectColorNormal = Util.HexToRGB( "464646" );
	public Color	disableLabelEffectColorRare = Util.HexToRGB( "464646" );
	public Color	disableLabelEffectColorEpic = Util.HexToRGB( "464646" );
	public Color	disableLabelEffectColorLegendary = Util.HexToRGB( "464646" );

	UILabel			_label;
	GunGrade 		_grade;


	/// <summary>
	/// Caches the required UILabel; every other method writes through it, so Awake must have run
	/// before they are called.
	/// </summary>
	void		Awake()
	{
		_label = gameObject.GetComponent<UILabel>();
	}

	/// <summary>
	/// Casts a raw grade number to GunGrade, then sets the text after the colors.
	/// </summary>
	public void  SetGrade( uint gunGrade, string labelStr )
	{
		SetGrade( (GunGrade) gunGrade );
		_label.text = labelStr;
	}

	public void  SetGrade( GunGrade gunGrade, string labelStr )
	{
		SetGrade( gunGrade );
		_label.text = labelStr;
	}

	public void	HideGradeLabel()
	{
		_label.text = string.Empty;
	}

	/// <summary>
	/// A grade outside the four cases is still stored but leaves the colors unchanged.
	/// </summary>
	public void SetGrade( GunGrade gunGrade )
	{
		_grade = gunGrade;

        switch ( gunGrade )
        {
        	case GunGrade.Common :
				_label.color = labelColorNormal;
				_label.effectColor = labelEffectColorNormal;
        		break;

        	case GunGrade.Rare :
        		_label.color = labelColorRare;
        		_label.effectColor = labelEffectColorRare;
				break;

			case GunGrade.Epic :
				_label.color = labelColorEpic;
				_label.effectColor = labelEffectColorEpic;
				break;

			case GunGrade.Legendary :
				_label.color = labelColorLegendary;
				_label.effectColor = labelEffectColorLegendary;
				break;
        }
	}

	/// <summary>
	/// Re-enabling reapplies the normal colors for the stored grade through SetGrade.
	/// </summary>
	public void SetDisable( bool disable )
	{
		if ( disable )
		{
			switch ( _grade )
			{
				case GunGrade.Common :
	        		_label.color = disableLabelColorNormal;
	        		_label.effectColor = disableLabelEffectColorNormal;
	        		break;

				case GunGrade.Rare :
	        		_label.color = disableLabelColorRare;
	        		_label.effectColor = disableLabelEffectColorRare;
					break;

				case GunGrade.Epic :
	        		_label.color = disableLabelColorEpic;
	        		_label.effectColor = disableLabelEffectColorEpic;
					break;

				case GunGrade.Legendary :
	        		_label.color = disableLabelColorLegendary;
	        		_label.effectColor = disableLabelEffectColorLegendary;
					break;
			}
		}
		else
			SetGrade( _grade );
	}


	/// <summary>
	/// Sets the colors first, then the text; the default branch writes a fixed English text because
	/// no localization key matches.
	/// </summary>
	public void SetGradeLabel( GunGrade grade )
	{
		SetGrade( grade );

		switch( grade )
		{
			case GunGrade.Common :
				_label.text = Localization.Get( "Label_COMMON" );
				break;

			case GunGrade.Rare :
				_label.text = Localization.Get( "Label_RARE" );
				break;

			case GunGrade.Epic :
				_label.text = Localization.Get( "Label_EPIC" );
				break;

			case GunGrade.Legendary :
				_label.text = Localization.Get( "Label_LEGENDARY" );
				break;
			default:
				_label.text = "Invalid Grade";
				break;
		}
	}
}
