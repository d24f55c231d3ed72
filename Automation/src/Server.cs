using System.Collections;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace Automation
{
    /// <summary>
    /// Negative values are failures. Clients receive the member names through ToString, so renaming
    /// a member changes the strings they see.
    /// </summary>
    public enum RETURN_CODE : int
    {
        FILE_NO_EXISTS = -7,
        WRONG_PARAMETER = -6,
        SERVER_DISCONNECTED = -5,
        EXCEPTION_CAUGHT = -4,
        EVENT_NO_SUBSCRIBER = -3,
        NO_REPLY_FROM_GETREPLY = -2,
        NO_CHANNEL = -1,
        OK = 1
    };

    public class Server
    {
        private TcpChannel m_Channel;

        public bool InterProcessCom;

        /// <summary>
        /// Constructor.
        /// </summary>
        public Server()
        {
            // A failed start does not throw; the result is only kept in InterProcessCom.
            InterProcessCom = StartInterProcessCom();
        }
        /// <summary>
        /// Only listeners active at this moment are seen. A bind failure during channel creation is
        /// still caught as SocketException below.
        /// </summary>
        private bool IsPortAvailable(int port)
        {
            foreach (IPEndPoint endPoint in IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners())
            {
                if (endPoint.Port == port)
                {
                    return false;
                }
            }
            return true;
        }

        public bool StartInterProcessCom()
        {
            IDictionary properties = new Hashtable();
            properties.Add("name", "TORBETORFileViewerAutomation");
            // Must match port 1847 in the URL used by API.ConnectClient.
            properties.Add("port", 1847);
            // Connections from other machines are refused.
            properties.Add("rejectRemoteRequests", true);
            try
            {
                if (IsPortAvailable(1847))
                {
                    m_Channel = new TcpChannel(properties, null, null);
                }
                else
                {
                    return false;
                }

            }
            catch (SocketException e)
            {
                int code = e.ErrorCode;
                return false;
            }

            // register the remoting channel
            ChannelServices.RegisterChannel(m_Channel, false);

            // register the essential server for activation
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteObject), "RemoteObject", WellKnownObjectMode.Singleton);

            return true;
        }

        public void StopInterProcessCom()
        {
            InterProcessCom = false;
            ChannelServices.UnregisterChannel(m_Channel);
            IChannel channel = ChannelServices.GetChannel(m_Channel.ChannelName);
        }
    }
}
