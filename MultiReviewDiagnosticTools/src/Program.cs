namespace MultiReviewDiagnosticTools
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Windows.Forms;
    using GalaSoft.MvvmLight.Messaging;
    using MultiReviewDiagnosticTools.Properties;
    using MultiReviewDiagnosticTools.Server;

    internal static class Program
    {
        /// <summary>
        /// Shows the window, hands the view models the local addresses they wait for on the
        /// messenger and initializes LinX.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The view models register on the messenger when the window creates them.
            var form = new MainForm();

            var localIps = getLocalIpAddresses();
            Messenger.Default.Send(localIps);

            // The window's Load runs the monitoring's Discover: the LinX servers under "Server".
            var linx = new LinxManager();
            linx.Initialyze(localIps[1].GetAddressBytes());

            Application.Run(form);
            linx.Shutdown();
        }

        private static IPAddress[] getLocalIpAddresses()
        {
            var setting = Settings.Default.LocalIpAddresses;
            if (string.IsNullOrEmpty(setting))
            {
                return Dns.GetHostAddresses(Dns.GetHostName());
            }

            return setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(o => IPAddress.Parse(o.Trim())).ToArray();
        }
    }
}
