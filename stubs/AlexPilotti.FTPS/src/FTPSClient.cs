// Stand-in for the AlexPilotti.FTPS client library (not served by any registry): only the members
// PlayerCommonLibs.XtFtpClient calls, handed on to FluentFTP.
using System;
using System.Collections.Generic;
using System.Net;
using AlexPilotti.FTPS.Common;
using FluentFTP;

namespace AlexPilotti.FTPS.Client
{
    public class FTPSClient : IDisposable
    {
        private FtpClient _client;

        /// <summary>
        /// Connects and logs in; hostname may carry a port as "host:port". Only ClearText is used by the callers.
        /// </summary>
        public void Connect(string hostname, NetworkCredential credential, ESSLSupportMode sslSupportMode)
        {
            int port = 21;
            int colon = hostname.LastIndexOf(':');
            if (colon > 0)
            {
                port = int.Parse(hostname.Substring(colon + 1));
                hostname = hostname.Substring(0, colon);
            }
            _client = new FtpClient(hostname, credential, port);
            _client.Config.EncryptionMode = FtpEncryptionMode.None;
            _client.Connect();
        }

        /// <summary>
        /// Sends a raw command; a refused command throws, as the callers expect.
        /// </summary>
        public IList<string> SendCustomCommand(string command)
        {
            FtpReply reply = _client.Execute(command);
            if (!reply.Success)
            {
                throw new Exception(reply.Code + " " + reply.Message);
            }
            return new List<string>(reply.InfoMessages.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)) { reply.Message };
        }

        public IList<DirectoryListItem> GetDirectoryList(string directory)
        {
            List<DirectoryListItem> items = new List<DirectoryListItem>();
            foreach (FtpListItem item in _client.GetListing(directory))
            {
                items.Add(new DirectoryListItem { Name = item.Name });
            }
            return items;
        }

        public void Dispose()
        {
            if (_client != null)
            {
                _client.Dispose();
                _client = null;
            }
        }
    }
}
