/*
 * Runs the same media-tool process as Utilities, but into a uniquely named temp file that is
 * deleted after loading. It also reads a file of integers, and reads a whole file as bytes.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace NordeNia
{
    public class Utils
    {
        private static string GetTempFilePathWithExtension(string extension)
        {
            string path = System.IO.Path.GetTempPath();
            // A new GUID per call keeps concurrent calls from writing to the same file.
            string fileName = Guid.NewGuid().ToString() + extension;
            return System.IO.Path.Combine(path, fileName);
        }

        public static XmlDocument ReadMediaInformation(string filename)
        {
            string tempXMLFile = GetTempFilePathWithExtension(".xml");

            ReadMediaInformationToFile(filename, tempXMLFile);

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(tempXMLFile);

            // Skipped when Load throws, so the temp file stays behind in that case.
            File.Delete(tempXMLFile);

            return xmlDocument;
        }

        private static string EscapeArgument(string value)
        {
            return value == null ? value : value.Replace("\"", "\\\"");
        }

        public static void ReadMediaInformationToFile(string filename, string _output)
        {
            string processArguments = "/path=\"" +EscapeArgument(filename)+"\" /outputpath=\"" +EscapeArgument(_output)+ "\"";

            Process mediaToolProc = new Process();
            mediaToolProc.EnableRaisingEvents = false;
            if (File.Exists("TORBETORMediaTool.exe"))
                mediaToolProc.StartInfo.FileName = "TORBETORMediaTool.exe";
            else if (File.Exists("TORBETORMediaTool-d.exe"))
                mediaToolProc.StartInfo.FileName = "TORBETORMediaTool-d.exe";
            else
                throw new Exception("TORBETORMediaTool.exe (or TORBETORMediaTool-d.exe) cannnot be found !");

            mediaToolProc.StartInfo.Arguments = processArguments;
            mediaToolProc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // Start and wait failures are only traced, so an unwritten output file is the only
            // sign the caller gets.
            try
            {
                mediaToolProc.Start();
                mediaToolProc.WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception w32Ex)
            {
                Trace.WriteLine(w32Ex.ToString());
            }
            catch (SystemException sEx)
            {
                Trace.WriteLine(sEx.ToString());
            }
        }

        /// <summary>
        /// Each line must hold one integer that int.Parse accepts; a blank or non-numeric line
        /// throws FormatException, and an empty file yields an empty array.
        /// </summary>
        internal static int[] ReadNumbersFromTextFile(string path)
        {
            List<int> data = new List<int>();
            //Reading all lines from the Text File
            string[] lines = File.ReadAllLines(path);
            //Converting it to Integer and Adding to list
            foreach (string line in lines)
            {
                int value = int.Parse(line);
                data.Add(value);
            }
            return data.ToArray();
        }

        internal static byte[] FileToByteArray(string path)
        {
            byte[] buff = null;
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            // The length is cast to int, so the file must be under 2 GB for ReadBytes to read all
            // of it.
            long numBytes = new FileInfo(path).Length;
            buff = br.ReadBytes((int)numBytes);
            fs.Close();
            fs.Dispose();
            br.Close();
            return buff;
        }
    }
}
