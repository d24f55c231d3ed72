/*
 * Launches an external executable found relative to this assembly's directory and restarts it
 * whenever it exits. Init first looks for a running process under either name and either kills it
 * or keeps it. If it kills the process, or finds none, it starts the executable. Every successful
 * start hooks Exited and raises Start. Each exit then triggers another start after two seconds,
 * until ShutDown unhooks the handler and kills the process. Init must run before ShutDown, because
 * the paths and log name are set only there.
 */
using System;
using System.Diagnostics;
using System.IO;
using Lib.AppLog;

namespace Lib.Common.Watcher
{
    public class ProcessWather
    {
        /// <summary>
        /// Computed once for the type, so every instance resolves executables against the same
        /// directory.
        /// </summary>
        private static readonly string AssemblyPath = GetAssemblyPath();

        private string _logName;
        private Process _process;
        private string _processName1;
        private string _processName2;
        private string _relativePath;
        private string _exePath;

        public event EventHandler Start;
        public void OnStart()
        {
            EventHandler handler = Start;
            handler?.Invoke(this, EventArgs.Empty);
        }

        public void Init(string logName, string processName1, string processName2 = null, string relativePath = null, bool isReStart = true)
        {
            _processName1 = processName1 ?? "";
            _processName2 = processName2 ?? "";
            _relativePath = relativePath ?? "";

            // The relative path is joined with no separator, so it must end in a backslash; e.g.
            // "bin\\" and "Foo" give "<dir>\bin\Foo.exe".
            _exePath = AssemblyPath + "\\" + _relativePath + _processName1 + ".exe";
            _logName = logName;

            Log("Init, _exePath:" + _exePath);

            // The second name is searched only when the first finds nothing, and only the first
            // match is handled.
            var process = Process.GetProcessesByName(_processName1);

            if (process.Length == 0)
                process = Process.GetProcessesByName(_processName2);

            if (process.Length > 0)
            {
                _process = process[0];

                if (isReStart)
                {
                    Log($"{_processName1}.exe already running. going to kill and restart.");
                    Kill(_process);
                    Log("Kill ok.");
                }
                else
                {
                    // A process that is kept gets no Exited handler, so it is not restarted when
                    // it exits.
                    Log($"{_processName1}.exe already running. need not restart.");
                    return;
                }
            }

            if (!DoStart())
                return;

            Log("Start ok.");
        }

        private void Kill(Process process)
        {
            if (process != null)
            {
                try
                {
                    process.Kill();
                    process.Dispose();
                    Log("Kill ok.");
                }
                catch (Exception ex)
                {
                    Log("Kill failed.", ex);
                }
            }
            else
            {
                Log("Kill failed, process is not found.");
            }
        }

        public void ShutDown()
        {
            // Unhooking before the kill stops the resulting exit from being treated as a crash and
            // restarted.
            if (_process != null)
                _process.Exited -= process_Exited;
            Kill(_process);
        }

        private bool DoStart()
        {
            try
            {
                // Process.Start can return null when no new process is created; throwing turns
                // that into a logged failure that returns false.
                _process = Process.Start(_exePath);

                if (_process == null)
                {
                    throw new Exception("_process is null.");
                }

                _process.Exited += process_Exited;
                // Exited is raised only once EnableRaisingEvents is true.
                _process.EnableRaisingEvents = true;

                OnStart();

                return true;
            }
            catch (Exception ex)
            {
                Log("Start failed.", ex);
                return false;
            }
        }

        /// <summary>
        /// Each new process from DoStart gets this handler again, so every exit brings a new start,
        /// except one caused by ShutDown, which detaches it first.
        /// </summary>
        private void process_Exited(object sender, EventArgs e)
        {
            Log("shutdown, 2 seconds later will restart.");

            // Blocks the thread that raised Exited for the two-second delay.
            System.Threading.Thread.Sleep(2000);

            // If the restart fails, no process carries the handler any more, so restarting stops
            // until Init is called again.
            if (!DoStart())
                return;

            Log("restarted.");
        }

        private void Log(string message, Exception ex = null)
        {
            Logger.Info(_logName, message, ex);
        }

        private static string GetAssemblyPath()
        {
            var replacement = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
            replacement = replacement.Substring(8, replacement.Length - 8);
            replacement = Path.GetDirectoryName(replacement);
            return replacement;
        }
    }
}
