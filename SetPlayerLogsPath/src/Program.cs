/*
 * Points a player's log output at a new folder by rewriting three configuration files in a fixed
 * order: the LogsPath line of an ini file, then two log4cxx-style XML files. The log folder comes
 * from the first argument, the log name from an optional second argument, and the folder holding
 * the config files from an optional third. Each XML file is handled by
 * ReplacePathInLog4cxxCfgFile, which keeps every log file name and moves it under a subfolder of
 * the new path. A failure in any step returns -1 at once, but files already rewritten stay
 * changed.
 */
using System;
using System.IO;
using System.Xml;

namespace SetPlayerLogsPath
{
    class Program
    {
        /// <summary>
        /// This executable set the general logs path of the software player
        /// 
        /// Usage :  SetPlayerLogPath.exe "Logpath" _LogFileName "PlayerPath"
        /// Logpath:      new path of the software player's log
        /// _LogFileName: [Optional] argument passed in MMEPlayer constructor  (default is Player1)
        ///               Nb: if different than "Player1", the corresponding xml config file should exist.
        /// PlayerPath:   [Optional] path of the software player               (default is the current path)
        /// 
        /// So, the logs of the software player will be created in "Logpath\_LogFileName" and in "Logpath\TORBETORMediaTool"
        /// 
        /// Example 1: SetPlayerLogPath.exe "e:\TORBETORLogs\SoftwarePlayer"
        /// Example 2: SetPlayerLogPath.exe "e:\TORBETORLogs\SoftwarePlayer" Player2 "\\172.22.50.20\IPDBrowse"
        /// </summary>
        /// <param name="args">optional arguments</param>
        /// <returns>0 if successful</returns>
        static int Main(string[] args)
        {
            try
            {
                // Any count other than one to three arguments, including none, prints the usage
                // text and returns 0 without touching any file.
                if ((args.Length != 1) && (args.Length != 2) && (args.Length != 3))
                {
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("This executable set the general logs path of the software player. Usage :");
                    Console.WriteLine(" SetPlayerLogPath.exe \"Logpath\" _LogFileName \"PlayerPath\"");
                    Console.WriteLine();
                    Console.WriteLine("Logpath:      new path of the software player's log");
                    Console.WriteLine("_LogFileName: [Optional] argument passed in MMEPlayer constructor  (default is Player1)");
                    Console.WriteLine("Nb: if different than Player1, the corresponding xml config file should exist.");
                    Console.WriteLine("PlayerPath:   [Optional] path of the software player               (default is the current path)");
                    Console.WriteLine("So, the logs of the software player will be created in Logpath\\_LogFileName and in");
                    Console.WriteLine("Logpath\\TORBETORMediaTool");
                    Console.WriteLine();
                    Console.WriteLine("Example 1: SetPlayerLogPath.exe \"e:\\TORBETORLogs\\SoftwarePlayer\"");
                    Console.WriteLine("Example 2: SetPlayerLogPath.exe \"e:\\TORBETORLogs\\SoftwarePlayer\" Player2 \"\\\\172.22.50.20\\IPDBrowse\"");
                    return 0;
                }

                Console.WriteLine("args[0] = " + args[0]);
                string newLogPath            = args[0];
                // Default log name; it sets both the XML config file name (Player1.xml) and the
                // subfolder the player's logs go to.
                string LogFileName           = "Player1";
                string LogFilename_PlayerIni = "MMEPlayerDll.ini";
                string LogFilename_TCE       = "TORBETORMediaTool_LogConfig.xml";
                if (args.Length > 1)
                {
                    Console.WriteLine("args[1] = " + args[1]);
                    LogFileName        = args[1];
                }
                // The config file name is derived from the log name, so passing Player2 edits
                // Player2.xml.
                string LogFilename_Player = LogFileName + ".xml";
                if (args.Length > 2)
                {
                    Console.WriteLine("args[2] = " + args[2]);
                    string PlayerPath      = args[2];
                    // With no third argument, these three names stay bare and resolve against the
                    // current working directory.
                    LogFilename_PlayerIni  = Path.Combine(PlayerPath, LogFilename_PlayerIni);
                    LogFilename_TCE        = Path.Combine(PlayerPath, LogFilename_TCE);
                    LogFilename_Player     = Path.Combine(PlayerPath, LogFilename_Player);
                }

                Console.WriteLine("");
                Console.WriteLine("Editing " + LogFilename_PlayerIni + " ...");
                {
                    string[] lines;
                    try
                    {
                        // The whole ini file is read into memory and rebuilt, because it is
                        // written back in one piece with WriteAllText.
                        lines         = File.ReadAllLines(LogFilename_PlayerIni);
                        var sb = new System.Text.StringBuilder();
                        string newLine = "";
                        bool LogsPath_FOUND = false;
                        foreach (string ligne in lines)
                        {
                            // Every line containing LogsPath= is replaced, not just the first, and
                            // anything else on that line is discarded.
                            if (ligne.Contains("LogsPath="))
                            {
                                // For a log path of e:\Logs this writes LogsPath="e:\Logs\"; the
                                // trailing backslash goes inside the quotes.
                                newLine = "LogsPath=\"" + newLogPath + "\\\"";
                                Console.WriteLine(newLine);
                                sb.Append(newLine + "\r\n");
                                LogsPath_FOUND = true;
                            }
                            else
                            {
                                sb.Append(ligne + "\r\n");
                            }
                        }
                        // The ini file is written back only if a LogsPath line was found. If none
                        // was found, the message is printed and the XML steps below still run.
                        if (LogsPath_FOUND)
                        {
                            File.WriteAllText(LogFilename_PlayerIni, sb.ToString());
                            Console.WriteLine("replace successful");
                        }
                        else
                            Console.WriteLine("LogsPath not found in MMEPlayerDll.ini --> abort");
                    }
                    catch (Exception GlobalEx)
                    {
                        // Read or write errors on the ini file end the run here, before either XML
                        // file is opened.
                        Console.WriteLine(GlobalEx.ToString() + " --> abort");
                        return -1;
                    }
                }
                Console.WriteLine("Editing MMEPlayerDll.ini DONE");

                Console.WriteLine("");
                Console.WriteLine("Editing " + LogFilename_TCE + " ...");
                {
                    // e:\Logs\SoftwarePlayer gives e:\Logs\SoftwarePlayer\TORBETORMediaTool as the
                    // folder for the tool's log entries.
                    string TCEpath = Path.Combine(newLogPath, "TORBETORMediaTool");
                    Console.WriteLine("TCEpath = " + TCEpath);
                    {
                        // The tool's log files are placed in a fixed TORBETORMediaTool subfolder
                        // of the new path, whatever log name was passed.
                        int replaceStatus_TCE = ReplacePathInLog4cxxCfgFile(LogFilename_TCE, TCEpath);
                        if (replaceStatus_TCE == 0)
                            Console.WriteLine("Editing " + LogFilename_TCE + " DONE");
                        else
                            return -1;
                    }

                    Console.WriteLine("");
                    Console.WriteLine("Editing " + LogFilename_Player + " ...");
                    {
                        // The player's logs go into a subfolder named after the log name, e.g.
                        // e:\Logs and Player2 give e:\Logs\Player2.
                        string Playerpath = Path.Combine(newLogPath, LogFileName);
                        Console.WriteLine("Playerpath = " + Playerpath);
                        {
                            // This runs only after the tool's XML file succeeded, so a -1 here
                            // leaves the ini and tool files already changed.
                            int replaceStatus_Player = ReplacePathInLog4cxxCfgFile(LogFilename_Player, Playerpath);
                            if (replaceStatus_Player == 0)
                                Console.WriteLine("Editing " + LogFilename_Player + " DONE");
                            else
                                return -1;
                        }
                    }
                }
            }
            catch (Exception GlobalEx)
            {
                // Catches failures outside the per-file handlers, such as an invalid path
                // character in Path.Combine.
                Console.WriteLine(GlobalEx.ToString());
                return -1;
            }
            Console.WriteLine("");
            Console.WriteLine("Execution succeeded");
            return 0;
        }


