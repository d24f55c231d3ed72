// STAND-IN for the Ember+ provider library (EmberPlus.Core, EmberLib.Glow), which no registry serves.
// Written from its caller (TruckManagerPluginService's EmberPlusProcesser), with only the members it uses, and without the Ember+
// wire format (S101 framing, BER Glow tree): consumers connect by TCP to 127.0.0.1:<port> and exchange
// one UTF-8 line per message: the kind ("Command", "Node", ...) then "identifier=value" fields, separated
// by TAB. Each line a consumer sends raises EmberDataEvent; Write sends the container to every
// connected consumer as a "Data" line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EmberLib.Glow;

namespace EmberPlus.Core
{
    public class EmberPlusProvider
    {
        private readonly TcpListener _listener;
        private readonly int _maxPackageSize;
        private readonly List<StreamWriter> _consumers = new List<StreamWriter>();

        public EmberPlusProvider(int port, int maxPackageSize)
        {
            _maxPackageSize = maxPackageSize;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(accept) { IsBackground = true, Name = "Ember+ provider" }.Start();
        }

        public event EventHandler<EmberDataEventArgs> EmberDataEvent;

        /// <summary>
        /// Sends the container to the connected consumers; false when a send failed.
        /// </summary>
        public bool Write(GlowContainer container)
        {
            string line = format("Data", container.Elements);
            bool sent = true;
            lock (_consumers)
            {
                foreach (var consumer in _consumers.ToList())
                {
                    try
                    {
                        consumer.WriteLine(line);
                        consumer.Flush();
                    }
                    catch (IOException)
                    {
                        _consumers.Remove(consumer);
                        sent = false;
                    }
                }
            }
            return sent;
        }

        private void accept()
        {
            while (true)
            {
                var client = _listener.AcceptTcpClient();
                new Thread(() => serve(client)) { IsBackground = true, Name = "Ember+ consumer" }.Start();
            }
        }

        private void serve(TcpClient client)
        {
            var stream = client.GetStream();
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            lock (_consumers)
            {
                _consumers.Add(writer);
            }
            try
            {
                var reader = new StreamReader(stream, Encoding.UTF8, false, _maxPackageSize);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var fields = line.Split('\t');
                    var elements = fields.Skip(1).Select(field =>
                    {
                        int equals = field.IndexOf('=');
                        return equals < 0 ? new Element(field, null) : new Element(field.Substring(0, equals), field.Substring(equals + 1));
                    }).ToList();
                    EmberDataEvent?.Invoke(this, new EmberDataEventArgs(fields[0], elements));
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                lock (_consumers)
                {
                    _consumers.Remove(writer);
                }
                client.Close();
            }
        }

        private static string format(string kind, IEnumerable<Element> elements)
        {
            return string.Join("\t", new[] { kind }.Concat(elements.Select(e => e.Identifier + "=" + e.Value)));
        }
    }
}
