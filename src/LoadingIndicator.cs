/*
 * Shows the localized text for a message key under the loading indicator, and hides the label when
 * the key is null or empty.
 */
using UnityEngine;

public class LoadingIndicator : MonoBehaviour {

    #region Inspector

    public UILabel labelMsg;

    public void UpdateMsg(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            labelMsg.gameObject.SetActive(false);
        }
        else
        {
            labelMsg.gameObject.SetActive(true);
            labelMsg.text = Localization.Get(msg);
        }       

    }

    #endregion
}
