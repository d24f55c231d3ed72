/*
 * Manages a set of multicast receivers that the user can add by hand or create for every known
 * server, start and stop as a group, and save to or load from XML session files. Each add starts
 * the receiver before listing it, then rewrites MulticastReceiverLastSession.xml. LoadLastSession
 * reads that file back after stopping the current receivers. The constructor also starts one IGMP
 * receiver for every address of the local host, and a messenger message carrying an IPAddress
 * array sets LocalIp from its second entry. Errors in adds, loads and IGMP setup are shown in a
 * message box rather than thrown.
 */
namespace MultiReviewDiagnosticTools.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using MulticastTester;
    using System.IO;
    using System.Xml.Serialization;

    using MultiReviewDiagnosticTools.Server;
    using MultiReviewDiagnosticTools.Properties;
    using System.Windows.Forms;

    internal class MulticastReceiverViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Serialized as a whole into session files. Loading replaces the entire collection through
        /// the Receivers setter, which raises a change notification so bindings pick up the new
        /// instance.
        /// </summary>
        private ObservableCollection<McReceiver> _receivers;
        private ObservableCollection<IgmpReceiver> _IgmpReceivers;
        private string _localIp;
        private string _multicastIp;
        private int _port;
        private bool _joinMcGroup;

        #region Commands

        public ICommand SaveSession { get; internal set; }

        public void OnSaveSession(object obj)
        {
            string path;

            // A cancelled dialog yields an empty path, and then nothing is written.
            if (tryGetSavePath(out path))
            {
                serialize(path);
            }
        }

        public ICommand LoadSession { get; internal set; }

        public void OnLoadSession(object obj)
        {
            string path;
            if (tryGetLoadPath(out path))
            {
                // Current receivers are stopped before the file is read, so if reading fails they
                // stay in the list but stopped.
                StopAllMulticastReceivers.Execute(null);
                deserialize(path);
            }
        }

        public ICommand LoadLastSession { get; internal set; }

        public void OnLoadLastSession(object obj)
        {
            StopAllMulticastReceivers.Execute(null);
            // This is a relative name, so it resolves against the process's current directory: the
            // same file that every add writes.
            deserialize("MulticastReceiverLastSession.xml");
        }

        public ICommand StopAllMulticastReceivers { get; internal set; }

        public void OnStopAllMulticastReceivers(object obj)
        {
            foreach (var receiver in Receivers)
            {
                receiver.Stop();
            }
        }

        public ICommand StartAllMulticastReceivers { get; internal set; }

        public void OnStartAllMulticastReceivers(object obj)
        {
            foreach (var receiver in Receivers)
            {
                receiver.Start();
            }
        }


        public ICommand AddMulticastReceiver { get; internal set; }

        public void OnAddMulticastReceiver(object obj)
        {
            try
            {
                // If the constructor or Start throws, the receiver is never added and the session
                // file is left unchanged. If only serialize fails, the receiver is already added
                // and running.
                var rec = new McReceiver(LocalIp, MulticastIp, Port, JoinMcGroup);
                rec.Start();
                Receivers.Add(rec);
                serialize("MulticastReceiverLastSession.xml");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("An error occured: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        public ICommand AutomaticAddMulticastReceivers { get; internal set; }

        public void OnAutomaticAddMulticastReceivers(object obj)
        {
            try
            {
                foreach (var srv in ServerManager.Instance.Servers)
                {
                    // Each server gets a receiver on its own default group and port, with group
                    // joining forced on; all of them share the current LocalIp.
                    var rec = new McReceiver(LocalIp, srv.GetDefaultMulticastIp(), srv.GetDefaultMulticastPort(), true);
                    rec.Start();
                    Receivers.Add(rec);
                }
                // Saved once after the loop. If a server throws midway, the receivers already
                // added stay running and listed, but the session file is not rewritten.
                serialize("MulticastReceiverLastSession.xml");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("An error occured: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        #endregion Commands

        #region Properties

        public string LocalIp
        {
            get => _localIp;

            set
            {
                if (value == _localIp)
                {
                    return;
                }

                _localIp = value;
                NotifyPropertyChanged();
            }
        }

        public string MulticastIp
        {
            get => _multicastIp;

            set
            {
                if (value == _multicastIp)
                {
                    return;
                }

                _multicastIp = value;
                NotifyPropertyChanged();
            }
        }

        public int Port
        {
            get => _port;

            set
            {
                if (value == _port)
                {
                    return;
                }

                _port = value;
                NotifyPropertyChanged();
            }
        }

        public ObservableCollection<McReceiver> Receivers
        {
            get => _receivers;
            set
            {
                if (value == _receivers)
                {
                    return;
                }

                _receivers = value;
                NotifyPropertyChanged();
            }
        }

        public ObservableCollection<IgmpReceiver> IgmpReceivers
        {
            get => _IgmpReceivers;
            set
            {
                if (value == _IgmpReceivers)
                {
                    return;
                }

                _IgmpReceivers = value;
                NotifyPropertyChanged();
            }
        }


        public bool JoinMcGroup {
            get => _joinMcGroup;
            set
            {
                if (value == _joinMcGroup)
                {
                    return;
                }

                _joinMcGroup = value;
                NotifyPropertyChanged();
            }
        }
        #endregion

        private object ReceiveMessage(IPAddress[] action)
        {

            // Uses the second address of the array. An array with fewer than two entries makes
            // this index throw IndexOutOfRangeException.
            LocalIp = action[1].ToString();
            return null;
        }

        public MulticastReceiverViewModel()
        {
            #region Command Init

            _receivers = new ObservableCollection<McReceiver>();
            _IgmpReceivers = new ObservableCollection<IgmpReceiver>();
            _localIp = string.Empty;
            // Default group and port offered in the form until the user edits them.
            _multicastIp = "239.193.0.1";
            // Set through the property, so unlike the field assignments around it, this raises
            // PropertyChanged; no handler can be subscribed yet during construction.
            JoinMcGroup = true;
            _port = 50500;

            AddMulticastReceiver = new RelayCommand<object>(OnAddMulticastReceiver);
            StartAllMulticastReceivers = new RelayCommand<object>(OnStartAllMulticastReceivers);
            StopAllMulticastReceivers = new RelayCommand<object>(OnStopAllMulticastReceivers);
            SaveSession = new RelayCommand<object>(OnSaveSession);
            LoadSession = new RelayCommand<object>(OnLoadSession);
            LoadLastSession = new RelayCommand<object>(OnLoadLastSession);
            AutomaticAddMulticastReceivers = new RelayCommand<object>(OnAutomaticAddMulticastReceivers);

            #endregion Command Init

            #region MessangerRegistration

            Messenger.Default.Register<IPAddress[]>(
                this,
                action => ReceiveMessage(action));
            #endregion MessangerRegistration

            // Each address of this host gets its own IGMP receiver. One that fails to construct or
            // start is reported and skipped, and the loop continues with the rest.
            var ipList = Dns.GetHostByName(Dns.GetHostName()).AddressList;

            foreach (var ip in ipList)
            {
                try
                {
                    var receiver = new IgmpReceiver(ip.ToString());
                    receiver.Start();
                    IgmpReceivers.Add(receiver);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("An error occured: " + ex.Message + "\n" + ex.StackTrace);
                }
            }
        }

        #region INotifyPropertyChanged stuff

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged([CallerMemberName]string str = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(str));
        }

        #endregion INotifyPropertyChanged stuff

        #region Session Management

        private bool tryGetSavePath(out string path)
        {
            var sfd = new SaveFileDialog
            {
                FileName = "MulticastReceiverSession.xml",
                Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*"
            };
            // A cancelled dialog gives an empty path, which makes this return false so the caller
            // does nothing.
            path = sfd.ShowDialog() == DialogResult.OK ? sfd.FileName : string.Empty;
            return !string.IsNullOrEmpty(path);
        }

        private bool tryGetLoadPath(out string path)
        {
            var ofd = new OpenFileDialog
            {
                FileName = "MulticastReceiverSession.xml",
                Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*"
            };
            path = ofd.ShowDialog() == DialogResult.OK ? ofd.FileName : string.Empty;
            return !string.IsNullOrEmpty(path);
        }

        private void serialize(string FilePath)
        {
            // The serializer is built from the runtime type of Receivers,
            // ObservableCollection<McReceiver>, which matches the cast in deserialize.
            var serializer = new XmlSerializer(Receivers.GetType());
            // StreamWriter creates or overwrites the file, so each save replaces the previous
            // session completely.
            using (var wr = new StreamWriter(FilePath))
            {
                serializer.Serialize(wr, Receivers);
            }
        }

        private void deserialize(string path)
        {
            var serializer = new XmlSerializer(Receivers.GetType());
            try
            {
                using (var rd = new StreamReader(path))
                {
                    // The deserialized collection is a new instance. Its receivers are not started
                    // here, and the previous receivers are simply dropped from the list.
                    Receivers = (ObservableCollection<McReceiver>)serializer.Deserialize(rd);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("An error occured: " + ex.Message);
            }
        }
        #endregion Session Management
    }
}
