/*
 * Reads, writes, deletes and checks entries under HKEY_CURRENT_USER\SOFTWARE\<folder>. Every
 * method opens SOFTWARE with write access first. If SOFTWARE or the folder key is missing, reads
 * and checks return an empty or false result, while writes and deletes do nothing.
 */
using System.Linq;
using Microsoft.Win32;

namespace Lib.Common.Helper
{
    /// <summary>
    /// 注册表操作辅助类
    /// </summary>
    public static class RegisterHelper
    {
        /// <summary>
        /// 获取注册表表单值
        /// </summary>
        public static string GetRegistData(string folder, string name)
        {
            RegistryKey registry = Registry.CurrentUser;
            RegistryKey software = registry.OpenSubKey("SOFTWARE", true);
            if (software != null)
            {
                RegistryKey aimdir = software.OpenSubKey(folder, true);
                if (aimdir != null)
                {
                    // GetValue returns null when the value is missing, which is reported as an
                    // empty string.
                    var registData = aimdir.GetValue(name);
                    return registData == null ? string.Empty : registData.ToString();
                }
            }

            // An empty string means the SOFTWARE key or the folder could not be opened, or the value is missing.
            return string.Empty;
        }

        /// <summary>
        /// 写注册表
        /// </summary>
        public static void WtRegedit(string folder, string name, string tovalue)
        {
            RegistryKey registry = Registry.CurrentUser;
            RegistryKey software = registry.OpenSubKey("SOFTWARE", true);
            if (software != null)
            {
                // CreateSubKey opens the folder or creates it when absent, so a missing folder
                // does not stop the write, unlike the read, delete and check methods.
                RegistryKey aimdir = software.CreateSubKey(folder);
                if (aimdir != null)
                {
                    aimdir.SetValue(name, tovalue);
                }
            }
        }

        /// <summary>
        /// 删除注册表文件
        /// </summary>
        public static void DeleteRegist(string folder, string name)
        {
            RegistryKey registry = Registry.CurrentUser;
            RegistryKey software = registry.OpenSubKey("SOFTWARE", true);
            if (software != null)
            {
                RegistryKey aimdir = software.OpenSubKey(folder, true);
                if (aimdir != null)
                {
                    // This looks for a subkey called name, not a value, and removes it with
                    // everything below it. Names are compared with case-sensitive string equality,
                    // so a differently cased name deletes nothing.
                    foreach (var s in aimdir.GetSubKeyNames())
                    {
                        if (s == name)
                            aimdir.DeleteSubKeyTree(name);
                    }
                }
            }
        }

        /// <summary>
        /// 检查注册表项是否存在
        /// </summary>
        public static bool IsRegeditExit(string folder, string name)
        {
            try
            {
                RegistryKey registry = Registry.CurrentUser;
                RegistryKey software = registry.OpenSubKey("SOFTWARE", true);
                if (software != null)
                {
                    RegistryKey regfolder = software.OpenSubKey(folder, true);
                    if (regfolder != null)
                    {
                        // Only value names are checked here, so a subkey with this name reports
                        // false. Any registry exception, such as being refused write access to the
                        // key, also gives false.
                        var keyNames = regfolder.GetValueNames();
                        if (keyNames.Any(keyName => keyName == name))
                            return true;
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

    }
}
