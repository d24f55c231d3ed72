/*
 * Collects log, error and exception messages per module in memory and writes them to per-module
 * files on demand. Callers give a base folder to Initialize, which creates the Log, Error and
 * Exception subfolders. The Add* methods then timestamp each message and enqueue it under the
 * module's int key, creating that module's LogQueueItem on first use. A later DoWriteLog call
 * drains every queue into <folder>\<kind>\<module name>.log, first calling checkFileSize so a file
 * that has reached its size limit is moved to .old. Per-module switches and size limits live in
 * the same dictionary entries as the queues, so setting one before any message exists creates the
 * entry.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Collections;

namespace Log
{
    /// <summary>
    /// Per-module buffers for the three message kinds, plus a rotation size. A MaxFileSize of 0
    /// means the default is used.
    /// </summary>
    internal class LogQueueItem
    {
        /// <summary>
        /// Each queue holds preformatted strings, and DoWriteLog casts every dequeued item back to
        /// string. The fields start null and are filled by createNewQueueItem.
        /// </summary>
        private Queue m_logs = null;
        private Queue m_exceptions = null;
        private Queue m_errors = null;
        /// <summary>
        /// Starts at 0 because createNewQueueItem does not set it, so a new module uses the default
        /// limit until setMaxFileSize changes it.
        /// </summary>
        private int m_MaxFileSize;
        /// <summary>
        /// Checked by AddError before enqueueing. All three switches start enabled.
        /// </summary>
        private bool m_isErrorEnabled = true;
        /// <summary>
        /// Read only by AddException(int, Exception).
        /// </summary>
        private bool m_isExceptionEnabled = true;
        /// <summary>
        /// Read by AddLog(int, string), which the enum AddLog overload also reaches.
        /// </summary>
        private bool m_isLogEnabled = true;

        public Queue Logs
        {
            get { return m_logs; }
            set { m_logs = value; }
        }

        public Queue Exceptions
        {
            get { return m_exceptions; }
            set { m_exceptions = value; }
        }

        public Queue Errors
        {
            get { return m_errors; }
            set { m_errors = value; }
        }

        /// <summary>
        /// Passed unchanged to checkFileSize on every write pass and compared in bytes with the
        /// file's length. A negative value is not 0, so any existing file meets it and is rotated
        /// on each pass.
        /// </summary>
        public int MaxFileSize
        {
            get { return m_MaxFileSize; }
            set { m_MaxFileSize = value; }
        }

        public bool IsErrorEnabled
        {
            get { return m_isErrorEnabled; }
            set { m_isErrorEnabled = value; }
        }

        public bool IsExceptionEnabled
        {
            get { return m_isExceptionEnabled; }
            set { m_isExceptionEnabled = value; }
        }

        public bool IsLogEnabled
        {
            get { return m_isLogEnabled; }
            set { m_isLogEnabled = value; }
        }
    }


	
	/// <summary>
	/// Summary description for CLog.
	/// </summary>
	public class CLog
	{
        /// <summary>
        /// The rotation threshold in bytes, used when a module's MaxFileSize is 0.
        /// </summary>
        private const int DefaultFileSizeMax    = 2000000;

		/// <summary>
		/// Both are assigned once, in the static constructor, and readonly prevents later changes.
		/// </summary>
		public static readonly string DefaultTORBETORLogDirectory;
		public static readonly string DefaultTORBETORLogDirectoryShareName;

        /// <summary>
        /// Each member's numeric value is the key the int overloads use, and its name becomes the
        /// log file name. Values follow declaration order from 0, so NOTINITIALIZED is 0 and VDR is
        /// 2. Inserting or reordering members changes which file a module writes to.
        /// </summary>
        public enum APPLICATIONS
        {
            NOTINITIALIZED,
            IPDIRECTOR,				//1 
			VDR,
			CLIENTDB,
			LOGGER,
			CHANNELEXPLORER,
			CIPREMOTECOM,
			CIPREMOTEDB,
            CLIENTDATABASE,
			CPLAYOUTRECORDINGSTATEMACHINE,
			EVSGRIDCONTROL,
			EVSMESSAGEBOX,
			EVSTIMECODEEDIT,
			FRMDICTIONARY,
			FRMGRID,
			FRMRECORDER,
			HILOASSOCIATION,
			INGESTSCHEDULER,
			IPCLIPMANAGER,
			IPERRORMSGMANAGER,
            IPR_RESOURCES,
			IPRCLIENT,
			IPTIMELINEVISU,
			KEYWORDMANAGER,
			KEYWORDOPERATIONS,
			LICENCEMGR,
			LINKMANAGER,
			LOGGING,
			LOGGINGASSOCIATION,
			LOGGINGMANAGER,
			PERFPANEL,
			STATUSPOLLING,
			USERMANAGER,				//32 
            VERSIONMANAGER,
			VIDEODISPLAY,
			XFILEMANAGER,
			CADODATABASE,
			CIPREMOTEOBJECT,
			PLAYLIST,
			SYNCHRODB_SERVICE,
			SYNCHRODB_REMOTE,
            SYNCHRODB_INTERFACE,
			IPDBUTTON,					//42 new IPD dll are starting here
			EVSUTIL,
            PLAYERCONTROLER,
            PLAYEREVENTCATCHER,
            VDRV2,
            CAVSP,
            IPSCHEDULER,
            SHUTTLEPRO,
            USERMESSAGE,
            IPDCONNECTION,
            EQUIPRO_JOB,
            VTRENGINE_SERVICE,          //53
            COMPONENT_MANAGER,
            REMOTE_INSTALLER_SERVER,
            REMOTE_INSTALLER_CLIENT,
            VALREVIA,
            ControlPanel,
            VTRCONTROLER,
            VTREVENTCATCHER,
            VTR,
            MINI_CLIENT_DB,
            ONAIRPLAYLIST,              //63
            BinManager,
            ROUGHCLIPEDITOR,
            CHANNELMANAGER,
            CLIPEDITOR,
			IPDLABEL,		//68
			IPDCOMBOBOX,	//69
			IPDPARAMETRIZEDCOMBOBOX, //70
			FormLock,		//71
			IPDMASKEDCOLUMN,//72
			HightLightTracker,//73
			IpdPanel,		//74
			IpdTreeView,    //75
			ImageAndTextColumns,    //76
			IpdCustomComboBoxColumn,    //77
			IpdForm,		//78
			IpdPogressColumn,    //79
			IpdPogressCell,    //80
			TIMECODEEDIT,    //81
			VTRENGINE_INTERFACE,    //82
			Pings,    //83
			CriticalError,    //84
			ErrorManager,    //85
			TorbetorTools_DatabaseMonitoring, //86
			MISCELLANEOUS,   //87
			ClientDBPool,      //88
			TIMELINE,          //89
			CIpDbParamManager, //90
 			IPServiceManager,  //91
			IpdDataGrid,//92
            IpdDataGridControl, //93
            IPDCOMM,    //94
            ROUTINGSERVICE,//95
            Cdm2Service,   //96
            Cdm2Interface,  //97
            DataObject,      //98
            ImportPlaylist,  //99
            IpdWaitingIcon, //100
            METADATA,        //101
            IPDHMSTEXTBOX,   //102
            IPDBROWSEDATAGRID, //103
			IPDCONTEXTMENU,      //104
			XTEngine,		   //105
			MasterManagement,  //106
			XFileEngine,	   //107
			SourceEngine,	   //108
			SourceControler,   //109
            PlayerOCX,         //110
			PlayerXT,		//111
			COMMANDQUEUING, //112
			RecorderPanel,	//113
            SdtiNetworkManager, //114
            DirectoryEngine,	//115
            IpdBitBlt,	//116
			PlayerXTManager, //117
			BatchCommand,    //118
			MonitoringManager,  //119
			RemotingManager,		//120
			IpdFiltres,				//121
			IpdGraphics,			//122
			RecorderControler,		//123
			UndoManager,		//124
			IpdDataGridViewComboEditBox,  //125
			GangManager,		//126
			COM_MAKECLIP,		//127
			ALE_MANAGER,		//128
			TestPlayerFunc,		//129
			TestPlayerPerf,		//130
			TimeCode,
			XVIEWER,
			TESTPLAYERDLL,

        }

		
        /// <summary>
        /// Keyed by the APPLICATIONS value as an int. Entries are created on first use and are
        /// never removed. All access locks this dictionary.
        /// </summary>
        private System.Collections.Generic.Dictionary<int,LogQueueItem> m_LogQueues;		//dictionary by APPLICATION

		/// <summary>
		/// Shared instance for process-wide use. Other instances can still be created, each with
		/// its own dictionary but the same static folder.
		/// </summary>
		public static CLog Log = new CLog();

		/// <summary>
		/// Static, so it is shared by every CLog instance. It stays null until Initialize gets a
		/// non-empty path.
		/// </summary>
		private static string m_FileDirectory;

        public bool FlagMsgBox
        {
            get { return m_FlagMsgBox; }
            set { m_FlagMsgBox = value; }
        }

		static CLog()
		{
			DefaultTORBETORLogDirectory = "C:\\TORBETORLogs";
			DefaultTORBETORLogDirectoryShareName = "TORBETORLogs";
		}
		/// <summary>
		/// Working fields used only by DoWriteLog inside the dictionary lock. After a pass they
		/// still hold the last file name and message.
		/// </summary>
		string m_message = "";
		string m_fileName = "";
		string m_fullFileName = "";

		private bool	m_FlagMsgBox;

		public CLog()
		{
            // Created once here and never reassigned, which lets every method use it as the lock
            // object.
            m_LogQueues = new Dictionary<int, LogQueueItem>();
            m_FlagMsgBox = false;
		}

        /// <summary>
        /// Creates the Log, Error and Exception subfolders that DoWriteLog appends to. A null or
        /// empty path changes nothing.
        /// </summary>
        public void Initialize(string strFileDirectory)
        {
            try
            {
                if ((strFileDirectory != null) && (strFileDirectory != ""))
                {
					// The path is stored before the folders are created, so it stays set even if a
					// creation below fails.
					m_FileDirectory = strFileDirectory;
                    // Each subfolder is checked separately, so an existing layout is reused and
                    // only the missing folders are created.
                    if (System.IO.Directory.Exists(strFileDirectory + "\\Log") == false)
                    {
                        System.IO.Directory.CreateDirectory(strFileDirectory + "\\Log");
                    }
                    if (System.IO.Directory.Exists(strFileDirectory + "\\Error") == false)
                    {
                        System.IO.Directory.CreateDirectory(strFileDirectory + "\\Error");
                    }
                    if (System.IO.Directory.Exists(strFileDirectory + "\\Exception") == false)
                    {
                        System.IO.Directory.CreateDirectory(strFileDirectory + "\\Exception");
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are printed to the console and not rethrown, so a caller cannot tell
                // whether the folders exist.
                Console.WriteLine(e.Message);
            }

        }

        public void Close()
        {
        }

		

		/// <summary>
		/// Converts the enum to its int value and forwards to AddLog(int, string), so both
		/// overloads share one module entry.
		/// </summary>
		public void AddLog(APPLICATIONS type, string format, params object[] args)
		{
			// With no args, the message is not passed through string.Format, so literal braces in
			// it cannot throw a FormatException.
			if (args.Length == 0)
			{
				this.AddLog((int)type, format);
				return;
			}
			// Example: AddLog(APPLICATIONS.VDR, "{0} frames", 25) formats to "25 frames" and is
			// stored under key 2.
			this.AddLog((int)type, string.Format(format, args));
		}

		/// <summary>
		/// Takes a raw int key, so callers may pass values with no APPLICATIONS name. DoWriteLog
		/// then writes those entries under their number.
		/// </summary>
		public void AddLog(int type, string strLogMessage)
		{
			// Every exception raised in the body is caught and printed, so this method does not
			// throw to its caller.
			try
			{
				LogQueueItem Log = null;
                // The lookup, the creation and the enqueue happen under one lock, so two threads
                // logging to a new type cannot both reach Dictionary.Add, which throws on a
                // duplicate key.
                lock (m_LogQueues)
                {
                    // The first message for an unseen type creates its queues with every kind
                    // enabled.
                    if (!m_LogQueues.TryGetValue(type, out Log))
                    {
                        Log = createNewQueueItem();
                        m_LogQueues.Add(type, Log);
                    }
				    // A message for a disabled kind is dropped here and is not kept for later.
				    if (Log.IsLogEnabled)
				    {
					    // The timestamp is taken at enqueue time, not at write time. The "/"
					    // separator follows the current culture.
					    Log.Logs.Enqueue(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ffff") + " - " + strLogMessage);
				    }
                }

			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}

		}

		/// <summary>
		/// Same path as AddLog(int, string), but the message goes into the Errors queue and is
		/// gated by IsErrorEnabled. DoWriteLog writes it under the Error folder.
		/// </summary>
		public void AddError(int type, string strLogMessage)
		{
			try
			{
				LogQueueItem Log = null;
                lock (m_LogQueues)
                {
                    if (!m_LogQueues.TryGetValue(type, out Log))
                    {
                        Log = createNewQueueItem();
                        m_LogQueues.Add(type, Log);
                    }
				    if (Log.IsErrorEnabled)
				    {
					    Log.Errors.Enqueue(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ffff") + " - " + strLogMessage);
				    }
                }
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

        /// <summary>
        /// Stores exception.ToString(), which carries the type, message and stack trace, after the
        /// timestamp. A null exception passes the type test and then fails at ToString. That
        /// failure is only printed, though the module entry may already have been created.
        /// </summary>
        public void AddException(int type, System.Exception exception)
        {
            try
            {
                // ThreadAbortException is never recorded by this overload.
                if (!(exception is System.Threading.ThreadAbortException))
                {
                    LogQueueItem Log = null;
                    lock (m_LogQueues)
                    {
                        if (!m_LogQueues.TryGetValue(type, out Log))
                        {
                            Log = createNewQueueItem();
                            m_LogQueues.Add(type, Log);
                        }
                        if (Log.IsExceptionEnabled)
                        {
                            Log.Exceptions.Enqueue(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ffff") + " - " + exception.ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Adds the extra text after a CRLF, so it lands on its own line below the exception in the
        /// file. A null str_AdditionalInformation concatenates as empty and leaves a trailing line
        /// break.
        /// </summary>
        public void AddException(int type, System.Exception exception, string str_AdditionalInformation)
        {
            try
            {
				// This overload and the string overload enqueue whether or not IsExceptionEnabled
				// is set.
				if (!(exception is System.Threading.ThreadAbortException))
				{
					LogQueueItem Log = null;
                    lock (m_LogQueues)
                    {
                        if (!m_LogQueues.TryGetValue(type, out Log))
                        {
                            Log = createNewQueueItem();
                            m_LogQueues.Add(type, Log);
                        }
					
                        Log.Exceptions.Enqueue(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ffff") + " - " + exception.ToString() + "\r\n" + str_AdditionalInformation);
                    }
				}
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Takes preformatted text and has no ThreadAbortException test, since there is no
        /// exception object to check.
        /// </summary>
        public void AddException(int type, string str_exception)
        {
            try
            {
                    LogQueueItem Log = null;
                    lock (m_LogQueues)
                    {
                        if (!m_LogQueues.TryGetValue(type, out Log))
                        {
                            Log = createNewQueueItem();
                            m_LogQueues.Add(type, Log);
                        }
                        Log.Exceptions.Enqueue(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:ffff") + " - " + str_exception);
                    }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Drains every queue to &lt;dir&gt;\Error, Log and Exception\&lt;name&gt;.log. The whole
        /// pass holds the lock, so Add* calls block during file I/O.
        /// </summary>
        public void DoWriteLog()
        {
            // Declared outside the try so the catch can close whichever writer was open when a
            // failure happened.
            System.IO.StreamWriter rStreamWriter = null;
            try
            {
                lock (m_LogQueues)
                {
                    if (m_LogQueues == null)
                    {
                        return;
                    }
                    m_message = "";
                    // For each module the kinds are written in the order Error, Log, Exception.
                    // The dictionary's enumeration order decides the order of modules.
                    foreach (KeyValuePair<int,LogQueueItem> logQueueItem in m_LogQueues)
                    {
                        // An int with no matching enum name formats as its number, which then
                        // becomes the file name.
                        m_fileName = Enum.Format(typeof(APPLICATIONS), logQueueItem.Key, "G");
                        // m_fileName is kept without an extension because checkFileSize adds .log
                        // and .old itself.
                        m_fullFileName = m_fileName + ".log";
                        if (logQueueItem.Value.Errors.Count > 0)
                        {
                            // Rotation happens before appending, so one large batch can push a
                            // file past the limit until the next pass.
                            checkFileSize(m_FileDirectory + "\\Error\\" + m_fileName, logQueueItem.Value.MaxFileSize);
                            // AppendText creates the file when it is absent, so a file that was
                            // just rotated to .old starts fresh.
                            rStreamWriter = File.AppendText(m_FileDirectory +"\\Error\\" + m_fullFileName);
                            // Draining until Count is 0 empties the queue completely. No Add* call
                            // can add to it meanwhile, because the lock is held for the whole
                            // pass.
                            while (logQueueItem.Value.Errors.Count > 0)
                            {
                                m_message = (string)logQueueItem.Value.Errors.Dequeue();
                                rStreamWriter.WriteLine(m_message);
                            }
							// Flush and Close release the file before the next kind or module
							// opens another writer.
							rStreamWriter.Flush();
                            if (rStreamWriter != null)
                            {
                                rStreamWriter.Close();
                            }
                        }
                        if (logQueueItem.Value.Logs.Count > 0)
                        {
                            checkFileSize(m_FileDirectory + "\\Log\\" + m_fileName, logQueueItem.Value.MaxFileSize);
                            // Reset so that, if AppendText throws, the catch sees null rather than
                            // the Error writer already closed above.
                            rStreamWriter = null;
                            rStreamWriter = File.AppendText(m_FileDirectory + "\\Log\\" + m_fullFileName);
                            while (logQueueItem.Value.Logs.Count > 0)
                            {
                                m_message = (string)logQueueItem.Value.Logs.Dequeue();
                                rStreamWriter.WriteLine(m_message);
                            }
							rStreamWriter.Flush();
                            if (rStreamWriter != null)
                            {
                                rStreamWriter.Close();
                            }
                        }
                        if (logQueueItem.Value.Exceptions.Count > 0)
                        {
                            checkFileSize(m_FileDirectory + "\\Exception\\" + m_fileName, logQueueItem.Value.MaxFileSize);
                            rStreamWriter = null;
                            rStreamWriter = File.AppendText(m_FileDirectory + "\\Exception\\" + m_fullFileName);
                            while (logQueueItem.Value.Exceptions.Count > 0)
                            {
                                m_message = (string)logQueueItem.Value.Exceptions.Dequeue();
                                rStreamWriter.WriteLine(m_message);
                            }
							rStreamWriter.Flush();
                            if (rStreamWriter != null)
                            {
                                rStreamWriter.Close();
                            }
						}
					}

				}
            }
            catch (Exception e)
            {
				// An exception ends the whole pass. Later modules and kinds keep their queued
				// messages for the next call, but a message that failed while being written was
				// already dequeued.
				Console.WriteLine("CLog.DoWriteLog : " + e.ToString());
				
                try
                {
                    if (rStreamWriter != null)
                    {
                        rStreamWriter.Close();
                    }
                }
                catch (Exception eClose)
                {
					Console.WriteLine("CLog.DoWriteLog rStreamWriter.Close(): " + eClose.ToString());
				}
            }
        }

        /// <summary>
        /// When &lt;name&gt;.log has reached the limit, it replaces &lt;name&gt;.old. Only one
        /// older generation is kept. Failures are only written to the console.
        /// </summary>
        private void checkFileSize(string fileName, int maxSize)
        {
            try
            {
                FileInfo fi =null;
                // Example: with maxSize 0 and a Foo.log of 2,000,000 bytes, the test is 2000000 >=
                // 2000000, so the file is rotated. At 1,999,999 bytes it is left alone.
                fi = new FileInfo(fileName + ".log");
                // A maxSize of 0 selects DefaultFileSizeMax, which is 2,000,000 bytes.
                if ((fi.Exists == true) &&
                    (fi.Length >= ((maxSize != 0) ? maxSize : DefaultFileSizeMax)))
                {
                    // The old generation is deleted first because File.Move fails when the
                    // destination exists. File.Delete does not throw when .old is absent, so the
                    // first rotation also works.
                    File.Delete(fileName + ".old");
                    File.Move(fileName + ".log", fileName + ".old");
                }
            }
			catch (Exception e)
			{
				Console.WriteLine("CLog.checkFileSize : " + e.ToString());
			}
        }

        /// <summary>
        /// Setting a size for an unseen type creates its queues, so the setting exists before any
        /// message arrives.
        /// </summary>
        public void setMaxFileSize(int type, int size)
        {
            LogQueueItem Log = null;

            try
            {
                lock (m_LogQueues)
                {
                    if (!m_LogQueues.TryGetValue(type, out Log))
                    {
                        Log = createNewQueueItem();
                        m_LogQueues.Add(type, Log);
                    }
                    // Takes effect on the next DoWriteLog pass, since the limit is read only
                    // there.
                    Log.MaxFileSize = size;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("CLog.setMaxFileSize : " + e.ToString());
            }
        }

        /// <summary>
        /// Disabling a kind only stops new messages. Ones already queued are still written by the
        /// next DoWriteLog.
        /// </summary>
        public void setErrorEnabled(int type, bool isEnabled)
        {
            LogQueueItem Log = null;

            try
            {
                lock (m_LogQueues)
                {
                    if (!m_LogQueues.TryGetValue(type, out Log))
                    {
                        Log = createNewQueueItem();
                        m_LogQueues.Add(type, Log);
                    }
                    Log.IsErrorEnabled = isEnabled;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("CLog.setErrorEnabled : " + e.ToString());
            }
        }

        /// <summary>
        /// Applies only to AddException(int, Exception), so the other two exception overloads keep
        /// enqueueing.
        /// </summary>
        public void setExceptionEnabled(int type, bool isEnabled)
        {
            LogQueueItem Log = null;

            try
            {
                lock (m_LogQueues)
                {
                    if (!m_LogQueues.TryGetValue(type, out Log))
                    {
                        Log = createNewQueueItem();
                        m_LogQueues.Add(type, Log);
                    }
                    Log.IsExceptionEnabled = isEnabled;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("CLog.setExceptionEnabled : " + e.ToString());
            }
        }

        /// <summary>
        /// Checked by AddLog(int, string), which both AddLog overloads reach.
        /// </summary>
        public void setLogEnabled(int type, bool isEnabled)
        {
            LogQueueItem Log = null;

            try
            {
                lock (m_LogQueues)
                {
                    if (!m_LogQueues.TryGetValue(type, out Log))
                    {
                        Log = createNewQueueItem();
                        m_LogQueues.Add(type, Log);
                    }
                    Log.IsLogEnabled = isEnabled;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("CLog.setLogEnabled : " + e.ToString());
            }
        }

        /// <summary>
        /// All three queues must be non-null, because the Add* and DoWriteLog methods dereference
        /// them without checks.
        /// </summary>
        private LogQueueItem createNewQueueItem()
        {
            // MaxFileSize stays 0 and all three switches stay true, taken from the field defaults.
            LogQueueItem Log = new LogQueueItem();
            Log.Logs = new Queue();
            Log.Exceptions = new Queue();
            Log.Errors = new Queue();
            return Log;
        }
	}
}
