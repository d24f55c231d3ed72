using Microsoft.Win32;

namespace MCR.Plugins.Truck.Core.Helper
{
    /// <summary>
    /// The product values that the MultiReview setup writes under HKLM\SOFTWARE\TORBETOR Broadcast
    /// Equipment\Multireview; empty when they are missing.
    /// </summary>
    public static class RegistorHelper
    {
        private const string ProductKey = @"SOFTWARE\TORBETOR Broadcast Equipment\Multireview";

        public static string MultiCameraVersion
        {
            get { return ReadValue("MultiCameraVersion"); }
        }

        public static string ProductType
        {
            get { return ReadValue("ProductType"); }
        }

        public static string DeviceSerialNumber
        {
            get { return ReadValue("DeviceSerialNumber"); }
        }

        private static string ReadValue(string name)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(ProductKey))
            {
                return key?.GetValue(name)?.ToString() ?? string.Empty;
            }
        }
    }
}