        /// <summary>
        /// Replacing in log4cxx xml file the log pathname of log Files and log FileNamePatterns
        /// Example: 
        ///  Initially the log file is : C:\Log\TCE\FileTest.log and the new log pathname is 
        ///   D:\Log\TCE\Test 
        ///  After replacement the new path in log4cxx xml file is : D:\Log\TCE\Test\FileTest.log 
        /// </summary>
        /// <param name="LogFilename">xml is file</param>
        /// <param name="newLogPath">new logs path</param>
        /// <returns>0 if successful</returns>
        static int ReplacePathInLog4cxxCfgFile(string LogFilename, string newLogPath)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs or external entities named in the file are not fetched while
            // it loads.
            doc.XmlResolver = null;
            try
            {
                doc.Load(LogFilename);
                long nbInstanceReplaced = 0;
                // Matches param elements at any depth whose name attribute is File or
                // FileNamePattern, so rolling-file patterns are moved as well as plain file paths.
                XmlNodeList nl = doc.SelectNodes("//param[@name='File' or @name='FileNamePattern']");
                foreach (XmlNode el in nl)
                {
                    // A matched param without a value attribute makes this a null access; the
                    // exception is caught below and the method returns -1.
                    string currentPath = el.Attributes["value"].Value;
                    string filename    = Path.GetFileName(currentPath);
                    // Only the file name is kept. For example, a value of C:\Old\Player2.log with
                    // new path e:\Logs\Player2 becomes e:\Logs\Player2\Player2.log. Values already
                    // equal to the result are not counted.
                    if (el.Attributes["value"].Value != Path.Combine(newLogPath, filename))
                    {
                        nbInstanceReplaced++;
                        el.Attributes["value"].Value = Path.Combine(newLogPath, filename);
                    }
                }
                Console.WriteLine("nbInstanceReplaced = " + nbInstanceReplaced);
                // The document is saved even when nothing was replaced, so the file is rewritten
                // on every successful run.
                doc.Save(LogFilename);
            }
            catch (Exception GlobalEx)
            {
                Console.WriteLine(GlobalEx.ToString() + " --> abort");
                // A load, XPath or save failure is reported as -1, which makes Main stop before
                // the next file.
                return -1;
            }
            return 0;
        }
    }
}
