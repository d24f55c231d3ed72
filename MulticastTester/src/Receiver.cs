/*
 * Base class for multicast receivers that counts incoming packets and raises PropertyChanged for
 * bindable state. OnReceive is the BeginReceive callback. It completes one receive, counts the
 * packet and starts the next receive on the same buffer. Subclasses supply _socket and
 * _receivedBytes.
 */
using System;
using System.ComponentModel;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace MulticastTester
{
    public abstract class Receiver : INotifyPropertyChanged
    {
        public string LocalIp { get; set; }
        public string MulticastIp { get; set; }
        [XmlIgnore]
        public bool IsReceiving
        {
            get { return _isReceiving; }
            set
            {
                if (value != _isReceiving)
                {
                    _isReceiving = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public int NumberReceivedPacket
        {
            get { return _numberReceivedPacket; }
            set
            {
                if (value != _numberReceivedPacket)
                {
                    _numberReceivedPacket = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Runs on a socket callback thread, so the PropertyChanged events raised from here arrive
        /// off the caller's thread.
        /// </summary>
        protected void OnReceive(IAsyncResult ar)
        {
            try
            {
                int received = _socket.EndReceive(ar);

                // Returning here skips the next BeginReceive, so a null or empty buffer or a
                // zero-byte read ends the receive loop.
                if (_receivedBytes == null || _receivedBytes.Length == 0 || received == 0)
                {
                    return;
                }

                IPHeader h = new IPHeader(_receivedBytes, received);

                // Raw sockets see traffic for other destinations. Only packets whose destination
                // address matches the MulticastIp text exactly are counted; other socket types
                // count every packet.
                if (_socket.SocketType == SocketType.Raw)
                {
                    if (h.DestinationAddress.ToString() == MulticastIp)
                    {
                        NumberReceivedPacket += 1;
                    }
                }
                else NumberReceivedPacket += 1;

                _socket.BeginReceive(_receivedBytes, 0, _receivedBytes.Length, SocketFlags.None, OnReceive, null);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        bool _isReceiving;
        protected byte[] _receivedBytes;
        protected Socket _socket;
        protected int _numberReceivedPacket;
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([CallerMemberName] string str = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(str));
            }
        }
    }
}
