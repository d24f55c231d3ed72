/*
 * Lists .CLP and .TRN files on an FTP server and returns each as an XtMediaDesc, in one of two
 * ways. The URL-only route sends a raw LIST request through FtpWebRequest, then cuts the file name
 * and byte size out of each text line and formats the size for display. The other route connects
 * in clear text with the FTPS client library and first sends a SITE DIRF command to choose the
 * essence type. It then keeps only the names from the parsed listing. The URL-plus-type overload
 * splits the URL into host, credentials and folder before taking that second route.
 */
using AlexPilotti.FTPS.Client;
using AlexPilotti.FTPS.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace PlayerCommonLibs
{
    public class XtFtpClient
    {
        public List<XtMediaDesc> GetClipsAndTrainList(string ftpUrl)
        {
            List<XtMediaDesc> rslts = new List<XtMediaDesc>();

            StreamReader reader = ListDir(ftpUrl);
            // Matches a day and a time such as "05 14:32 " in a listing line, so the file name is
            // taken to be everything after it.
            Regex r = new Regex("\\d\\d \\d\\d:\\d\\d ");
            string content = reader.ReadToEnd();
            // Removing "\r" lets CRLF-terminated listings split cleanly on '\n' and keeps the
            // EndsWith checks working.
            content = content.Replace("\r", "");

            string[] lines = content.Split('\n');

            foreach (string line in lines)
            {
                if (line.EndsWith(".CLP") || line.EndsWith(".TRN"))
                {
                    Match m = r.Match(line);
                    string filename;

                    if (m.Success)
                    {
                        filename = line.Substring(m.Index + m.Length);
                    }
                    else
                    {
                        // Without a date/time match, the name is taken as the last 45 characters
                        // of the line.
                        filename = line.Substring(line.Length - 45);
                    }

                    // The size is expected to follow the group column. Adding 6 skips "group" and
                    // one space.
                    int first = line.IndexOf("group") + 6;
                    int last = line.IndexOf(' ', first);
                    // The substring includes the trailing space; Convert.ToInt64 accepts trailing
                    // whitespace.
                    Int64 size = Convert.ToInt64(line.Substring(first, last - first + 1));

                    rslts.Add(new XtMediaDesc(filename, (UInt64)size, GetSizeFormatString(size)));
                }

            }
            // The caller of ListDir owns the reader, so it is closed here once all of its content
            // has been read.
            if (reader != null)
                reader.Close();

            return rslts;
        }

        public List<XtMediaDesc> GetClipsAndTrainList(string ftpUrl, int XTEssenceType)
        {
            string adress = "";
            string user = "";
            string password = "";
            string folder = "";

            SplitUrl(ftpUrl, out adress, out user, out password, out folder);

            return GetClipsAndTrainList(adress, user, password, folder, XTEssenceType);
        }

        public List<XtMediaDesc> GetClipsAndTrainList(string adress, string user, string password, string folder, int XTEssenceType)
        {
            // SITE DIRF 0|1|2   command setting for the essencetype 0 - commonclip (default value) 1 - trainclip 2 - everything (trainclip and commonclipo) in the directory

            List<XtMediaDesc> rslts = new List<XtMediaDesc>();

            using (FTPSClient client = new FTPSClient())
            {
                // ESSLSupportMode.ClearText means the connection does not use TLS.
                client.Connect(adress, new NetworkCredential(user, password), ESSLSupportMode.ClearText);

                try
                {
                    // The essence type selects clips only (0), train clips only (1) or both (2).
                    string cmd = "SITE DIRF " + XTEssenceType.ToString();

                    // Send custom not implemted Site command to the FTPX server
                    IList<string> messages = client.SendCustomCommand(cmd);
                }
                catch(System.Exception)
                {
                    // If the server rejects the command, the listing still goes ahead with the
                    // server's default filter.
                    System.Diagnostics.Debug.WriteLine("SITE DIRF " + XTEssenceType.ToString() + " ... not supported");
                    System.Diagnostics.Debug.WriteLine("using SITE DIRF default value 0 = Commonclips and tranclips are in Folder");
                }
                
                IList<DirectoryListItem> dirList = client.GetDirectoryList(folder);

                foreach (DirectoryListItem item in dirList)
                {
                    if (item.Name.EndsWith(".TRN") || item.Name.EndsWith(".CLP"))
                    {
                        // This route reads only names, so size is 0 and the formatted size is
                        // empty.
                        rslts.Add(new XtMediaDesc(item.Name, 0, ""));
                    }
                }
            }

            return rslts;
        }

        private void SplitUrl(string ftpUrl, out string adress, out string user, out string password, out string folder)
        {
            ftpUrl = ftpUrl.Remove(0, 6);
            user = ftpUrl.Substring(0, ftpUrl.IndexOf(':'));
            ftpUrl = ftpUrl.Remove(0, ftpUrl.IndexOf(':') + 1);
            password = ftpUrl.Substring(0, ftpUrl.IndexOf('@'));
            ftpUrl = ftpUrl.Remove(0, ftpUrl.IndexOf('@') + 1);
            adress = ftpUrl.Substring(0, ftpUrl.IndexOf('/'));
            ftpUrl = ftpUrl.Remove(0, ftpUrl.IndexOf('/') + 1);
            folder = ftpUrl;
        }

        /// <summary>
        ///  listing all files and forlders in the current ftp folder 
        /// </summary>
        /// <param name="_url"></param>
        /// <returns>StreamReader content should be red with ReadToEnd for assemble the string</returns>
        public StreamReader ListDir(string _url)
        {
            StreamReader reader = null;
            FtpWebRequest ftpRequest = null;

            ftpRequest = (FtpWebRequest)WebRequest.Create(_url);

            ftpRequest.Method = "LIST";
            // The timeout is in milliseconds, so a slow server fails after three seconds.
            // KeepAlive false closes the control connection after this request.
            ftpRequest.Timeout = 3000;
            ftpRequest.KeepAlive = false;

            FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
            reader = new StreamReader(ftpResponse.GetResponseStream());

            return reader;
        }

        /// <summary>
        /// Converts a value containing a file or memory size to a 
        /// readable string. 
        /// </summary>
        /// <param name="_size">
        /// Size variable that needs to be converted
        /// </param>
        /// <returns>
        /// String representing the size in a more readable format
        /// </returns>
        private string GetSizeFormatString(long _size)
        {
            string sizeString = "";

            // The integer part of the base-1024 logarithm picks the unit, and the value is then
            // divided by a power of 1000. For example, 2048 gives a log of 1.1, which is case 1,
            // shown as "2.05 KB". Sizes of 1024^5 and above match no case and return an empty
            // string.
            switch ((int)(Math.Log(_size) / Math.Log(1024)))
            {
                case 0:
                    sizeString = _size.ToString();
                    sizeString += " B";
                    break;
                case 1:
                    sizeString = string.Format("{0:0.00}", _size / 1000f);
                    sizeString += " KB";
                    break;
                case 2:
                    sizeString = string.Format("{0:0.00}", _size / 1000000f);
                    sizeString += " MB";
                    break;
                case 3:
                    sizeString = string.Format("{0:0.00}", _size / 1000000000f);
                    sizeString += " GB";
                    break;
                case 4:
                    sizeString = string.Format("{0:0.00}", _size / 1000000000000f);
                    sizeString += " TB";
                    break;
            }
            return sizeString;
        }

        /// <summary>
        /// Plain holder for a listed file's name, its size in bytes and a display string for that
        /// size.
        /// </summary>
        public class XtMediaDesc
        {
            public string _filename;
            public UInt64 _sizeInByte; 
            public string _formattedSize;

            public XtMediaDesc(string name, UInt64 size, string formattedSize)
            {
                _filename = name;
                _sizeInByte = size;
                _formattedSize = formattedSize;
            }

        }

    }
}
