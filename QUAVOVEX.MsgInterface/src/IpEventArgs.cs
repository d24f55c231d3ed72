/*
 * Event data carrying one IP address as a string.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public class IpEventArgs : EventArgs
    {
        public IpEventArgs(string ip)
        {
            Ip = ip;
        }

        public string Ip { get; private set; }
    }
}
