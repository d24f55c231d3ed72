using System;
using System.IO;
using System.Net;

namespace Lib.FTPOperater
{
    /// <summary>
    /// FTP transfers over FtpWebRequest. The user and password may stand in the URL
    /// (ftp://user:password@host/path).
    /// </summary>
    public static class Operater
    {
        /// <summary>
        /// Downloads the remote file to the local path; false with the reason in message on failure.
        /// </summary>
        public static bool DownloadFile(string remoteUrl, string localPath, out string message)
        {
            message = string.Empty;
            try
            {
                var uri = new Uri(remoteUrl);
                var request = (FtpWebRequest)WebRequest.Create(new UriBuilder(uri) { UserName = string.Empty, Password = string.Empty }.Uri);
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                request.UseBinary = true;
                if (!string.IsNullOrEmpty(uri.UserInfo))
                {
                    var userInfo = uri.UserInfo.Split(new[] { ':' }, 2);
                    request.Credentials = new NetworkCredential(Uri.UnescapeDataString(userInfo[0]),
                        userInfo.Length > 1 ? Uri.UnescapeDataString(userInfo[1]) : string.Empty);
                }
                using (var response = (FtpWebResponse)request.GetResponse())
                using (var remote = response.GetResponseStream())
                using (var local = File.Create(localPath))
                {
                    remote.CopyTo(local);
                }
                return true;
            }
            catch (Exception ex)
            {
                message = string.Format("DownloadFile {0} failed: {1}", remoteUrl, ex.Message);
                return false;
            }
        }
    }
}
