/*
 * Runs the external media tool on a file, has it write XML to a temp file, and loads that file
 * into an XmlDocument.
 */
namespace NordeNia
{
    using System.Diagnostics;
    using System.Xml;
    using System.IO;

    // Placed in the NordeNia namespace
    class Utilities
    {
        /// <summary>
        /// Every call shares one fixed temp file, so concurrent calls can overwrite each other's
        /// output, and the file is left behind after each call.
        /// </summary>
        public static XmlDocument ReadMediaInfo(string mediaFile)
        {
            string tempXMLFile = System.IO.Path.GetTempPath()+".mediainfo.xml";
            // Removing earlier output keeps a failed tool run from loading stale XML; in that case
            // Load throws because the file is missing.
            File.Delete(tempXMLFile);
            WriteMediaInfoToFile(mediaFile, tempXMLFile);

            XmlDocument xmlDocument = new XmlDocument();            
            xmlDocument.Load(tempXMLFile);
            return xmlDocument;
        }

        private static string EscapeArgument(string value)
        {
            // Backslash-escapes double quotes so a value stays inside its quoted argument; for
            // example, a"b becomes a\"b. Null is returned unchanged.
            return value == null ? value : value.Replace("\"", "\\\"");
        }

        private static void WriteMediaInfoToFile(string mediaFile, string outputXmlFile)
        {
            string processArguments = "/path=\"" +EscapeArgument(mediaFile)+"\" /outputpath=\"" +EscapeArgument(outputXmlFile)+ "\"";

            Process mediaToolProc = new Process();
            mediaToolProc.EnableRaisingEvents = false;
            // Both names are resolved against the current working directory, and the release name
            // is preferred over the -d one.
            if (File.Exists("TORBETORMediaTool.exe"))
                mediaToolProc.StartInfo.FileName = "TORBETORMediaTool.exe";
            else if(File.Exists("TORBETORMediaTool-d.exe"))
                mediaToolProc.StartInfo.FileName = "TORBETORMediaTool-d.exe";
            else
                throw new System.Exception("TORBETORMediaTool(-d).exe cannnot be found !");

            mediaToolProc.StartInfo.Arguments = processArguments;
            mediaToolProc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // Start and wait errors are only traced, so the caller learns of them when loading
            // fails. Win32Exception derives from SystemException, so it has to be caught first.
            try
            {
                mediaToolProc.Start();
                mediaToolProc.WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception w32Ex)
            {
                Trace.WriteLine(w32Ex.ToString());
            }
            catch (System.SystemException sEx)
            {
                Trace.WriteLine(sEx.ToString());
            }
        }
    }
}
