// Stand-in for ProudNet (Nettention.Proud): IRmiHost, the core a proxy or stub is attached to, and RmiProxy, the base of the generated senders.
using System;

namespace Nettention.Proud
{
    public interface IRmiHost
    {
        bool IsSimplePacketMode();
        void PostCheckReadMessage(Message msg, string rmiName);
        void ShowNotImplementedRmiWarning(string rmiName);
    }

    internal interface IRmiSender
    {
        bool SendRmi(HostID[] remotes, RmiContext rmiContext, Message msg);
    }

    public class MessageSummary
    {
        public string rmiName;
    }

    public abstract class RmiProxy
    {
        private IRmiHost m_core;

        public IRmiHost core
        {
            get { return m_core; }
        }

        internal void AttachTo(IRmiHost host)
        {
            if (m_core != null)
                throw new InvalidOperationException("The proxy is already attached to a host.");
            m_core = host;
        }

        public abstract RmiID[] GetRmiIDList();

        public virtual void NotifySendByProxy(HostID[] remotes, MessageSummary summary, RmiContext rmiContext, Message msg)
        {
        }

        /// <summary>
        /// Sends the message through the host this proxy is attached to; true when every remote
        /// was reached.
        /// </summary>
        public bool RmiSend(HostID[] remotes, RmiContext rmiContext, Message msg, string rmiName, RmiID rmiID)
        {
            NotifySendByProxy(remotes, new MessageSummary { rmiName = rmiName }, rmiContext, msg);
            return ((IRmiSender)m_core).SendRmi(remotes, rmiContext, msg);
        }
    }
}
