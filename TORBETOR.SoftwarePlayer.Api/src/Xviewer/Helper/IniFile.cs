/*
 * Reads and writes key values in one INI file through the Win32 private-profile functions.
 * Deleting is done by writing a null value or a null key. Every call reopens the file at the path
 * resolved in the constructor.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Xviewer.Helper
{
    public class IniFile
    {
        private string _Path;

        /// <summary>
        /// Set the value of Ini (private profile)
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

        /// <summary>
        /// Get the value of Ini (private profile)
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string Section, string Key, string Default, System.Text.StringBuilder RetVal, int Size, string FilePath);

        public IniFile(string IniPath)
        {
            // The path is made absolute here, against the current directory at construction time,
            // so later changes of the working directory do not move it.
            _Path = new System.IO.FileInfo(IniPath).FullName.ToString();
        }

        public string Read(string Key, string Section)
        {
            // The 255-character buffer caps the result, so longer values come back truncated. A
            // missing key returns the "" default.
            var RetVal = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", RetVal, 255, _Path);
            return RetVal.ToString();
        }

        public void Write(string Key, string Value, string Section)
        {
            WritePrivateProfileString(Section, Key, Value, _Path);
        }

        public void DeleteKey(string Key, string Section)
        {
            // Writing a null value removes the key from its section.
            Write(Key, null, Section);
        }

        public void DeleteSection(string Section)
        {
            // Writing a null key removes the whole section with all its keys.
            Write(null, null, Section);
        }

        public Boolean KeyExists(string Key, string Section)
        {
            // A key that exists with an empty value reads as "", the same as a missing key, so
            // this returns false for it.
            return Read(Key, Section).Length > 0;
        }
    }
}
