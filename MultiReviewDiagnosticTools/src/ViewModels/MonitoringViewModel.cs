/*
 * Keeps a list of SNMP devices grouped by category. Devices come from three sources: the IP and
 * category typed by the user, a server discovery run, or Server objects sent through the MVVM
 * Light messenger. All three paths end in addSnmpDevice. It finds or creates the group for the
 * category, skips an IP already in that group, and calls Update only on a device it actually adds.
 * The constructor creates the Devices collection before registering with the messenger, so
 * incoming messages find a list to add to.
 */
namespace MultiReviewDiagnosticTools.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using MultiReviewDiagnosticTools.Server;

    using MultiReviewDiagnosticTools.Snmp;

    internal class MonitoringViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<GroupSnmpDevices> _devices;
        private string _deviceIp;
        private string _category;

        #region Properties

        public ICommand AddSnmpDevice { get; internal set; }

        /// <summary>
        /// Parses DeviceIp as an IP address and files it under the current Category. A null or
        /// malformed address throws inside the try and is reported in a message box instead of
        /// escaping the command.
        /// </summary>
        public void OnAddSnmpDevice(object obj)
        {
            try
            {
                addSnmpDevice(IPAddress.Parse(DeviceIp), Category);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("An error occured: " + ex.Message + "\n" + ex.StackTrace);
            }

        }

        public ICommand DiscoverSnmpDevice { get; internal set; }

        /// <summary>
        /// Runs the LinX discovery and adds each server found that is not yet listed under "Server".
        /// </summary>
        public void OnDiscoverSnmpDevice(object obj)
        {
            // Discovery runs before the comparison below, so the loop reads
            // ServerManager.Instance.Servers only after it has finished.
            new LinxManager().DiscoverServer();
            var listed = Devices.Where(o => o.Category == "Server").SelectMany(o => o.SnmpDevices).Select(o => o.Ip).ToList();
            foreach (var server in ServerManager.Instance.Servers.Where(o => !listed.Contains(o.MtcpIp)))
            {
                ReceiveMessage(server);
            }
        }

        private void addSnmpDevice(IPAddress ip, string category)
        {
            var device = new SnmpDevice(ip, category);
            var groupEnumerable = Devices.Where(o => o.Category == category);
            // Materialises the filter once so that Any and FirstOrDefault below do not run the
            // Where twice. Only the first matching group is ever used.
            var group = groupEnumerable as GroupSnmpDevices[] ?? groupEnumerable.ToArray();
            if (group.Any())
            {
                // Duplicates are judged by IP within this category only, so the same IP can appear
                // under two different categories.
                if (!group.FirstOrDefault().SnmpDevices.Any(o => o.Ip.Equals(device.Ip)))
                {
                    group.FirstOrDefault().SnmpDevices.Add(device);
                }
                else
                {
                    // Returning here skips Update, so adding a repeated IP does not trigger it a
                    // second time.
                    return;
                }
            }
            else
            {
                var tempGroupSnmpDevices = new GroupSnmpDevices(category);
                tempGroupSnmpDevices.SnmpDevices.Add(device);
                Devices.Add(tempGroupSnmpDevices);
            }
            // Runs only for a device that was added.
            device.Update();
        }

        public ObservableCollection<GroupSnmpDevices> Devices
        {
            get => _devices;
            set
            {
                if (value == _devices)
                {
                    return;
                }

                _devices = value;
                NotifyPropertyChanged("MonitoringSnmpDevices");
            }
        }

        public string DeviceIp
        {
            get => _deviceIp;
            set
            {
                if (value == _deviceIp)
                {
                    return;
                }

                _deviceIp = value;
                NotifyPropertyChanged("MonitoringDeviceIp");
            }
        }

        public string Category
        {
            get => _category;
            set
            {
                if (value == _category)
                {
                    return;
                }

                _category = value;
                NotifyPropertyChanged("MonitoringCategory");
            }
        }

        #endregion

        /// <summary>
        /// Shared by the messenger handler and discovery. Every Server goes into the "Server"
        /// category keyed by its MtcpIp, and both callers ignore the returned null.
        /// </summary>
        private object ReceiveMessage(Server action)
        {
            addSnmpDevice(action.MtcpIp, "Server");
            return null;
        }

        public MonitoringViewModel()
        {
            #region Command Init

            _devices = new ObservableCollection<GroupSnmpDevices>();

            AddSnmpDevice = new RelayCommand<object>(OnAddSnmpDevice);
            DiscoverSnmpDevice = new RelayCommand<object>(OnDiscoverSnmpDevice);
            
            _deviceIp = "";
            _category = "";

            #endregion

            #region MessangerRegistration

            Messenger.Default.Register<Server>(this,
                action => ReceiveMessage(action));

            #endregion

        }

        #region INotifyPropertyChanged stuff
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged([CallerMemberName]string str = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(str));
        }
        #endregion
    }
}
