/*
 * Creates the stubs that receive battle messages and, outside client mode with a NetClient given,
 * attaches them to it. mfStub logs each received call name to the stat viewer.
 */
using MafiaPacket;
using Nettention.Proud;

#region stub
public class mfStub : BT2C.Stub
{
    /// <summary>
    /// Logs each received call's method name with a rev prefix; the parameters string is not
    /// logged.
    /// </summary>
    public override void NotifyCallFromStub(RmiID RMIId, string methodName, string parameters)
    {
        string text = string.Format("rev : {0}", methodName);
        Singleton.Singleton<NetStatViewer>.Instance.AddRevPaketString(text);
    }

};
#endregion

public class mfStubServer
{
    public C2C.Stub m_C2CStub;
    public mfStub m_BT2CStub;

    private bool clientMode = false;

    public void Start(bool clientServerMode, NetClient netClient)
    {
        clientMode = clientServerMode;

        #region direct client to client startstub setting
        // Creation and attachment happen together, so a stub created by an earlier Start is not
        // attached by a later one, even if clientMode changes or a NetClient becomes available.
        if (m_BT2CStub == null)
        {
            m_BT2CStub = new mfStub();

            if (netClient != null && clientMode == false)
            {
                #region direct client to client stub attach
                netClient.AttachStub(m_BT2CStub);
                #endregion
            }
        }
        #endregion

        #region client to client startstub setting
        if (m_C2CStub == null)
        {
            m_C2CStub = new C2C.Stub();

            if (netClient != null && clientMode == false)
            {
                #region client to client stub attach
                netClient.AttachStub(m_C2CStub);
                #endregion
            }
        }
        #endregion
    }
}
