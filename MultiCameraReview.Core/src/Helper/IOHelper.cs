/*
 * File and folder helpers rooted at a shared folder under the machine-wide application data
 * directory. Most generic members map an object to a file through GetFilePath, using the
 * FileRefrenceAttribute on its runtime type, then read, write, back up, restore, check or verify
 * that file; an object without the attribute maps to null, and those calls return empty, false or
 * do nothing. Writes go through PreparePathDirctory and PrepareFile, so the folder exists and the
 * old file is gone before the new bytes land. Most delete and folder helpers log failures instead
 * of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Lib.AppLog;
using Lib.Base;
using Lib.Common;
using Lib.Common.Helper;
using Lib.Verification;
using MultiCameraReview.Core.Attributes;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Extentions;

namespace MultiCameraReview.Core.Helper
{
    public static class IOHelper
    {
        /// <summary>
        /// GetFilePath and the dependency check in Exists resolve relative file names against this
        /// folder.
        /// </summary>
        public static readonly string BaseBaseDirectory =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "TORBETOR Broadcast Equipment\\Multireview");

        public const string TimeLineSession = "Config\\MCR.TimeLineSession.rcfg";

        public const string ApplicationShuttleProConfigPath = "Config\\MCR.ShuttlePro.cfg";

        public const string ApplicationConfigPath = "Config\\MCR.ConfigFile.cfg";

        public const string ApplicationPlayerConfigurationPath = "Config\\MCR.PlayerConfig.rcfg";

        public const string StatusBarConfigPath = "Config\\MCR.StatusBar.cfg";

        public const string StyleConfigPath = "Config\\MCR.Themes.cfg";

        public const string StoryBoradSession = "Config\\MCR.StoryBoradSession.rcfg";

        public const string ServerVersionFilterPath = "Config\\MCR.ServerFilter.rcfg";

        /// <summary>
        /// Both paths are absolute, because BaseBaseDirectory is rooted.
        /// </summary>
        public static readonly string ApplicationConfigurationPath = Path.Combine(BaseBaseDirectory, "Config");
        public static readonly string ApplicationImageCahePath = Path.Combine(BaseBaseDirectory, "Image");

        public static string PlugInConfigName
        {
            get { return Path.Combine(ApplicationConfigurationPath, "PlugInConfig\\TruckManager.plugin"); }
        }

        /// <summary>
        ///     调用系统默认的方法去打开文件
        /// </summary>
        /// <param name="filepath">需要打开的文件的路径</param>
        public static void OpenFile(string filepath)
        {
            // Each call is logged with the path at Information level before opening.
            LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                string.Format("IOHelper::OpenFile Open {0}", filepath));
            try
            {
                // Opens the file with its associated program; if that throws, for example when no
                // program is associated, the system Open With dialog is shown instead, and a
                // failure there is ignored.
                System.Diagnostics.Process.Start(filepath);
            }
            catch
            {
                try
                {
                    System.Diagnostics.Process.Start("rundll32.exe", "shell32,OpenAs_RunDLL " + filepath);
                }
                catch
                {
                }
            }
        }

        #region File Help

        /// <summary>
        ///     FileExisted
        /// </summary>
        /// <param name="filePath">path</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static bool Exist(string filePath)
        {
            // Synchronized on a static method locks on the IOHelper type, so this and
            // CreateFileTime run one at a time across threads.
            return File.Exists(filePath);
        }

        /// <summary>
        ///     获取文件修改时间
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static string CreateFileTime(this string filePath)
        {
            if (Exist(filePath))
            {
                var lastModifyTime = File.GetLastWriteTime(filePath);
                // The '/' and ':' in the pattern are culture separators; with a culture whose time
                // separator is ':', the colon is replaced so the time reads like 14h05, with a
                // leading space before the parenthesis. A missing file gives an empty string.
                return
                    string.Format(" ({0})", lastModifyTime.ToString("dd/MM/yyyy ; HH:mm")).Replace(':',
                        'h');
            }
            return string.Empty;
        }

        /// <summary>
        ///     删除所有帧
        /// </summary>
        public static void DeleteEntityFrame(string keyFrame, bool IsDeleteDir)
        {
            try
            {
                if (IsDeleteDir)
                {
                    // Deletes the whole folder holding keyFrame and everything in it, not just the
                    // file.
                    DeleteDirctory(Path.GetDirectoryName(keyFrame));
                }
                else
                {
                    if (File.Exists(keyFrame))
                    {
                        LogWriter.Write(System.Diagnostics.TraceEventType.Information, "IOHelper::Delete Image:{0}",
                            keyFrame);
                        File.Delete(keyFrame);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged as Critical with memory information and are not rethrown.
                LogWriter.Write(System.Diagnostics.TraceEventType.Critical, "IOHelper::" + ProcessHelper.GetMemInfo(),
                    ex);
            }
        }


        /// <summary>
        ///     删除路径下所有文件
        /// </summary>
        /// <param name="dirPath"></param>
        public static void DeleteDirctory(string dirPath)
        {
            try
            {
                if (dirPath == null)
                {
                    return;
                }
                if (Directory.Exists(dirPath))
                {
                    LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                        "IOHelper::DeleteDirctory Path:{0}", dirPath);
                    // Recursive, so all files and subfolders go; a null or missing path is a
                    // no-op.
                    Directory.Delete(dirPath, true);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Critical, "IOHelper::" + ProcessHelper.GetMemInfo(),
                    ex);
            }
        }

        public static void DeleteKeyFrameDirectory()
        {
            try
            {
                // ApplicationImageCahePath is already rooted, so Path.Combine returns it unchanged
                // and the application base folder plays no part.
                DeleteDirctory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ApplicationImageCahePath)
                    );
            }
            catch (Exception ex)
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Critical, "IOHelper::" + ProcessHelper.GetMemInfo(),
                    ex);
            }
        }

        /// <summary>
        ///     当不存在文件夹时创建文件。 防止存储文件时文件夹不存在时发生异常
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public static void PreparePathDirctory(this string filePath)
        {
            try
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Information, "IOHelper::Invoke PreparePathDirctory:({0})", filePath);
                var dirPath = Path.GetDirectoryName(filePath);
                // Only the parent folder of filePath is created; a path ending in a separator,
                // such as ErrorKeyFramePath, yields the path itself as that parent.
                if (dirPath != null && !Directory.Exists(dirPath)) Directory.CreateDirectory(dirPath);
            }
            catch (Exception ex)
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Error, "IOHelper::" + ex.Message, ex);
            }
        }

        public static void RePreparePathDirctory(this string filePath)
        {
            // filePath is deleted as a folder and then its parent is created; for a path ending in
            // a separator this empties and recreates the folder itself, otherwise the last part is
            // left missing.
            DeleteDirctory(filePath);
            filePath.PreparePathDirctory();
        }

        public static void PrepareFile(this string filepath)
        {
            try
            {
                if (System.IO.File.Exists(filepath))
                {
                    // Failures go to ExceptionHandler with ExceptionType.Normal rather than being
                    // logged.
                    File.Delete(filepath);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex, ExceptionType.Normal);
            }
        }

        /// <summary>
        ///     将字符写入文件
        /// </summary>
        /// <param name="fileContent"></param>
        /// <param name="fileName"></param>
        public static void WriteToFile(this string fileContent, string fileName)
        {
            // Text is encoded with EncodingHelper.DefaultEncoding before writing.
            fileContent.ToBytesWithDefauleCode().WriteToFile(fileName);
        }

        /// <summary>
        ///     写入文件
        /// </summary>
        /// <param name="fileContent">字母</param>
        /// <param name="fileName">文件路径</param>
        public static void WriteToFile(this StringBuilder fileContent, string fileName)
        {
            fileContent.ToString().WriteToFile(fileName);
        }

        /// <summary>
        ///     写入文件
        /// </summary>
        /// <param name="fileContent">字母</param>
        /// <param name="fileName">文件路径</param>
        public static void WriteToFile(this byte[] fileContent, string fileName)
        {
            // The folder must exist before the write and any old file is deleted first; errors
            // from the final write are not caught here.
            PreparePathDirctory(fileName);
            PrepareFile(fileName);
            File.WriteAllBytes(fileName, fileContent);
        }

        public static string ReadFile(string fileName)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    // A missing file reads as empty text, unlike a file that exists but cannot be
                    // read.
                    return string.Empty;
                }
                return File.ReadAllText(fileName);
            }
            catch (Exception ex)
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                    string.Format("IOHelper::ReadFile failed, path:{0}", fileName), ex);
                // Retries once after 100 ms. A file that stays locked or unreadable throws, so
                // callers do not take it for an empty file and write defaults over it.
                System.Threading.Thread.Sleep(100);
                return File.ReadAllText(fileName);
            }
        }

        public static string ReadFile<T>(this T t)
        {
            // No FileRefrenceAttribute on t's type means no file, which reads as empty text.
            string filePath = GetFilePath(t);
            if (string.IsNullOrEmpty(filePath))
            {
                return string.Empty;
            }
            return ReadFile(filePath);
        }

        public static void CopyFile(string source, string dest)
        {
            try
            {
                // Does not overwrite, so an existing dest fails and is only logged as an Error.
                File.Copy(source, dest);
            }
            catch (Exception ex)
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Error,
                    string.Format("IOHelper::CopyFile failed, source:{0}, dest{1}", source, dest), ex);
            }
        }

        public static bool Exists<T>(this T instance)
        {
            string filePath = GetFilePath(instance);
            // A null path or a missing main file gives false before any dependency is checked.
            bool result = !string.IsNullOrEmpty(filePath) && File.Exists(filePath);
            if (result)
            {
                var dependency = instance.GetCustermAttribute<FileDependencyAttribute>();
                if (dependency != null && dependency.DependencyFiles.Any())
                {
                    foreach (var file in dependency.DependencyFiles)
                    {
                        // Each dependency name is resolved against BaseBaseDirectory; the first
                        // missing one makes the result false.
                        result = File.Exists(Path.Combine(IOHelper.BaseBaseDirectory, file));
                        if (!result)
                        {
                            return false;
                        }
                    }
                }
            }
            return result;
        }

        public static string GetFilePath<T>(this T t)
        {
            var fileRefrence = t.GetCustermAttribute<FileRefrenceAttribute>();
            if (fileRefrence == null)
            {
                return null;
            }
            // For example, a FileName of Config\MCR.ConfigFile.cfg resolves to that file under
            // BaseBaseDirectory.
            return Path.Combine(BaseBaseDirectory, fileRefrence.FileName);
        }


        public static void Backup<T>(this T t)
        {
            var filePath = GetFilePath(t);
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            if (!File.Exists(filePath))
            {
                return;
            }

            // The backup sits beside the file with its extension replaced by .bak, so
            // MCR.ConfigFile.cfg becomes MCR.ConfigFile.bak; an older backup is overwritten, and
            // copy errors are not caught.
            var bakFile = Path.ChangeExtension(filePath, "bak");
            File.Copy(filePath, bakFile, true);
        }

        public static void Restore<T>(this T t)
        {
            var filePath = GetFilePath(t);
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            var bakFile = Path.ChangeExtension(filePath, "bak");
            if (File.Exists(bakFile))
            {
                // With no backup file nothing changes; otherwise the current file is overwritten.
                File.Copy(bakFile, filePath, true);
            }
        }

        public static void WriteToFile<T>(this T t, string content)
        {
            string filePath = t.GetFilePath();
            if (!string.IsNullOrEmpty(filePath))
            {
                // An object without FileRefrenceAttribute writes nothing.
                WriteToFile(content, filePath);
            }
        }

        public static void PreparePathDirctory<T>(this T t)
        {
            string filePath = GetFilePath(t);
            if (!string.IsNullOrEmpty(filePath))
            {
                // Creates the folder for the object's mapped file; the file itself is not touched.
                PreparePathDirctory(filePath);
            }
        }

        public static string CreateFileTime<T>(this T t)
        {
            string filePath = GetFilePath(t);
            if (string.IsNullOrEmpty(filePath))
            {
                // No attribute gives an empty string, as a missing file does.
                return string.Empty;
            }
            return CreateFileTime(filePath);

        }

        public static bool VerificationChanged<T>(this T t, out string message)
        {
            message = string.Empty;
            string filePath = GetFilePath(t);
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            // message starts empty and is filled by FileVerification; an object without a file
            // path returns false with the empty message.
            return FileVerification.VerificationChanged(filePath, ref message);
        }

        #endregion
    }
}
