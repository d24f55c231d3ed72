/*
 * Appends one timestamped, tab-separated line to a log file, creating the directory first if it is
 * missing.
 */
using System;
using System.IO;
using System.Text;

namespace MMEPlayerWrapper
{
    class LogHelper
    {
        public static void AppendMessage(string path, string filename, string message)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // Plain concatenation, so path must end with its own separator, as in "C:\logs\" +
            // "a.txt".
            String fileNameSwap1 = path + filename;
            using (var sw = new StreamWriter(fileNameSwap1, true, Encoding.Default))
            {
                sw.WriteLine(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ffff") + "\t" + message);
            }
        }
    }
}
