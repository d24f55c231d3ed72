using Microsoft.Win32;
using System;

namespace Automation
{
    public static class Register
    {
        public static bool RegisterAutomation(string installationFolder, string progID, string CLSID, string DLLNameNoExt)
        {
            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\{0}", progID), true);
                if (rk == null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes", true);
                    rk.CreateSubKey(progID);
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\{0}", progID), true);
                }
                rk.SetValue("", progID);

                rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\{0}\CLSID", progID), true);
                if (rk == null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\{0}", progID), true);
                    rk.CreateSubKey("CLSID");
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\{0}\CLSID", progID), true);
                }
                rk.SetValue("", CLSID);

                rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}", CLSID), true);
                if (rk == null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\CLSID", true);
                    rk.CreateSubKey(CLSID);
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}", CLSID), true);
                }
                rk.SetValue("", progID);

                rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}\Implemented Categories", CLSID), true);
                if (rk == null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}", CLSID), true);
                    rk.CreateSubKey("Implemented Categories");
                }

                rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}\Implemented Categories\{1}", CLSID, "62C8FE65-4EBB-45e7-B440-6E39B2CDBF23"), true);
                if (rk == null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}\Implemented Categories", CLSID), true);
                    rk.CreateSubKey("{62C8FE65-4EBB-45e7-B440-6E39B2CDBF23}");
                }

                rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}\InprocServer32", CLSID), true);
                if (rk == null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}", CLSID), true);
                    rk.CreateSubKey("InprocServer32");
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}\InprocServer32", CLSID), true);
                }

                rk.SetValue("", "mscoree.dll");
                rk.SetValue("ThreadingModel", "Both");
                rk.SetValue("Class", progID);
                rk.SetValue("Assembly", string.Format("{0}, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", DLLNameNoExt));
                rk.SetValue("RuntimeVersion", "v4.0.30319");
                rk.SetValue("CodeBase", @"file:///" + installationFolder.Replace('\\', '/') + string.Format(@"/{0}.dll", DLLNameNoExt));

                rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}\InprocServer32\1.0.0.0", CLSID), true);
                if (rk == null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}\InprocServer32", CLSID), true);
                    rk.CreateSubKey("1.0.0.0");
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}\InprocServer32\1.0.0.0", CLSID), true);
                }
                rk.SetValue("Class", progID);
                rk.SetValue("Assembly", string.Format("{0}, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", DLLNameNoExt));
                rk.SetValue("RuntimeVersion", "v4.0.30319");
                rk.SetValue("CodeBase", @"file:///" + installationFolder.Replace('\\', '/') + string.Format(@"/{0}.dll", DLLNameNoExt));

                rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}\ProgId\", CLSID), true);
                if (rk == null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}", CLSID), true);
                    rk.CreateSubKey("ProgId");
                    rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}\ProgId", CLSID), true);
                }
                rk.SetValue("", progID);
                return true;
            }
            catch
            {
                // Without the rights to write the keys the class stays unregistered; the caller is told.
                return false;
            }
        }

        public static void UnRegisterAutomation(string progID, string CLSID)
        {
            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\{0}", progID), true);
                if (rk != null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes", true);
                    rk.DeleteSubKeyTree(progID);
                }

                rk = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}", CLSID), true);
                if (rk != null)
                {
                    rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\CLSID", true);
                    rk.DeleteSubKeyTree(CLSID);
                }
            }
            catch
            {
            }
        }
    }
}
