// Stand-in for ProudNet (Nettention.Proud): RmiContext, how an RMI is sent or where it came from, with its encryption and compression modes.
namespace Nettention.Proud
{
    public enum EncryptMode
    {
        EM_None,
        EM_Secure,
        EM_Fast
    }

    public enum CompressMode
    {
        CM_None
    }

    public class RmiContext
    {
        public static readonly RmiContext ReliableSend = new RmiContext();
        public static readonly RmiContext SecureReliableSend = new RmiContext { encryptMode = EncryptMode.EM_Secure };
        public static readonly RmiContext FastEncryptedReliableSend = new RmiContext { encryptMode = EncryptMode.EM_Fast };

        public HostID sentFrom = HostID.HostID_None;
        public bool relayed;
        public object hostTag;
        public EncryptMode encryptMode = EncryptMode.EM_None;
        public CompressMode compressMode = CompressMode.CM_None;
    }

    public class ReceivedMessage
    {
        private readonly HostID m_remoteHostID;
        private readonly Message m_message;
        private readonly EncryptMode m_encryptMode;
        private readonly CompressMode m_compressMode;

        internal ReceivedMessage(HostID remoteHostID, Message message, RmiContext rmiContext)
        {
            m_remoteHostID = remoteHostID;
            m_message = message;
            m_encryptMode = rmiContext.encryptMode;
            m_compressMode = rmiContext.compressMode;
        }

        public HostID RemoteHostID
        {
            get { return m_remoteHostID; }
        }

        /// <summary>
        /// Always false in this stub, even when the context's relayed flag is set; in ProudNet it
        /// tells whether the message came through a relay.
        /// </summary>
        public bool IsRelayed
        {
            get { return false; }
        }

        public EncryptMode EncryptMode
        {
            get { return m_encryptMode; }
        }

        public CompressMode CompressMode
        {
            get { return m_compressMode; }
        }

        public Message ReadOnlyMessage
        {
            get { return m_message; }
        }
    }
}
