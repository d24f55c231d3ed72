/*
 * Multicast sender settings that can be saved as XML, plus a shared one-second timer that drives
 * sending. Init parses the addresses, opens and binds a UDP socket, and builds the payload. Start
 * then subscribes timerTick to GlobalTimer, so each tick sends one datagram to the group. Stop
 * unsubscribes it. All senders share the one timer instance, so running senders transmit on the
 * same ticks.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Timers;
using System.Xml.Serialization;

namespace MulticastTester
{
    [Serializable]
    public class McSender : INotifyPropertyChanged
    {
        /// <summary>
        /// A packetSize above 100000 is ignored and the size stays 64, so 200000 gives 64 and 1500
        /// gives 1500.
        /// </summary>
        public McSender(string localIp, string multicastIp, int port, short ttl, int packetSize)
        {
            _LocalIp = localIp;
            _MulticastIp = multicastIp;
            _Port = port;
            _Ttl = ttl;
            _MulticastSocket = null;
            _IsSending = false;
            _packetSize = 64;
            if (packetSize <= 100000)
                _packetSize = packetSize;
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. Both addresses stay null here,
        /// so they must be set before Init, because IPAddress.Parse throws on null.
        /// </summary>
        public McSender()
        {
            _LocalIp = null;
            _MulticastIp = null;
            _Port = 50500;
            _Ttl = 64;
            _MulticastSocket = null;
            _IsSending = false;
        }

        public string LocalIp
        {
            get { return _LocalIp; }
            set { _LocalIp = value; }
        }

        public string MulticastIp
        {
            get { return _MulticastIp; }
            set { _MulticastIp = value; }
        }

        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        public short Ttl
        {
            get { return _Ttl; }
            set { _Ttl = value; }
        }

        public int PacketSize
        {
            get { return _packetSize; }
            set
            {
                _packetSize = value;
            }
        }

        /// <summary>
        /// IsSending is runtime state, so it is left out of the serialized XML.
        /// </summary>
        [XmlIgnore]
        public bool IsSending
        {
            get { return _IsSending; }
            set
            {
                if (value != _IsSending)
                {
                    _IsSending = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Must run before Start. Start registers the handler assigned here, and the tick uses the
        /// socket, data and endpoint created here.
        /// </summary>
        public void Init()
        {
            IPAddress multicastIpAddress = IPAddress.Parse(_MulticastIp);
            IPAddress localIpAddress = IPAddress.Parse(_LocalIp);

            _MulticastSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            _MulticastSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership,
                new MulticastOption(multicastIpAddress, localIpAddress));
            _MulticastSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, _Ttl);
            // ReuseAddress only takes effect when set before Bind. It lets other sockets bind the
            // same local address and port.
            _MulticastSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _MulticastSocket.MulticastLoopback = true;
            _MulticastSocket.Bind(new IPEndPoint(localIpAddress, _Port));
            // ASCII gives one byte per character, so the datagram is PacketSize bytes long.
            // PadRight never shortens, so a PacketSize below the message length leaves the
            // 26-character message as it is.
            _Data = Encoding.ASCII.GetBytes("This is my welcome message".PadRight(PacketSize, '+'));
            // Packets go to the group on the same port the socket is bound to locally.
            _IpEndPoint = new IPEndPoint(multicastIpAddress, _Port);
            _ElapsedEventHandler = timerTick;
        }

        /// <summary>
        /// The guard stops the handler being added twice, which would send two datagrams per tick.
        /// </summary>
        public void Start()
        {
            if (!IsSending)
            {
                GlobalTimer.Instance.AddTick(_ElapsedEventHandler);
                IsSending = true;
            }
        }
        public void Stop()
        {
            if (IsSending)
            {
                GlobalTimer.Instance.RemoveTick(_ElapsedEventHandler);
                IsSending = false;
            }
        }

        /// <summary>
        /// Runs on a timer thread once per second while subscribed.
        /// </summary>
        void timerTick(object source, ElapsedEventArgs e)
        {
            _MulticastSocket.SendTo(_Data, _IpEndPoint);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void NotifyPropertyChanged([CallerMemberName] string str = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(str));
            }
        }

        string _LocalIp;
        string _MulticastIp;
        int _Port;
        int _packetSize;
        short _Ttl;
        Socket _MulticastSocket;
        byte[] _Data;
        IPEndPoint _IpEndPoint;
        bool _IsSending;
        System.Timers.ElapsedEventHandler _ElapsedEventHandler;
    }


    /// <summary>
    /// Lazily created singleton. Its timer starts in the constructor and keeps firing every 1000 ms
    /// even with no handlers attached.
    /// </summary>
    class GlobalTimer
    {
        private static GlobalTimer _instance;
        public static GlobalTimer Instance
        {
            get { return _instance ?? (_instance = new GlobalTimer()); }
        }
        private GlobalTimer()
        {
            _sendingTimer = new System.Timers.Timer();
            _sendingTimer.Interval = 1000;
            _sendingTimer.Start();
        }

        public void AddTick(System.Timers.ElapsedEventHandler evh)
        {
            _sendingTimer.Elapsed += evh;
        }
        public void RemoveTick(System.Timers.ElapsedEventHandler evh)
        {
            _sendingTimer.Elapsed -= evh;
        }
        System.Timers.Timer _sendingTimer;
    }
}
