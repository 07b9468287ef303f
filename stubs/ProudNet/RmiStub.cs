// Stand-in for ProudNet (Nettention.Proud): RmiStub, the base of the generated receivers, with the summaries of its profiling hooks.
using System;

namespace Nettention.Proud
{
    public class BeforeRmiSummary
    {
        public RmiID rmiID;
        public string rmiName;
        public HostID hostID;
        public object hostTag;
    }

    public class AfterRmiSummary
    {
        public RmiID rmiID;
        public string rmiName;
        public HostID hostID;
        public object hostTag;
        public long elapsedTime;
    }

    public abstract class RmiStub
    {
        public delegate void BeforeRmiInvocationDelegate(BeforeRmiSummary summary);
        public delegate void AfterRmiInvocationDelegate(AfterRmiSummary summary);

        private IRmiHost m_core;

        public bool enableStubProfiling;
        public bool enableNotifyCallFromStub;

        public IRmiHost core
        {
            get { return m_core; }
        }

        internal void AttachTo(IRmiHost host)
        {
            if (m_core != null)
                throw new InvalidOperationException("The stub is already attached to a host.");
            m_core = host;
        }

        public abstract RmiID[] GetRmiIDList { get; }

        /// <summary>
        /// Reads the RmiID at the message's read offset and calls its handler; false, with the
        /// offset put back, when the ID is not this stub's.
        /// </summary>
        public abstract bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag);

        public virtual void NotifyCallFromStub(RmiID RMIId, string methodName, string parameters)
        {
            Console.WriteLine("[ProudNet] RMI {0} {1}({2})", (int)RMIId, methodName, parameters);
        }

        protected void ShowUnknownHostIDWarning(HostID remoteHostID)
        {
            Console.WriteLine("[ProudNet] warning: an RMI came from unknown host {0}.", remoteHostID);
        }
    }
}
