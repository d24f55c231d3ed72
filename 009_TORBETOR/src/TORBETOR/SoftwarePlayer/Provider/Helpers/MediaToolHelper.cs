using System.IO;
using System.Xml.Linq;
using Xviewer.Helper;

namespace TORBETOR.SoftwarePlayer.Provider.Helpers
{
    /// <summary>
    /// Writes the companion metadata XML of a media (TORBETOR_Metadatas) into the temp folder, where
    /// the provider then reads it. The media tool that extracts stream information is not in the
    /// repository: the file holds the media's path and clip name, and the stream values keep the
    /// defaults the reader gives missing nodes.
    /// </summary>
    public static class MediaToolHelper
    {
        public static void GenerateXmlCompanionFile(string mediaPath)
        {
            string name = Path.GetFileNameWithoutExtension(mediaPath);
            var doc = new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XElement("TORBETOR_Metadatas",
                    new XElement("General_Infos",
                        new XElement("File_Path_HiRes", mediaPath),
                        new XElement("File_Growing", 0),
                        new XElement("XFile_File_Infos"),
                        new XElement("XFile_Session_Infos")),
                    new XElement("Clips_Infos",
                        new XElement("Clip",
                            new XElement("XFile_Clip_Infos",
                                new XElement("XT_ClipName", name),
                                new XElement("XT_Long_ClipName", name))))));
            doc.Save(Generic.GetXmlCompanionPathFromTemp(mediaPath));
        }
    }
}
