/*
 * Reports fatal errors once Init has hooked the unhandled-exception events. Each report runs the
 * external adplus.exe to dump this process into WhereToDump, then prunes old dump folders. It logs
 * the exception to MiniDump.log in that folder and, unless silent mode is on, shows a message box.
 * Static flags set through the Set methods decide what follows: exit the process, throw again, or
 * return. All settings are process-wide, and Init resets the flags before hooking the events.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace MMEPlayerWrapper
{
    class MiniDump
    {
        #region "Syntaxic sugar"
        // Should we skip showing the error message box?
        static private bool _silentMode = false;

        // Should we re-throw/stop the Exception after doing our stuff?
        static private bool _throwExceptionAfterMiniDump = false;

        // Should we terminate the host process after generating the mini dump ?
        static private bool _terminateProcessAfterMiniDump = false;

        // Where should we store the dumpfile/logfiles ?
        static public string WhereToDump
        {
            get;
            set;
        }

        /// <summary>
        /// Keeps the newest maxfile folders that match filter and deletes the others, judged by
        /// creation time. With maxfile 5, seven folders sort oldest first and the first two are
        /// deleted. With four folders the early return fires and nothing is deleted.
        /// </summary>
        static private void RemoveLatestDir(string path, string filter, uint maxfile)
        {
            string[] directories = System.IO.Directory.GetDirectories(path, filter);
            if (directories.Length < maxfile)
                return;

            DateTime[] dates = new DateTime[directories.Length];
            for (int i = 0; i < directories.Length; i++)
                dates[i] = new DirectoryInfo(directories[i]).CreationTime;
            // Sorts the paths using their dates as keys, so index 0 is the oldest folder.
            Array.Sort(dates, directories);

            uint nbToDelete = (uint)directories.Length - maxfile;
            for (int i = 0; i < nbToDelete; i++)
            {
                // A folder that cannot be deleted is written to the console, and the loop moves on
                // to the next one.
                try
                {
                    AddLog("Delete old dump " + directories[i]);
                    System.IO.Directory.Delete(directories[i], true);
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        static private void MiniDumpToFile(string whereToDump)
        {
            try
            {
                if(!System.IO.Directory.Exists(whereToDump))
                    System.IO.Directory.CreateDirectory(whereToDump);

                System.Diagnostics.Process procDump = new Process();
                Process thisprocess = Process.GetCurrentProcess();
                procDump.StartInfo.FileName = "adplus.exe";
                // adplus is found by name through the working directory or search path. The
                // process name plus .exe picks the target, and -o sends the output to the dump
                // folder.
                procDump.StartInfo.Arguments = "-hang -pn " + thisprocess.ProcessName + ".exe -o " + whereToDump;

                procDump.Start();
                // Blocks until the dump tool exits, so the dump is finished before pruning and
                // logging.
                procDump.WaitForExit();
            }
            catch (Exception ex)
            {
                // A dump that cannot be taken must not replace the error being reported.
                Console.WriteLine(ex);
            }
        }
        #endregion
        static public void WriteMiniDump(Exception ex)
        {
            try
            {
                MiniDumpToFile(WhereToDump);
                
                // Runs after the new dump, so that dump counts among the five kept.
                RemoveLatestDir(WhereToDump, "*Hang_Mode", 5);
                AddLog(ex.Message + ex.StackTrace);
                if (!_silentMode)
                {
                    AddLog("Displaying MessageBox...");
                    MessageBox.Show("Please contact the developers with the following information AND the dumpfile in " + WhereToDump + " :\n\n" 
                        + ex.Message + ex.StackTrace, "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AddLog("Displaying MessageBox DONE");
                }
            }
            catch (Exception reportEx)
            {
                Console.WriteLine(reportEx);
            }
            finally
            {
                // Runs even when reporting failed. Exiting takes priority over rethrowing, and the
                // thrown Exception carries no message and no inner exception.
                if (_terminateProcessAfterMiniDump)
                {
                    AddLog("_terminateProcessAfterMiniDump --> Environment.Exit(-2)");
                    Environment.Exit(-2);
                }
                else if (_throwExceptionAfterMiniDump)
                {
                    AddLog("_throwExceptionAfterMiniDump --> throw new Exception()");
                    throw new Exception();
                }
            }
        }

        static private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            AddLog("CurrentDomain_UnhandledException");
            WriteMiniDump(ex);
        }

        public static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            AddLog("Application_ThreadException");
            WriteMiniDump(e.Exception);
        }

        #region "Properties"
        static private int _dumpMode = -1;
        static public int DumpMode
        {
            get 
            {
                return _dumpMode;
            }
            set
            {
                // Only a changed value has any effect: an odd value subscribes both handlers and
                // an even value unsubscribes them. Moving from one odd value to another subscribes
                // them again, so each handler would then run twice per error.
                if (value != _dumpMode)
                {
                    _dumpMode = value;
                    if ((_dumpMode & 1) != 0)
                    {
                        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                        Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                    }
                    else
                    {
                        AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
                        Application.ThreadException -= Application_ThreadException;
                    }
                }
            }
        }
        #endregion
        static public void Init()
        {
            _silentMode = false;
            _throwExceptionAfterMiniDump = false;
            _terminateProcessAfterMiniDump = false;
            
            WhereToDump = @"C:\TorbetorLogs\SoftwarePlayer\";

            // 11 is odd, so unless DumpMode already holds 11 this hooks both handlers.
            DumpMode = 11;
        }

        static public void SetSilentMode(bool enable)
        {
            _silentMode = enable;
        }

        public static void SetThrowExceptionAfterMiniDump(bool enable)
        {
            _throwExceptionAfterMiniDump = enable;
        }

        public static void SetTerminateProcessAfterMiniDump(bool enable)
        {
            _terminateProcessAfterMiniDump = enable;
        }

        #region"LogHelper"
        static private void AddLog(string logMsg)
        {
            LogHelper.AppendMessage(WhereToDump, "MiniDump.log", logMsg);
        }
        #endregion
    }
}
