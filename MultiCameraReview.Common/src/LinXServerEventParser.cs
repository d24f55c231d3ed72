/*
 * Turns native server notifications into ServerEvent_S values. It keeps ServerManager's server
 * list in step with them, then republishes each event to subscribers of Event.
 */
using MultiCameraReview.Core.Helper;
using ObroRen;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace MultiCameraReview.Common
{
    internal class LinXServerEventParser : ParserBase
    {
        public event Action<ServerEvent_S> Event;

        public void ParseEvent(LAL_SERVER_EVENT emEvent, int pServerInfo)
        {
            // pServerInfo is an address held in an int. The LAL_SERVERINFO at that address is
            // marshalled into a managed structure before anything reads it.
            var stEvent = new ServerEvent_S()
            {
                stServer = (LAL_SERVERINFO)Marshal.PtrToStructure((IntPtr)pServerInfo, typeof(LAL_SERVERINFO)),
                emEvent = emEvent,
            };

            this.ParseEvent(stEvent);
        }

        private void ParseEvent(ServerEvent_S stEvent)
        {
            // Formats the version as uppercase hexadecimal for the log line.
            var versionString = $"{stEvent.stServer.MulticamVersion_U32:X}";
            LogWriter.Write(TraceEventType.Information, $"LinXServerEventParser::{stEvent.emEvent} " +
                    $"serverid:{stEvent.stServer.SerialNumber_U32}" +
                    $"version:{versionString}");
            switch (stEvent.emEvent)
            {
                case LAL_SERVER_EVENT.LAL_enSERVER_EVENT_NewServer:
                    ServerManager.AddServer(stEvent.stServer);
                    break;
                case LAL_SERVER_EVENT.LAL_enSERVER_EVENT_RemoveServer:
                    ServerManager.RemoveServer(stEvent.stServer);
                    break;
                // Updates are only logged and republished; ServerManager is left unchanged.
                case LAL_SERVER_EVENT.LAL_enSERVER_EVENT_UpdateServer:
                    break;
                default:
                    break;
            }
            // Raised for every event kind, including updates and unknown kinds, after any
            // ServerManager change has been made.
            this.Event?.Invoke(stEvent);
        }
    }
}
