/// <summary>
/// Slider with a count label, set from a value and its maximum.
/// </summary>
public class MafiaSlider : UISlider
{
	public UILabel label;

	public void SetValueWithLabel(float current, float max, string text)
	{
		value = max > 0f ? current / max : 0f;
		label.text = text;
	}
}
