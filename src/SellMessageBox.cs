/*
 * Fills a sell confirmation box with a message, currency icon and price. It also points any child
 * button named "OK" at okTarget's okFunc, and disables that link when no target is given.
 */
using UnityEngine;

public class SellMessageBox : MonoBehaviour {
    public UILabel messageLabel;

    public GameObject cashIcon;
    public GameObject goldIcon;
    public UILabel priceLabel;

	public void SetMessageBox(string message, int cash, int gold , GameObject okTarget = null, string okFunc = "")
	{
        messageLabel.text = message;

        // Both icons show when both amounts are positive. The gold block runs second, so e.g. cash
        // 100 and gold 50 shows "50" in the gold color.
        cashIcon.SetActive(cash > 0);
        goldIcon.SetActive(gold > 0);

        // An amount of zero or less leaves the label's existing text and color unchanged.
        if(cash > 0)
        {
            priceLabel.color = PluginUtil.GetCashColor();
            priceLabel.text = cash.ToString();
        }

        if (gold > 0)
        {
            priceLabel.color = PluginUtil.GetGoldColor();
            priceLabel.text = gold.ToString();
        }

        UIButton[] buttons = GetComponentsInChildren<UIButton>();

        for(int i = 0; i < buttons.Length; i++)
        {
            if(buttons[i].name == "OK")
            {
                UIButtonMessage m = buttons[i].GetComponent<UIButtonMessage>();

                // The component is added when missing, so every OK button can be linked.
                if (m == null)
                    m = buttons[i].gameObject.AddComponent<UIButtonMessage>();
            
                m.target = okTarget; 
                m.functionName = okFunc;
                // With a null target the message component is disabled, so the button sends
                // nothing.
                m.enabled = okTarget != null;
            }
        }
     

    }
}
