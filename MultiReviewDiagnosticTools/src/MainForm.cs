namespace MultiReviewDiagnosticTools
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Input;
    using MultiReviewDiagnosticTools.Server;
    using MultiReviewDiagnosticTools.Snmp;
    using MultiReviewDiagnosticTools.ViewModels;

    /// <summary>
    /// The window: SNMP monitoring on one page, multicast receivers on the other, each bound to
    /// its view model, the buttons running the view models' commands.
    /// </summary>
    internal class MainForm : Form
    {
        private readonly MonitoringViewModel _monitoring;
        private readonly MulticastReceiverViewModel _multicast;
        private readonly TreeView _devicesTree;
        private readonly BindingSource _receivers;
        private readonly BindingSource _igmpReceivers;
        private readonly ListBox _servers;
        private readonly Timer _refreshTimer;

        public MainForm()
        {
            _monitoring = new MonitoringViewModel();
            _multicast = new MulticastReceiverViewModel();

            Text = "MultiReview Diagnostic Tools";
            ClientSize = new Size(900, 600);
            var tabs = new TabControl { Dock = DockStyle.Fill };
            Controls.Add(tabs);

            #region Monitoring

            var monitoringPage = new TabPage("SNMP monitoring");
            tabs.TabPages.Add(monitoringPage);
            var monitoringBar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            var deviceIp = new TextBox { Width = 140 };
            deviceIp.DataBindings.Add("Text", _monitoring, "DeviceIp", false, DataSourceUpdateMode.OnPropertyChanged);
            var category = new ComboBox { Width = 120 };
            category.Items.AddRange(new object[] { "Server", "Switch" });
            category.DataBindings.Add("Text", _monitoring, "Category", false, DataSourceUpdateMode.OnPropertyChanged);
            monitoringBar.Controls.Add(new Label { Text = "Device IP", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            monitoringBar.Controls.Add(deviceIp);
            monitoringBar.Controls.Add(new Label { Text = "Category", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            monitoringBar.Controls.Add(category);
            monitoringBar.Controls.Add(commandButton("Add device", _monitoring.AddSnmpDevice, showDevices));
            monitoringBar.Controls.Add(commandButton("Discover", _monitoring.DiscoverSnmpDevice, () =>
            {
                showDevices();
                // The server list of the other page shows what Discover added to ServerManager.
                _servers.DataSource = null;
                _servers.DataSource = ServerManager.Instance.Servers;
            }));
            _devicesTree = new TreeView { Dock = DockStyle.Fill };
            monitoringPage.Controls.Add(_devicesTree);
            monitoringPage.Controls.Add(monitoringBar);

            #endregion

            #region Multicast receivers

            var multicastPage = new TabPage("Multicast receivers");
            tabs.TabPages.Add(multicastPage);
            var receiverBar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 68 };
            var localIp = new TextBox { Width = 110 };
            localIp.DataBindings.Add("Text", _multicast, "LocalIp", false, DataSourceUpdateMode.OnPropertyChanged);
            var multicastIp = new TextBox { Width = 110 };
            multicastIp.DataBindings.Add("Text", _multicast, "MulticastIp", false, DataSourceUpdateMode.OnPropertyChanged);
            var port = new NumericUpDown { Width = 70, Minimum = 1, Maximum = 65535 };
            port.DataBindings.Add("Value", _multicast, "Port", true, DataSourceUpdateMode.OnPropertyChanged);
            var joinGroup = new CheckBox { Text = "Join group", AutoSize = true };
            joinGroup.DataBindings.Add("Checked", _multicast, "JoinMcGroup", false, DataSourceUpdateMode.OnPropertyChanged);
            receiverBar.Controls.Add(new Label { Text = "Local IP", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            receiverBar.Controls.Add(localIp);
            receiverBar.Controls.Add(new Label { Text = "Multicast IP", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            receiverBar.Controls.Add(multicastIp);
            receiverBar.Controls.Add(new Label { Text = "Port", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            receiverBar.Controls.Add(port);
            receiverBar.Controls.Add(joinGroup);
            receiverBar.Controls.Add(commandButton("Add receiver", _multicast.AddMulticastReceiver, null));
            receiverBar.Controls.Add(commandButton("Add per server", _multicast.AutomaticAddMulticastReceivers, null));
            receiverBar.Controls.Add(commandButton("Start all", _multicast.StartAllMulticastReceivers, null));
            receiverBar.Controls.Add(commandButton("Stop all", _multicast.StopAllMulticastReceivers, null));
            receiverBar.Controls.Add(commandButton("Save session", _multicast.SaveSession, null));
            receiverBar.Controls.Add(commandButton("Load session", _multicast.LoadSession, null));
            receiverBar.Controls.Add(commandButton("Load last session", _multicast.LoadLastSession, null));

            _receivers = new BindingSource { DataSource = _multicast.Receivers };
            var receiversGrid = new DataGridView { Dock = DockStyle.Fill, DataSource = _receivers, ReadOnly = true, AllowUserToAddRows = false };
            _igmpReceivers = new BindingSource { DataSource = _multicast.IgmpReceivers };
            var igmpGrid = new DataGridView { Dock = DockStyle.Bottom, Height = 110, DataSource = _igmpReceivers, ReadOnly = true, AllowUserToAddRows = false };

            var serversPanel = new Panel { Dock = DockStyle.Right, Width = 220 };
            _servers = new ListBox { Dock = DockStyle.Fill };
            var startLive = new Button { Text = "Start live stream", Dock = DockStyle.Bottom, Height = 30 };
            startLive.Click += (sender, e) => onStartLive();
            serversPanel.Controls.Add(_servers);
            serversPanel.Controls.Add(startLive);
            serversPanel.Controls.Add(new Label { Text = "Servers", Dock = DockStyle.Top });

            multicastPage.Controls.Add(receiversGrid);
            multicastPage.Controls.Add(igmpGrid);
            multicastPage.Controls.Add(serversPanel);
            multicastPage.Controls.Add(receiverBar);

            #endregion

            // The receivers count on their own threads: the grids show the counts once a second.
            _refreshTimer = new Timer { Interval = 1000 };
            _refreshTimer.Tick += (sender, e) => refreshReceivers();
            _refreshTimer.Start();

            Load += (sender, e) =>
            {
                _monitoring.DiscoverSnmpDevice.Execute(null);
                showDevices();
                _servers.DataSource = ServerManager.Instance.Servers;
            };
            FormClosed += (sender, e) => _multicast.StopAllMulticastReceivers.Execute(null);
        }

        private static Button commandButton(string text, ICommand command, Action after)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (sender, e) =>
            {
                command.Execute(null);
                after?.Invoke();
            };
            return button;
        }

        private void refreshReceivers()
        {
            // Loading a session replaces the collection.
            if (_receivers.DataSource != _multicast.Receivers)
            {
                _receivers.DataSource = _multicast.Receivers;
            }
            _receivers.ResetBindings(false);
            _igmpReceivers.ResetBindings(false);
        }

        private void showDevices()
        {
            _devicesTree.BeginUpdate();
            _devicesTree.Nodes.Clear();
            foreach (var group in _monitoring.Devices)
            {
                var groupNode = _devicesTree.Nodes.Add(group.Category);
                foreach (var device in group.SnmpDevices)
                {
                    var deviceNode = groupNode.Nodes.Add(device.ToString());
                    foreach (var data in device.Data)
                    {
                        deviceNode.Nodes.Add(data.Key.Name + ": " + data.Value);
                    }
                }
            }
            _devicesTree.ExpandAll();
            _devicesTree.EndUpdate();
        }

        /// <summary>
        /// Asks the chosen server to send its live stream to its default group, which the
        /// receivers added per server listen to.
        /// </summary>
        private void onStartLive()
        {
            var server = _servers.SelectedItem as Server.Server;
            if (server == null)
            {
                return;
            }

            try
            {
                new Pumptrain().StartLive(server.GetGigaIpAsString(), server.GetDefaultMulticastIp(), server.GetDefaultMulticastPort());
                MessageBox.Show("Live stream started on " + server);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occured: " + ex.Message);
            }
        }
    }
}
