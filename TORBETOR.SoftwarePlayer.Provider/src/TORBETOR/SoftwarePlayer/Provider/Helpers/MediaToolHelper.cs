using System.IO;
using System.Xml.Linq;
using NordeNia;
using Xviewer.Helper;

namespace TORBETOR.SoftwarePlayer.Provider.Helpers
{
    /// <summary>
    /// Writes the companion metadata XML of a media (TORBETOR_Metadatas) into the temp folder, where
    /// the provider then reads it: the media's path and clip name, and the timecodes (field numbers)
    /// and video system that the media tool TORBETORMediaTool.exe in the working folder reports for it.
    /// When the tool reports nothing (an XT clip it cannot read), those values keep the defaults the
    /// reader gives missing nodes.
    /// </summary>
    public static class MediaToolHelper
    {
        public static void GenerateXmlCompanionFile(string mediaPath)
        {
            string name = Path.GetFileNameWithoutExtension(mediaPath);
            var fileInfos = new XElement("XFile_File_Infos");
            var clipInfos = new XElement("XFile_Clip_Infos",
                new XElement("XT_ClipName", name),
                new XElement("XT_Long_ClipName", name));
            XElement infos = ReadMediaInfos(mediaPath);
            if (infos != null)
            {
                fileInfos.Add(new XElement("XT_IN", (long)infos.Element("tcin_incl")),
                    new XElement("XT_OUT", (long)infos.Element("tcout_excl")),
                    new XElement("XT_Duration", (long)infos.Element("tcduration")),
                    new XElement("XT_Video_System", (int)infos.Element("system")));
                // The short out is the last frame: its first field, two before the exclusive out.
                clipInfos.Add(new XElement("XT_Short_IN", (long)infos.Element("tcin_incl")),
                    new XElement("XT_Short_OUT", (long)infos.Element("tcout_excl") - 2));
            }
            var doc = new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XElement("TORBETOR_Metadatas",
                    new XElement("General_Infos",
                        new XElement("File_Path_HiRes", mediaPath),
                        new XElement("File_Growing", 0),
                        fileInfos,
                        new XElement("XFile_Session_Infos")),
                    new XElement("Clips_Infos",
                        new XElement("Clip", clipInfos))));
            // An XT clip comes here by its XTG path; the provider reads its companion at the one temp
            // file of XT media.
            doc.Save(mediaPath.StartsWith("XT:") ? Path.GetTempPath() + "\\XtClipInfo.xml" : Generic.GetXmlCompanionPathFromTemp(mediaPath));
        }

        /// <summary>
        /// The media tool's &lt;infos&gt; for the media (NordeNia starts it from the working folder), or
        /// null when it writes none.
        /// </summary>
        private static XElement ReadMediaInfos(string mediaPath)
        {
            try
            {
                return XElement.Parse(Utils.ReadMediaInformation(mediaPath).DocumentElement.OuterXml);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }
    }
}
