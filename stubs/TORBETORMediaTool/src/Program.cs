// Stand-in for the external media analysis tool TORBETORMediaTool.exe (not to be had here), as NordeNia's
// Utilities.ReadMediaInfo starts it: /path="<media>" /outputpath="<xml>". It writes the <infos> that
// NordeNia reads, from the same media model as the native player stand-in (stubs/TorbetorSoftwarePlayerCApi):
// a PAL media (system 3) of one frame per KiB of the file, starting at the file's modification time of day,
// timecodes as field numbers since midnight. A missing media gives no output file.
using System;
using System.IO;
using System.Xml;

namespace TORBETORMediaTool
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string path = null, output = null;
            foreach (string arg in args)
            {
                if (arg.StartsWith("/path=")) path = arg.Substring(6).Trim('"').Replace('\\', '/');
                if (arg.StartsWith("/outputpath=")) output = arg.Substring(12).Trim('"');
            }
            if (path == null || output == null || !File.Exists(path))
            {
                Console.Error.WriteLine("TORBETORMediaTool: no media " + path);
                return 1;
            }
            FileInfo media = new FileInfo(path);
            long frames = Math.Max(1, media.Length / 1024);
            long tcIn = (long)Math.Floor(media.LastWriteTime.TimeOfDay.TotalSeconds) * 50;
            using (XmlWriter writer = XmlWriter.Create(output))
            {
                writer.WriteStartElement("infos");
                writer.WriteElementString("tcin_incl", tcIn.ToString());
                writer.WriteElementString("tcout_excl", (tcIn + frames * 2).ToString());
                writer.WriteElementString("tcduration", (frames * 2).ToString());
                writer.WriteElementString("system", "3");
                writer.WriteEndElement();
            }
            return 0;
        }
    }
}
