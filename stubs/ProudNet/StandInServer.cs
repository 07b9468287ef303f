// Stand-in for ProudNet (Nettention.Proud): StandInServer, the game's server at one address, in process with no socket; a test reaches it by StandInServer.At(serverIP, serverPort), the address the NetClient connected to.
using System;
using System.Collections.Generic;

namespace Nettention.Proud
{
    /// <summary>
    /// Accepts every join and keeps every RMI message a client sends, in Received. It sends nothing
    /// of its own: only what a test's call hands it, through an attached proxy, which
    /// reaches the client's stubs in the client's FrameMove.
    /// </summary>
    public class StandInServer : IRmiHost, IRmiSender
    {
        private static readonly Dictionary<string, StandInServer> s_servers = new Dictionary<string, StandInServer>();

        /// <summary>
        /// The server at this address, made on first use by a test or by NetClient.Connect.
        /// </summary>
        public static StandInServer At(string serverIP, int serverPort)
        {
            string key = serverIP + ":" + serverPort;
            StandInServer server;
            if (!s_servers.TryGetValue(key, out server))
            {
                server = new StandInServer(serverIP, serverPort);
                s_servers.Add(key, server);
            }
            return server;
        }

        public readonly string ServerIP;
        public readonly int ServerPort;
        /// <summary>
        /// Every RMI message clients sent, oldest first; each reads from its start.
        /// </summary>
        public readonly List<ReceivedMessage> Received = new List<ReceivedMessage>();

        private readonly Dictionary<HostID, NetClient> m_clients = new Dictionary<HostID, NetClient>();
        private readonly List<HostID> m_joinOrder = new List<HostID>();
        private readonly List<RmiStub> m_stubs = new List<RmiStub>();
        private readonly Queue<ReceivedMessage> m_unprocessed = new Queue<ReceivedMessage>();
        private int m_lastHostID = 1000;

        private StandInServer(string serverIP, int serverPort)
        {
            ServerIP = serverIP;
            ServerPort = serverPort;
        }

        /// <summary>
        /// The HostIDs of the clients joined now, in join order.
        /// </summary>
        public HostID[] Clients
        {
            get { return m_joinOrder.ToArray(); }
        }

        /// <summary>
        /// Attaches a server-side proxy (e.g. BT2C.Proxy, S2C.Proxy, MM2CL.Proxy); its sends go to
        /// the clients named by HostID.
        /// </summary>
        public void AttachProxy(RmiProxy proxy)
        {
            proxy.AttachTo(this);
        }

        /// <summary>
        /// Attaches a server-side stub (e.g. C2BT.Stub, C2S.Stub, CL2MM.Stub); FrameMove gives it
        /// the messages received since.
        /// </summary>
        public void AttachStub(RmiStub stub)
        {
            stub.AttachTo(this);
            m_stubs.Add(stub);
        }

        /// <summary>
        /// Gives the messages received since the last call to the attached stubs.
        /// </summary>
        public void FrameMove()
        {
            while (m_unprocessed.Count > 0)
            {
                ReceivedMessage received = m_unprocessed.Dequeue();
                bool taken = false;
                foreach (RmiStub stub in m_stubs.ToArray())
                {
                    if (stub.ProcessReceivedMessage(received, null))
                    {
                        taken = true;
                        break;
                    }
                }
                if (!taken)
                    Console.WriteLine("[StandInServer] no attached stub takes a message from {0}.", received.RemoteHostID);
            }
        }

        /// <summary>
        /// Ends a client's connection from the server side; the client hears it through
        /// LeaveServerHandler.
        /// </summary>
        public void CloseConnection(HostID client)
        {
            NetClient netClient;
            if (m_clients.TryGetValue(client, out netClient))
                netClient.ClosedByServer();
        }

        internal HostID Join(NetClient client)
        {
            HostID hostID = (HostID)(++m_lastHostID);
            m_clients.Add(hostID, client);
            m_joinOrder.Add(hostID);
            return hostID;
        }

        internal void Leave(HostID client)
        {
            m_clients.Remove(client);
            m_joinOrder.Remove(client);
        }

        internal void Take(HostID client, Message msg, RmiContext rmiContext)
        {
            Received.Add(new ReceivedMessage(client, new Message(msg), rmiContext));
            m_unprocessed.Enqueue(new ReceivedMessage(client, new Message(msg), rmiContext));
        }

        private bool Send(HostID[] remotes, Message msg, RmiContext rmiContext)
        {
            if (remotes == null || remotes.Length == 0)
                return false;
            bool sent = true;
            foreach (HostID remote in remotes)
            {
                NetClient client;
                if (m_clients.TryGetValue(remote, out client))
                    client.ReceiveFromServer(msg, rmiContext);
                else
                    sent = false;
            }
            return sent;
        }

        bool IRmiSender.SendRmi(HostID[] remotes, RmiContext rmiContext, Message msg)
        {
            return Send(remotes, msg, rmiContext);
        }

        public bool IsSimplePacketMode()
        {
            return false;
        }

        public void PostCheckReadMessage(Message msg, string rmiName)
        {
            if (msg.ReadOffset != msg.Length)
                Console.WriteLine("[StandInServer] RMI {0}: {1} of {2} bytes were read.", rmiName, msg.ReadOffset, msg.Length);
        }

        public void ShowNotImplementedRmiWarning(string rmiName)
        {
            Console.WriteLine("[StandInServer] RMI {0} has no handler that returned true.", rmiName);
        }
    }
}
