/*
 * Keeps one lazily created manager that holds an observable list of servers looked up by Id. The
 * public AddServer replaces any server with the same Id. The private overload builds a server
 * together with its numbered recorders and appends it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MultiReviewDiagnosticTools.Server
{
    public class ServerManager
    {
        private static ServerManager _instance;
        public static ServerManager Instance
        {
            get
            {
                // The instance is created on first access and reused after that.
                if (_instance == null)
                {
                    _instance = new ServerManager();
                }

                return _instance;
            }
        }

        private ObservableCollection<Server> _servers = new ObservableCollection<Server>();

        private ServerManager() { }

        public ObservableCollection<Server> Servers
        {
            get { return _servers; }
            // Assigning a new collection replaces the list. Anyone watching the old collection
            // sees no later changes.
            set { _servers = value;}
        }

        public Server GetServer(uint id)
        {
            // Returns null when no server has this Id. If there are duplicates, the first one
            // wins.
            return _servers.FirstOrDefault(s => s.Id == id);
        }

        public void AddServer(Server server)
        {
            var oldServer = GetServer(server.Id);
            if (oldServer != null)
            {
                // The replaced server is removed first, so the new one is appended at the end
                // rather than taking the old position.
                _servers.Remove(oldServer);
            }

            _servers.Add(server);
        }

        private void AddServer(uint id, byte net, string name, byte[] ip, uint recorders)
        {
            var packetIp = ip;
            // The IP is cloned so the packet address keeps its original bytes while the socket
            // address gets a different third byte.
            var socketIp = (byte[])ip.Clone();
            socketIp[2] = 0x9D;
            Server s = new Server(id, 1, packetIp, socketIp, name, null);
            Recorder[] r = new Recorder[recorders];
            for (byte i = 0; i < recorders; i++)
            {
                // Labels are 1-based, so indexes 0 and 1 give "REC 1" and "REC 2".
                r[i] = new Recorder(s, i, "REC " + (i + 1), "");
            }
            s.SetRecorders(r);
            // This skips the Id check that the public AddServer does, so duplicates can be added.
            _servers.Add(s);
        }
    }
}
