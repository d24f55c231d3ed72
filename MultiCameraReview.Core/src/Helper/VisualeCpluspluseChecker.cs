/*
 * Checks HKLM registry keys under Microsoft\DevDiv\vc for a given servicing version and an exact
 * runtime version string, using the Wow6432Node path on a 64-bit OS.
 */
using Microsoft.Win32;
using System;
using System.Linq;

namespace MultiCameraReview.Core.Helper
{
    public class VisualeCpluspluseChecker
    {
        public static bool Check(string checkVersion = "12.0", string checkDetailsVersion = "12.0.21005")
        {
            string regPath = @"Microsoft\DevDiv\";
            string rootPath = @"SOFTWARE\";
            if (Environment.Is64BitOperatingSystem)
            {
                rootPath = @"SOFTWARE\Wow6432Node\";
            }
            RegistryKey key = Registry.LocalMachine.OpenSubKey(rootPath + regPath);
            if (key != null)
            {
                var keyNames = key.GetSubKeyNames().ToList();
                // A missing DevDiv key skips this check; the name match is exact and
                // case-sensitive.
                if (keyNames.IndexOf("vc") < 0)
                {
                    return false;
                }
            }

            // If the Servicing key is missing, the method falls through to return false.
            RegistryKey versitionKey = Registry.LocalMachine.OpenSubKey(rootPath + regPath + "vc\\Servicing\\");
            if (versitionKey != null)
            {
                var keyNames = versitionKey.GetSubKeyNames().ToList();
                if (keyNames.IndexOf(checkVersion) < 0)
                {
                    return false;
                }
            }

            if (versitionKey != null)
            {
                RegistryKey cpluspluseKey = versitionKey.OpenSubKey($@"{checkVersion}\RuntimeAdditional");
                if (cpluspluseKey != null)
                {
                    // An absent Version value yields the default 0, whose text "0" matches only if
                    // checkDetailsVersion is "0".
                    object value = cpluspluseKey.GetValue("Version", 0, RegistryValueOptions.DoNotExpandEnvironmentNames);

                    return checkDetailsVersion == value.ToString();
                }
            }
            return false;
        }
    }
}
