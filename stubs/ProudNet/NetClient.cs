// Stand-in for ProudNet (Nettention.Proud): NetClient, whose connection goes to the in-process StandInServer at its address (StandInServer.At); events come out in FrameMove.
using System;
using System.Collections.Generic;

namespace Nettention.Proud
{
    /// <summary>
    /// Only a few error types are listed in this stub, while ProudNet's ErrorType has many more.
    /// </summary>
    public enum ErrorType
    {
        Ok = 0,
        ErrorType_Ok = Ok,
        ErrorType_TCPConnectFailure,
        ErrorType_DisconnectFromLocal,
        ErrorType_DisconnectFromRemote,
        ErrorType_InvalidPacketFormat
    }

    public enum ConnectionState
    {
        ConnectionState_Disconnected = 0,
        Connecting,
        ConnectionState_Connected,
        ConnectionState_Disconnecting,
        Connected = ConnectionState_Connected
    }

    public class ErrorInfo
    {
        public ErrorType errorType;
        public string comment;
    }

    public class ByteArray
    {
        public byte[] data = new byte[0];
    }

    public class Guid
    {
        internal readonly System.Guid value;

        public Guid(string text)
        {
            value = System.Guid.Parse(text);
        }
    }

    /// <summary>
    /// The stub reads only serverIP and serverPort, while ProudNet also checks protocolVersion
    /// against the server's and, with enableAutoConnectionRecovery, tries to restore a dropped
    /// connection.
    /// </summary>
    public class NetConnectionParam
    {
        public string serverIP;
        public ushort serverPort;
        public Guid protocolVersion;
        public bool enableAutoConnectionRecovery;
    }

    public class ServerConnectionState
    {
    }

    public class RemoteOfflineEventArgs
    {
    }

    public class RemoteOnlineEventArgs
    {
    }

    public class NetClient : IRmiHost, IRmiSender
    {
        public delegate void JoinServerCompleteDelegate(ErrorInfo info, ByteArray replyFromServer);
        public delegate void LeaveServerDelegate(ErrorInfo errorInfo);
        public delegate void ErrorInfoDelegate(ErrorInfo errorInfo);
        public delegate void SynchronizeServerTimeDelegate();
        public delegate void P2PMemberJoinDelegate(HostID memberHostID, HostID groupHostID, int memberCount, ByteArray customField);
        public delegate void P2PMemberLeaveDelegate(HostID memberHostID, HostID groupHostID, int memberCount);
        public delegate void ServerOfflineDelegate(RemoteOfflineEventArgs args);
        public delegate void ServerOnlineDelegate(RemoteOnlineEventArgs args);

        public JoinServerCompleteDelegate JoinServerCompleteHandler;
        public LeaveServerDelegate LeaveServerHandler;
        public ErrorInfoDelegate ErrorHandler;
        public SynchronizeServerTimeDelegate SynchronizeServerTimeHandler;
        // The stand-in server forms no P2P group and never goes offline, so these are never raised.
        public P2PMemberJoinDelegate P2PMemberJoinHandler;
        public P2PMemberLeaveDelegate P2PMemberLeaveHandler;
        public ServerOfflineDelegate ServerOfflineHandler;
        public ServerOnlineDelegate ServerOnlineHandler;

        private readonly List<RmiStub> m_stubs = new List<RmiStub>();
        private readonly Queue<Action> m_events = new Queue<Action>();
        private ConnectionState m_state = ConnectionState.ConnectionState_Disconnected;
        private StandInServer m_server;
        private HostID m_hostID = HostID.HostID_None;
        // Counts connections, so that a join or message queued for an earlier one is dropped.
        private int m_connection;
        private bool m_disposed;

        public void AttachProxy(RmiProxy proxy)
        {
            proxy.AttachTo(this);
        }

        public void AttachStub(RmiStub stub)
        {
            stub.AttachTo(this);
            m_stubs.Add(stub);
        }

        /// <summary>
        /// Starts the join; JoinServerCompleteHandler reports it in a later FrameMove. False when a
        /// connection is already made or under way.
        /// </summary>
        public bool Connect(NetConnectionParam param)
        {
            if (m_disposed)
                throw new ObjectDisposedException("NetClient");
            if (m_state != ConnectionState.ConnectionState_Disconnected)
                return false;

            if (string.IsNullOrEmpty(param.serverIP))
            {
                RaiseJoinComplete(ErrorType.ErrorType_TCPConnectFailure, "No server address was given.");
                return true;
            }

            int connection = ++m_connection;
            m_state = ConnectionState.Connecting;
            StandInServer server = StandInServer.At(param.serverIP, param.serverPort);
            m_events.Enqueue(() =>
            {
                if (connection != m_connection)
                    return;
                m_server = server;
                m_hostID = server.Join(this);
                m_state = ConnectionState.ConnectionState_Connected;
                if (JoinServerCompleteHandler != null)
                    JoinServerCompleteHandler(new ErrorInfo { errorType = ErrorType.Ok, comment = string.Empty }, new ByteArray());
                if (SynchronizeServerTimeHandler != null)
                    SynchronizeServerTimeHandler();
            });
            return true;
        }

