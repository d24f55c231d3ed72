/*
 * Reads and writes key-value pairs in an INI file through the Windows kernel32 profile functions.
 * The file path is fixed at construction and kept in a public field that each later call uses.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace MultiCameraReview.Core.IniConfigurationProvider {
    public class IniHelper {
        //声明INI文件的写操作函数 WritePrivateProfileString()  

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key,
            string val, string filePath);

        //声明INI文件的读操作函数 GetPrivateProfileString()  
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key,
            string def, StringBuilder retVal, int size, string filePath);

        public string path;

        public IniHelper(string INIPath) {
            path = INIPath;
        }
        /// <summary>  
        /// 写INI文件  
        /// </summary>  
        public void IniWriteValue(string Section, string Key, string Value) {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }


        /// <summary>  
        /// 读取INI文件  
        /// </summary>  
        public string IniReadValue(string Section, string Key) {
            // The buffer holds 255 characters, so a longer value comes back cut short. A missing
            // key or section yields the empty default passed below.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp,
                                    255, this.path);
            return temp.ToString();
        }
    }
}
