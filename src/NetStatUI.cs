/*
 * Shows the NetStatViewer send and receive logs on two UI labels and refreshes them every frame.
 */
using UnityEngine;

public class NetStatUI : MonoBehaviour {

    public UILabel revLabel;
    public UILabel sendLabel;

    public void SetText( string sendText, string revText )
    {
        // Either label may be left unassigned; an unassigned label is skipped.
        if( revLabel != null )
            this.revLabel.text = revText;

        if( sendLabel != null )
            this.sendLabel.text = sendText;
    }

    void Update()
    {
       this.SetText(NetStatViewer.Instance.GetSendLog(), NetStatViewer.Instance.GetRevLog());
    }

}
