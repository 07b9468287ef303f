/*
 * A popup with one text input whose text goes to callbacks from ChatInputPopupData: ChangeInput
 * forwards each change, and SummitInput forwards non-empty text and then closes.
 */
using UnityEngine;

public class ChatInputPopupData
{
    public UILabel inputLabel;
    public System.Action<string> summitCallback;
    public System.Action<string> ChangeCallback;
}

public class ChatInputPopup : PopupBase
{
    #region Component


    public GameObject inputBar;

    public UIInput input;
 
    #endregion

    #region variables
    private ChatInputPopupData  _data;
    private bool _keyboardOpened = false;
    #endregion
    #region command like function

    public override void OnOpenEnter(object data, System.Action callback)
    {
        _data = (ChatInputPopupData)data;
        Init();
        base.OnOpenEnter(data,callback);
    }

    public void Init()
    {
        // Clearing both value and savedAs keeps earlier text from coming back; the label shows a
        // waiting text and the input takes focus.
        input.savedAs = string.Empty;
        input.value = string.Empty;
        input.label.text = Localization.Get("CODE_INPUT_WAIT");
        input.isSelected = true;
    }

    public void SummitInput()
    {
        // Empty text is not submitted, but the popup closes either way.
        if (!string.IsNullOrEmpty(input.value))
            if (null != _data.summitCallback) _data.summitCallback(input.value);
        
        Close();
    }

    public void ChangeInput()
    {
        if (null != _data.ChangeCallback) _data.ChangeCallback(input.value);
    }

    void Update()
    {
    }

    void SetKeyboardPosition()
    {
        _keyboardOpened = true;
    }
    #endregion
}