        public void Disconnect()
        {
            if (m_state == ConnectionState.ConnectionState_Disconnected)
                return;
            bool joined = m_state == ConnectionState.ConnectionState_Connected;
            Drop();
            if (joined)
                RaiseLeave(ErrorType.ErrorType_DisconnectFromLocal, "User called Disconnect().");
            else
                RaiseJoinComplete(ErrorType.ErrorType_DisconnectFromLocal, "User called Disconnect().");
        }

        public void Dispose()
        {
            if (m_disposed)
                return;
            if (m_state != ConnectionState.ConnectionState_Disconnected)
                Drop();
            m_events.Clear();
            m_disposed = true;
        }

        private void Drop()
        {
            if (m_server != null)
                m_server.Leave(m_hostID);
            m_server = null;
            m_hostID = HostID.HostID_None;
            m_state = ConnectionState.ConnectionState_Disconnected;
            ++m_connection;
        }

        /// <summary>
        /// Raises the queued events and gives the messages received since the last call to the
        /// attached stubs, in the order they came.
        /// </summary>
        public void FrameMove()
        {
            if (m_disposed)
                return;
            for (int count = m_events.Count; count > 0 && m_events.Count > 0; --count)
            {
                m_events.Dequeue()();
            }
        }

        /// <summary>
        /// The output argument is ignored in this stub, while ProudNet's NetClient fills it with
        /// details of the server connection.
        /// </summary>
        public ConnectionState GetServerConnectionState(ServerConnectionState output)
        {
            return m_state;
        }

        public bool HasServerConnection()
        {
            return m_state == ConnectionState.ConnectionState_Connected;
        }

        /// <summary>
        /// The server runs in this process, so its clock is this one.
        /// </summary>
        public long GetServerTimeMs()
        {
            return PreciseCurrentTime.GetTimeMs();
        }

        /// <summary>
        /// 0 ms to the in-process server while connected; -1 for a host this client has no
        /// connection to.
        /// </summary>
        public int GetLastReliablePingMs(HostID remoteHostID)
        {
            if (remoteHostID == HostID.HostID_Server && m_state == ConnectionState.ConnectionState_Connected)
                return 0;
            return -1;
        }

        internal void ReceiveFromServer(Message msg, RmiContext rmiContext)
        {
            int connection = m_connection;
            ReceivedMessage received = new ReceivedMessage(HostID.HostID_Server, new Message(msg), rmiContext);
            m_events.Enqueue(() =>
            {
                if (connection == m_connection)
                    Deliver(received);
            });
        }

        internal void ClosedByServer()
        {
            Drop();
            RaiseLeave(ErrorType.ErrorType_DisconnectFromRemote, "The server closed the connection.");
        }

        private void Deliver(ReceivedMessage received)
        {
            foreach (RmiStub stub in m_stubs.ToArray())
            {
                if (stub.ProcessReceivedMessage(received, null))
                    return;
            }
            RmiID rmiID;
            received.ReadOnlyMessage.Read(out rmiID);
            Console.WriteLine("[ProudNet] warning: no attached stub takes RMI {0}.", (int)rmiID);
        }

        private void RaiseJoinComplete(ErrorType errorType, string comment)
        {
            ErrorInfo info = new ErrorInfo { errorType = errorType, comment = comment };
            m_events.Enqueue(() =>
            {
                if (JoinServerCompleteHandler != null)
                    JoinServerCompleteHandler(info, new ByteArray());
            });
        }

        private void RaiseLeave(ErrorType errorType, string comment)
        {
            ErrorInfo info = new ErrorInfo { errorType = errorType, comment = comment };
            m_events.Enqueue(() =>
            {
                if (LeaveServerHandler != null)
                    LeaveServerHandler(info);
            });
        }

        private void RaiseError(ErrorType errorType, string comment)
        {
            if (ErrorHandler != null)
                ErrorHandler(new ErrorInfo { errorType = errorType, comment = comment });
        }

        public bool IsSimplePacketMode()
        {
            return false;
        }

        /// <summary>
        /// Reports through ErrorHandler a message its stub did not read to the end.
        /// </summary>
        public void PostCheckReadMessage(Message msg, string rmiName)
        {
            if (msg.ReadOffset != msg.Length)
                RaiseError(ErrorType.ErrorType_InvalidPacketFormat, string.Format("RMI {0}: {1} of {2} bytes were read.", rmiName, msg.ReadOffset, msg.Length));
        }

        public void ShowNotImplementedRmiWarning(string rmiName)
        {
            Console.WriteLine("[ProudNet] warning: RMI {0} has no handler that returned true.", rmiName);
        }

        /// <summary>
        /// Only HostID_Server is reached in this stub: a message for any other host is not sent and
        /// makes the result false, while ProudNet can also send to P2P peers and groups.
        /// </summary>
        bool IRmiSender.SendRmi(HostID[] remotes, RmiContext rmiContext, Message msg)
        {
            if (m_state != ConnectionState.ConnectionState_Connected || remotes == null || remotes.Length == 0)
                return false;
            bool sent = true;
            foreach (HostID remote in remotes)
            {
                if (remote == HostID.HostID_Server)
                    m_server.Take(m_hostID, msg, rmiContext);
                else
                    sent = false;
            }
            return sent;
        }
    }
}
