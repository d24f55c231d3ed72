/*
 * Static helpers for media handling. DeepClone copies an object by a data-contract serialization
 * round trip. Other helpers detect FTP clip paths, build XML companion paths next to the media or
 * in the temp folder, probe a folder for write access, and turn an FTP clip path into an XT path.
 * MoveXmlToTempDir moves a companion file into the temp folder.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Xviewer.Helper
{
    public class Generic
    {
        #region Public static methods
        /// <summary>
        /// DeepClone
        /// </summary>
        public static T DeepClone<T>(T obj)
        {
            // Only members that DataContractSerializer writes are copied, so T must be
            // serializable by it. The clone is rebuilt without running constructors, for example a
            // cloned MediaDescription gets its fields from the stream, not from Reset.
            using (var ms = new System.IO.MemoryStream())
            {
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
                serializer.WriteObject(ms, obj);
                // After WriteObject the stream sits at its end; without rewinding, ReadObject
                // would find no data and throw.
                ms.Position = 0;

                return (T)serializer.ReadObject(ms);
            }
        }

        /// <summary>
        /// Indicate if path is a media in a XtFtpEx interface
        /// </summary>
        public static bool IsXtMedia(string mediaPath)
        {
            bool bIsXt = false;
            string mediaPathUpper = mediaPath.ToUpper();

            if (mediaPathUpper.StartsWith("FTP:"))
            {
                if (mediaPathUpper.EndsWith(".CLP") || mediaPathUpper.EndsWith(".TRN"))
                {
                    bIsXt = true;
                }
            }
            return bIsXt;
        }

        /// <summary>
        /// Get Xml companion path from media path
        /// </summary>
        public static string GetXmlCompanionPath(string mediaPath)
        {
            return GetXmlCompanionPath(mediaPath, false);

        }

        public static string GetXmlCompanionPathFromTemp(string mediaPath)
        {
            return GetXmlCompanionPath(mediaPath, true);
        }

        /// <summary>
        /// An empty path returns "", but a null path reaches IsXtMedia and throws.
        /// </summary>
        public static string GetXmlCompanionPath(string mediaPath, bool fromTempFolder)
        {
            string companionPath = "";

            if (mediaPath == "") return "";

            // XT specific
            if (Xviewer.Helper.Generic.IsXtMedia(mediaPath))
            {
                // Every XT media path maps to the same fixed temp file, and any existing copy is
                // deleted, so no file exists at the returned path when the method returns.
                companionPath = System.IO.Path.GetTempPath() + "\\XtClipInfo.xml";
                if (System.IO.File.Exists(companionPath))
                {
                    System.IO.File.Delete(companionPath);
                }
            }
            else if (mediaPath.ToUpper().EndsWith("ES.XML"))
            {
                // The returned path is upper-cased except for the replacement suffix, e.g.
                // "c:\a\clipES.xml" gives "C:\A\CLIPtorbetor.xml".
                companionPath = mediaPath.ToUpper().Replace("ES.XML", "torbetor.xml");
                if (fromTempFolder)
                {
                    // This moves the companion file name from the line above into the temp
                    // folder.
                    companionPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(companionPath));
                }
            }
            else
            {
                if (fromTempFolder)
                {
                    // Example: "D:\clips\match.mxf" gives "<temp>\match.torbetor.xml".
                    companionPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileNameWithoutExtension(mediaPath)) + ".torbetor.xml";
                }
                else
                {
                    // For a path with no directory part, such as a drive root, GetDirectoryName
                    // returns null and Path.Combine throws ArgumentNullException. Example:
                    // "D:\clips\match.mxf" gives "D:\clips\match.torbetor.xml".
                    companionPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(mediaPath), System.IO.Path.GetFileNameWithoutExtension(mediaPath)) + ".torbetor.xml";
                }
            }

            return companionPath;
        }

        /// <summary>
        /// Indicate if the user has the write access right on the directory or not
        /// </summary>
        public static bool UserHasWriteAccessRights(string directoryPath)
        {

            // FTP paths are reported as not writable without any attempt to write.
            if (directoryPath.ToUpper().StartsWith("FTP:"))
            {
                return false;
            }

            try
            {
                // A one-byte-buffered probe file is created with DeleteOnClose, so it is removed
                // when the using block ends. Any existing _Access.txt there is truncated and then
                // deleted. Any exception, such as a missing folder or denied access, gives false.
                using (System.IO.FileStream fs = System.IO.File.Create(System.IO.Path.Combine(directoryPath, "_Access.txt"),
                    1, System.IO.FileOptions.DeleteOnClose))
                { }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Convert Raf Ftp path to XTG path
        /// </summary>
        public static string ConvertFTPPathToXTGPath(string ftpPath, string portNb, string essence)
        {
            string XTGpath = "";
            string addr1 = "";
            string addr2 = "";
            string cliplist = "";
            string cliptc = "";
            string campc = "";

            // Only dotted-decimal addresses directly after an '@' match. The first becomes addr1,
            // and each later match overwrites addr2, so with three matches the third is used.
            MatchCollection v = Regex.Matches(ftpPath, @"@(\d+\.\d+\.\d+\.\d+)", RegexOptions.IgnoreCase);
            if (v.Count > 0)
            {
                int nbHit = 0;
                foreach (Match mv in v)
                {

                    if (mv.Groups.Count >= 2)
                    {
                        if (nbHit++ == 0)
                        {
                            addr1 = mv.Groups[1].Value;
                        }
                        else
                        {
                            addr2 = mv.Groups[1].Value;
                        }
                    }

                }
            }
            cliplist = ftpPath.Substring(ftpPath.Length - 8, 3);
            campc = ftpPath.Substring(ftpPath.Length - 5, 1);
            int posarrobase = ftpPath.IndexOf('@');
            // The clip part is everything from index 6 up to the first '@'. Without an '@', or
            // with one before index 6, the length is negative and Substring throws
            // ArgumentOutOfRangeException, as it also does for paths shorter than eight
            // characters.
            cliptc = ftpPath.Substring(6, posarrobase - 6);

            XTGpath = "XT:\\\\";
            XTGpath += "127.0.0.1:" + portNb;
            XTGpath += "\\";
            XTGpath += "XTFtp=";
            XTGpath += cliptc;
            XTGpath += "@";
            XTGpath += addr1;
            if (addr2 != "")
                XTGpath += "," + addr2;

            // Essence values other than "Intra" and "LongGOP" pass through unchanged.
            switch (essence)
            {
                case "Intra": essence = "Main"; break;
                case "LongGOP": essence = "Aux"; break;
            }
            XTGpath += ";" + essence;

            XTGpath += "\\ClipNum=";
            XTGpath += cliplist;
            XTGpath += ";CamId=";
            XTGpath += campc;
            XTGpath += ";";

            return XTGpath;
        }
        
        /// <summary>
        /// The file is copied to a fixed temp name, overwriting any earlier one, before the
        /// original is deleted. If the copy throws, the source stays in place and the ref argument
        /// is unchanged. Each call reuses the same temp file.
        /// </summary>
        public static void MoveXmlToTempDir(ref string xmlCompanionFile)
        {
            string filenameTemp = System.IO.Path.GetTempPath() + "XviewerCompanionTemp.xml";
            System.IO.File.Copy(xmlCompanionFile, filenameTemp, true);
            System.IO.File.Delete(xmlCompanionFile);
            xmlCompanionFile = filenameTemp;
        }

        #endregion
    }
}
