/*
 * Switches a UILabel between its normal colours and the configured disabled colours for both text
 * and effect. The normal colours are captured when the label is first found, in Awake or on first
 * use. SetDisable(false) then restores what the label looked like at that moment.
 */
using UnityEngine;


[RequireComponent(typeof(UILabel))]
public class UIDisableLabel : MonoBehaviour
{
    public Color labelDisableColor = new Color();
    public Color labelEffectDisableColor = new Color();

    private Color _labelNormalColor = new Color();
    private Color _labelEffectNormalColor = new Color();

    private UILabel _label = null;
    public UILabel Label
    {
        get
        {
            if (null == _label)
            {
                Init();
            }
            return _label;
        }
    }

    public void Awake()
    {
        Init();
    }

    private void Init()
    {
        if (null == _label)
        {
            _label = GetComponent<UILabel>();
        }
        if (null != _label)
        {
            _labelNormalColor = _label.color;
            _labelEffectNormalColor = _label.effectColor;
        }
    }

    public void SetDisable(bool disable)
    {
        // Calling this before Awake initializes the label lazily and captures its colours at that
        // moment.
        if (null == _label)
        {
            Init();
        }

        if (disable)
        {
            _label.color = labelDisableColor;
            _label.effectColor = labelEffectDisableColor;
        }
        else
        {
            _label.color = _labelNormalColor;
            _label.effectColor = _labelEffectNormalColor;
        }
    }
}
