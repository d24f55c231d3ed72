/*
 * Builds file and folder paths for storyboard key-frame images and writes raw frame buffers to
 * disk as JPEG files. GetStoryBoardImageFolder makes a new time-stamped folder under the
 * application image cache for each mode, and the mode-based CreateImagePath adds a clip file name
 * to it. SaveByteToJpg takes such a path, creates its folder, checks that the buffer starts like a
 * JPEG, decodes it and saves it again at quality 40. Failures are written to the log and never
 * thrown to the caller.
 */
namespace MultiCameraReview.Common
{
    using System;
    using System.IO;
    using System.Linq;

    using Lib.Base;

    using MultiCameraReview.Core;
    using MultiCameraReview.Core.Core;
    using MultiCameraReview.Core.Helper;

    public static class BitmapHelper
    {
        /// <summary>
        /// The create directory.
        /// </summary>
        /// <param name="strDir">
        /// The str dir.
        /// </param>
        private static void CreateDirectory(string strDir)
        {
            // Any argument that contains ".jpg" is treated as a file path and cut back to the text
            // before its last backslash, so only the folder gets created; for example
            // "C:\cache\A_10.jpg" becomes "C:\cache".
            if (strDir.IndexOf(".jpg", StringComparison.Ordinal) != -1)
            {
                strDir = strDir.Substring(0, strDir.LastIndexOf("\\", StringComparison.Ordinal));
            }

            // Directory.CreateDirectory also creates any missing parent folders, so one call
            // builds the whole chain.
            if (!Directory.Exists(strDir))
            {
                Directory.CreateDirectory(strDir);
            }
        }

        /// <summary>
        /// The create image path.
        /// </summary>
        /// <param name="mode">
        /// The mode.
        /// </param>
        /// <param name="eventTc">
        /// The event tc.
        /// </param>
        /// <param name="clipName">
        /// The clip name.
        /// </param>
        /// <param name="clipTc">
        /// The clip tc.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string CreateImagePath(
            ModeType mode,
            string eventTc,
            string clipName,
            string clipTc)
        {
            // Each call reads the clock, so both the folder and the file name change with every
            // call; clipName "A" and clipTc "10" give "A_10_<time>.jpg" inside
            // "...\<mode>\<yyyy-MM-dd-time>\".
            var strFolder = GetStoryBoardImageFolder(mode);
            var name = string.Format("{0}_{1}_{2}.jpg", clipName, clipTc, DateTime.Now.ToString("hhmmssffffff"));
            return Path.Combine(strFolder, name);
        }

        /// <summary>
        /// This overload adds no time stamp and uses the folder the caller passes in, so the same
        /// clip and timecode always give the same name, for example "A_10.jpg".
        /// </summary>
        public static string CreateImagePath(string storyBoardKeyFramePath, string eventTc, string clipName, string clipTc)
        {
            var name = string.Format("{0}_{1}.jpg", clipName, clipTc);
            return Path.Combine(storyBoardKeyFramePath, name);
        }

        /// <summary>
        /// The get search folder.
        /// </summary>
        /// <param name="dwServerId">
        /// The dw server id.
        /// </param>
        /// <param name="dwChannelId">
        /// The dw channel id.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetSearchFolder(uint dwServerId, int dwChannelId)
        {
            // Server 5 and channel 2 give "5- REC2", with the space after the dash exactly as
            // written here.
            return $"{dwServerId}- REC{dwChannelId}";
        }

        /// <summary>
        /// The get story board image folder.
        /// </summary>
        /// <param name="mode">
        /// The mode.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetStoryBoardImageFolder(ModeType mode)
        {
            var strTime = DateTime.Now.ToString("yyyy-MM-dd-hhmmssffffff");
            // The mode is written as its enum name, and the result ends in a backslash, so
            // Path.Combine in CreateImagePath puts the file inside this folder.
            return $@"{IOHelper.ApplicationImageCahePath}\{mode}\{strTime}\";
        }

        /// <summary>
        /// Gets the default thumbnail path.
        /// </summary>
        /// <returns>Default thumbnail path</returns>
        public static string GetDefaultThumbnailPath()
        {
            var strAppPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Returns an empty string when the assembly location has no directory part; otherwise
            // the path points to Config\Img under the folder of the executing assembly.
            return strAppPath == null
                ? string.Empty
                : Path.Combine(strAppPath, "Config", "Img", "ThumbnailNotAvailable.jpg");
        }

        public static void SaveByteToJpg(byte[] buffer, int dwFrameSize, string path)
        {
            try
            {
                // The folder is created before the header check, so it exists even when the buffer
                // is then rejected.
                CreateDirectory(path);
                // Only the first dwFrameSize bytes are used. The buffer must hold more than 3
                // bytes and begin with the JPEG start-of-image marker 0xFF 0xD8.
                if (dwFrameSize > 3 && buffer[0] == 0xFF && buffer[1] == 0xD8)
                {
                    using (var ms = new MemoryStream())
                    {
                        ms.SetLength(0);
                        ms.Position = 0;
                        ms.Write(buffer, 0, dwFrameSize);
                        // The bytes are decoded into a Bitmap and encoded again, not copied to the
                        // file as they are.
                        using (var img = new System.Drawing.Bitmap(ms))
                        {
                            LogWriter.Write(
                     System.Diagnostics.TraceEventType.Information,
                     "BitmapHelper::SaveByteToJpg " + path);

                            System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters(1);
                            // Sets JPEG quality to 40 on the 0 to 100 scale, which trades image
                            // quality for a smaller file.
                            System.Drawing.Imaging.EncoderParameter eps = new System.Drawing.Imaging.EncoderParameter(
                                System.Drawing.Imaging.Encoder.Quality, 40L);
                            ep.Param[0] = eps;
                            var jpegICIinfo =
                                System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders().FirstOrDefault(e => e.FormatDescription.Equals("JPEG"));
                            if (jpegICIinfo != null)
                            {
                                img.Save(path, jpegICIinfo, ep);
                            }
                            else
                            {
                                img.Save(path, img.RawFormat);
                            }
                        }
                    }

                    // Returning here skips the format-error log entry below.
                    return;
                }

                // Logs the first three bytes and the size to help diagnose a buffer that was
                // rejected.
                LogWriter.Write(
                          System.Diagnostics.TraceEventType.Information,
                          "BitmapHelper::SaveByteToJpg Format Error Header:" + buffer[0] + "." + buffer[1] + "." + buffer[2] + " size:" + dwFrameSize);
            }
            catch (Exception ex)
            {
                // Any exception, whether from decoding, encoding or writing, is logged as Critical
                // and swallowed, so the caller cannot tell that the save failed.
                LogWriter.Write(
                    System.Diagnostics.TraceEventType.Critical,
                    "BitmapHelper::SaveByteToJpg Exception:" + ex);
            }
        }
    }
}
