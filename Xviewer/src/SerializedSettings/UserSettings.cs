/*
 * Keeps the viewer's per-user preferences (window position and size, directories, recent files,
 * time code kind, audio levels and display flags) in one shared instance and stores them as
 * Settings.xml in a folder under the roaming application data directory. Each preference is a
 * plain field with a built-in default. Init or Reload reads the file and overwrites only the
 * fields whose setting element is found, while Save rebuilds the whole file from the current field
 * values. Reload calls Save first when the file does not exist yet, so a first run writes the
 * defaults and then reads them back. Each setting is matched by its name attribute, so a value
 * round-trips only when Reload and Save use the same name string.
 */
using System;
using System.IO;
using System.Xml;
using Xviewer.Log;

namespace SerializedSettings
{
    /// <summary>
    /// Singleton: the constructor is private and the only instance is created by a static
    /// initializer, so every caller reads and writes the same fields.
    /// </summary>
    internal class UserSettings
    {
        /// <summary>
        /// Static lock that makes concurrent Save calls run one after another, so two threads never
        /// write the settings file at the same time; Reload does not take it.
        /// </summary>
        private static object m_LockSave = new object();

        /// <summary>
        /// Resolved once at type initialization. The Create option has the system create the
        /// application data folder if it is missing, and Reload still creates the Xviewer subfolder
        /// itself.
        /// </summary>
        private static String m_SettingsFolderPath = System.IO.Path.Combine(
                                            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData,
                                                                      Environment.SpecialFolderOption.Create),
                                            "Xviewer");


        /// <summary>
        /// The shared instance; its fields hold the built-in defaults until Init or Reload has run.
        /// </summary>
        public static UserSettings Instance
        {
            get { return m_UserSettings; }
        }

        /// <summary>
        /// Folder that holds Settings.xml, computed once at type initialization.
        /// </summary>
        public static String SettingsDirectory
        {
            get { return m_SettingsFolderPath; }
        }


        /// <summary>
        /// Created eagerly with all field defaults; the file is not read until Init or Reload is
        /// called.
        /// </summary>
        private static UserSettings m_UserSettings = new UserSettings();

        /// <summary>
        /// Parsed as UInt32, so a negative or non-numeric value in the file makes Convert.ToUInt32
        /// throw and stops the rest of Reload.
        /// </summary>
        internal UInt32 Counter = 10;

        internal Int32 MaxNumberInstances = 4;

        /// <summary>
        /// Window geometry defaults to a 500 by 250 box placed 50 units from the top and left;
        /// Reload replaces a NaN read from the file with 0.
        /// </summary>
        internal Double Left = 50;

        internal Double Top = 50;

        internal Double Height = 250;

        internal Double Width = 500;

        /// <summary>
        /// Empty by default. Reload copies the element text unchanged, so an empty value element
        /// loads as an empty string again.
        /// </summary>
        internal String InitialDirectoryForFiles = "";

        internal String LastDirectoryForSnapShots = "";

        /// <summary>
        /// Each recent-file slot defaults to "---" and is saved and loaded as its own named setting
        /// rather than as a list.
        /// </summary>
        internal String RecentFile1 = "---";
       
        internal String RecentFile2 = "---";

        internal String RecentFile3 = "---";

        /// <summary>
        /// Timecode kind to use, "Legacy" by default
        /// </summary>
        internal String TimeCodeKind = "Legacy";

        /// <summary>
        /// Audio levels default to 0 and are written and read as Int32 text in the current culture.
        /// </summary>
        internal Int32 AudioLevelAll = 0;

        internal Int32 AudioLevelLeft = 0;

        internal Int32 AudioLevelRight = 0;

        /// <summary>
        /// Alignment names are stored as free text; Reload does not check them against a set of
        /// allowed values.
        /// </summary>
        internal String VerticalAudioMetersAlignment = "Bottom";

        internal String HorizontalAudioMetersAlignment = "Right";

        /// <summary>
        /// Booleans are written by Convert.ToString as "True" or "False" and read back with
        /// Convert.ToBoolean, which accepts those words in any letter case.
        /// </summary>
        internal Boolean ShowVU = true;

        internal Boolean DisplayComConnectionInStatusBar = false;


        /// <summary>
        /// Constructor (por defecto)
        /// </summary>
        private UserSettings()
        {
        }

        /// <summary>
        /// Delegates to Reload, so it also creates the folder and file when they are missing and
        /// rethrows any load error.
        /// </summary>
        public void Init()
        {
            Reload();
        }

        /// <summary>
        /// Reads Settings.xml into the fields in a fixed order: make sure the folder exists, write
        /// the defaults if the file is absent, load the XML, then look up each setting by name. A
        /// missing setting leaves its field unchanged and logs an error. A value that fails to
        /// convert throws, so fields read before it keep their new values and later fields keep
        /// their old ones; the exception is logged and rethrown.
        /// </summary>
        public void Reload()
        {
            try
            {
                // The folder must exist before Save can create the file inside it.
                if (!Directory.Exists(m_SettingsFolderPath))
                {
                    Directory.CreateDirectory(m_SettingsFolderPath);

                    
                    CLog.Log.AddLog("Settings directory created as \"{0}\"", m_SettingsFolderPath);
                }

                FileInfo fileInfo = new FileInfo(Path.Combine(m_SettingsFolderPath, "Settings.xml"));
                // On a first run the file is absent, so the current field values (the defaults)
                // are written and then read back by the code below. Save swallows its own errors,
                // so if it fails, doc.Load throws instead.
                if (!fileInfo.Exists)
                {
                    Save();
                }

                XmlDocument doc = new XmlDocument();
                // With no resolver, loading does not fetch any external DTD or entity that the
                // file references.
                doc.XmlResolver = null;
                // Throws on a missing file or malformed XML; the catch below logs the exception
                // and rethrows it to the caller.
                doc.Load(fileInfo.FullName);

                XmlNode node;

                // Save writes each setting as a setting element with a name attribute and one
                // value child, so the setting element's InnerText is that child's text, e.g. "10"
                // for Counter. The serializeAs attribute is not read here.
                node = doc.SelectSingleNode("/Settings/setting[@name='Counter']");

                // When the node is absent, the field keeps its previous value: the default on the
                // first load, or the earlier value on a later Reload.
                if (node != null)
                {
                    // Throws OverflowException for negative text or values above UInt32.MaxValue.
                    Counter = Convert.ToUInt32(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. Counter = \"{0}\"", Counter));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node Counter does not exist in Settings.xml");
                }


                // If no node matches, the default of 4 stays in place.
                node = doc.SelectSingleNode("/Settings/setting[@name='MaxNumberInstances']");

                if (node != null)
                {
                    MaxNumberInstances = Convert.ToInt32(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. MaxNumberInstances = \"{0}\"", MaxNumberInstances));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node MaxNumberInstances does not exist in Settings.xml");
                }

                node = doc.SelectSingleNode("/Settings/setting[@name='Left']");

                if (node != null)
                {
                    // Parses with the current culture, the same culture Save formats with. For
                    // example, 50.5 is written and read back as "50,5" under a culture that uses a
                    // comma as the decimal separator.
                    Left = Convert.ToDouble(node.InnerText);

                    // Only NaN is replaced, by 0. The text "NaN" parses without error, so without
                    // this check the field would hold NaN; other values, including negatives, pass
                    // through unchanged.
                    if (Double.IsNaN(Left)) Left = 0;

                    
                    CLog.Log.AddLog(String.Format("Settings. Left = \"{0}\"", Left));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node Left does not exist in Settings.xml");
                }

                node = doc.SelectSingleNode("/Settings/setting[@name='Top']");

                if (node != null)
                {
                    Top = Convert.ToDouble(node.InnerText);

                    if (Double.IsNaN(Top)) Top = 0;

                    
                    CLog.Log.AddLog(String.Format("Settings. Top = \"{0}\"", Top));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node Top does not exist in Settings.xml");
                }


                node = doc.SelectSingleNode("/Settings/setting[@name='Height']");

                if (node != null)
                {
                    Height = Convert.ToDouble(node.InnerText);

                    // Height and Width get the same treatment, so a NaN size becomes 0 rather than
                    // the 250 or 500 default.
                    if (Double.IsNaN(Height)) Height = 0;

                    
                    CLog.Log.AddLog(String.Format("Settings. Height = \"{0}\"", Height));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node Height does not exist in Settings.xml");
                }

                node = doc.SelectSingleNode("/Settings/setting[@name='Width']");

                if (node != null)
                {
                    Width = Convert.ToDouble(node.InnerText);

                    if (Double.IsNaN(Width)) Width = 0;

                    
                    CLog.Log.AddLog(String.Format("Settings. Width = \"{0}\"", Width));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node Width does not exist in Settings.xml");
                }

                node = doc.SelectSingleNode("/Settings/setting[@name='InitialDirectoryForFiles']");

                if (node != null)
                {
                    // InnerText comes back with entities decoded, so a path containing & or < that
                    // Save escaped is restored unchanged.
                    InitialDirectoryForFiles = Convert.ToString(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. InitialDirectoryForFiles = \"{0}\"", InitialDirectoryForFiles));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node InitialDirectoryForFiles does not exist in Settings.xml");
                }


                node = doc.SelectSingleNode("/Settings/setting[@name='LastDirectoryForSnapShots']");

                if (node != null)
                {
                    LastDirectoryForSnapShots = Convert.ToString(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. LastDirectoryForSnapShots = \"{0}\"", LastDirectoryForSnapShots));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node LastDirectoryForSnapShots does not exist in Settings.xml");
                }


                node = doc.SelectSingleNode("/Settings/setting[@name='RecentFile1']");

                if (node != null)
                {
                    RecentFile1 = Convert.ToString(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. RecentFile1 = \"{0}\"", RecentFile1));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node RecentFile1 does not exist in Settings.xml");
                }

                node = doc.SelectSingleNode("/Settings/setting[@name='RecentFile2']");

                if (node != null)
                {
                    RecentFile2 = Convert.ToString(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. RecentFile2 = \"{0}\"", RecentFile2));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node RecentFile2 does not exist in Settings.xml");
                }

                node = doc.SelectSingleNode("/Settings/setting[@name='RecentFile3']");

                if (node != null)
                {
                    RecentFile3 = Convert.ToString(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. RecentFile3 = \"{0}\"", RecentFile3));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node RecentFile3 does not exist in Settings.xml");
                }


                node = doc.SelectSingleNode("/Settings/setting[@name='TimeCodeKind']");

                if (node != null)
                {
                    // Any text is accepted; the value is not checked against known kinds here.
                    TimeCodeKind = Convert.ToString(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. TimeCodeKind = \"{0}\"", TimeCodeKind));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node TimeCodeKind does not exist in Settings.xml");
                }


                node = doc.SelectSingleNode("/Settings/setting[@name='AudioLevelAll']");

                if (node != null)
                {
                    // Text that is not an integer or lies outside the Int32 range throws and stops
                    // the loading of the settings that follow.
                    AudioLevelAll = Convert.ToInt32(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. AudioLevelAll = \"{0}\"", AudioLevelAll));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node AudioLevelAll does not exist in Settings.xml");
                }


                node = doc.SelectSingleNode("/Settings/setting[@name='AudioLevelLeft']");

                if (node != null)
                {
                    AudioLevelLeft = Convert.ToInt32(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. AudioLevelLeft = \"{0}\"", AudioLevelLeft));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node AudioLevelLeft does not exist in Settings.xml");
                }


                node = doc.SelectSingleNode("/Settings/setting[@name='AudioLevelRight']");

                if (node != null)
                {
                    AudioLevelRight = Convert.ToInt32(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. AudioLevelRight = \"{0}\"", AudioLevelRight));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node AudioLevelRight does not exist in Settings.xml");
                }


                node = doc.SelectSingleNode("/Settings/setting[@name='VerticalAudioMetersAlignment']");

                if (node != null)
                {
                    VerticalAudioMetersAlignment = Convert.ToString(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. VerticalAudioMetersAlignment = \"{0}\"", VerticalAudioMetersAlignment));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node VerticalAudioMetersAlignment does not exist in Settings.xml");
                }

                node = doc.SelectSingleNode("/Settings/setting[@name='HorizontalAudioMetersAlignment']");

                if (node != null)
                {
                    HorizontalAudioMetersAlignment = Convert.ToString(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. HorizontalAudioMetersAlignment = \"{0}\"", HorizontalAudioMetersAlignment));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node HorizontalAudioMetersAlignment does not exist in Settings.xml");
                }

                node = doc.SelectSingleNode("/Settings/setting[@name='ShowVU']");

                if (node != null)
                {
                    // Convert.ToBoolean throws FormatException for anything other than true or
                    // false in some letter case, e.g. "1".
                    ShowVU = Convert.ToBoolean(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. ShowVU = \"{0}\"", ShowVU));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node ShowVU does not exist in Settings.xml");
                }

                node = doc.SelectSingleNode("/Settings/setting[@name='DisplayComConnectionInStatusBar']");

                if (node != null)
                {
                    DisplayComConnectionInStatusBar = Convert.ToBoolean(node.InnerText);

                    
                    CLog.Log.AddLog(String.Format("Settings. DisplayComConnectionInStatusBar = \"{0}\"", DisplayComConnectionInStatusBar));
                }
                else
                {
                    
                    CLog.Log.AddLog("Error. Node DisplayComConnectionInStatusBar does not exist in Settings.xml");
                }
            }

            catch (Exception exc)
            {

                // Logged before rethrowing, so the failure is recorded in the log as well as
                // passed to the caller.
                CLog.Log.AddException(exc);

                // A bare throw keeps the original stack trace.
                throw;
            }
            finally
            {
                // Runs after both successful and failed loads, so DoWriteLog is called after every
                // load attempt.
                CLog.Log.DoWriteLog();
            }
        }

        
        /// <summary>
        /// Rebuilds Settings.xml from the current field values and overwrites the file. Errors
        /// inside the try are logged and not passed on, so a caller cannot tell from the call
        /// whether the file was written. The order of the settings here does not matter to Reload,
        /// which looks each one up by name.
        /// </summary>
        public void Save()
        {
            // Declared outside the try so the finally block can close the writer if building or
            // writing the document throws.
            System.Xml.XmlTextWriter xmlWriter = null;
            try
            {
                // The lock covers opening, writing and closing the file, so concurrent saves write
                // their files one after another.
                lock (m_LockSave)
                {
                    // Opening the writer creates or truncates the file at once, before any content
                    // is built.
                    xmlWriter = new System.Xml.XmlTextWriter(System.IO.Path.Combine(
                                                                  m_SettingsFolderPath, "Settings.xml"),
                                                                  System.Text.Encoding.UTF8);

                    // Indented output with five spaces per level keeps the file readable for
                    // manual editing.
                    xmlWriter.Formatting = System.Xml.Formatting.Indented;
                    xmlWriter.Indentation = 5;

                    XmlDocument doc = new XmlDocument();
                    
                    // Encoding.UTF8.BodyName is "utf-8", so the declaration matches the writer's
                    // encoding; the empty third argument leaves out the standalone attribute.
                    XmlNode docNode = doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.BodyName, String.Empty);
                    doc.AppendChild(docNode);

                    // Records the local date and time of the save in the current culture's short
                    // date and long time formats; Reload ignores comments.
                    XmlComment commentRegenerated = doc.CreateComment(String.Format("Regenerated by Fabrikam SerializedSettings on {0} at {1}",
                                                                                    DateTime.Now.ToShortDateString(),
                                                                                    DateTime.Now.ToLongTimeString()));
                    doc.AppendChild(commentRegenerated);

                    XmlComment commentInformation = doc.CreateComment(String.Format("Delete this file if you want to retrieve default values; it will be regenerated by the application"));
                    doc.AppendChild(commentInformation);

                    // The root name must stay "Settings" to match the /Settings/setting paths that
                    // Reload queries.
                    XmlNode rootNode = doc.CreateElement("Settings");
                    doc.AppendChild(rootNode);

                    // Every setting follows the same pattern: a setting element with a value child
                    // holding the text, a name attribute matched by Reload's XPath, and a
                    // serializeAs attribute naming the field's type. With Counter at its default,
                    // this gives a setting named Counter, of type UInt32, with value 10.
                    XmlNode node = doc.CreateElement("setting");
                    XmlNode value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.Counter);
                    node.AppendChild(value);
                    
                    XmlAttribute name = doc.CreateAttribute("name");
                    XmlAttribute serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "UInt32";
                    name.Value = "Counter";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.MaxNumberInstances);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "Int32";
                    name.Value = "MaxNumberInstances";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    // Formatted with the current culture, which Reload also uses when parsing.
                    value.InnerText = Convert.ToString(this.Left);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "Double";
                    name.Value = "Left";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.Top);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "Double";
                    name.Value = "Top";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.Height);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "Double";
                    name.Value = "Height";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.Width);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "Double";
                    name.Value = "Width";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    // Strings are assigned as InnerText, so characters such as & and < are escaped
                    // on write and decoded again on load.
                    value.InnerText = Convert.ToString(this.InitialDirectoryForFiles);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "String";
                    name.Value = "InitialDirectoryForFiles";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.LastDirectoryForSnapShots);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "String";
                    name.Value = "LastDirectoryForSnapShots";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.RecentFile1);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "String";
                    name.Value = "RecentFile1";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.RecentFile2);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "String";
                    name.Value = "RecentFile2";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.RecentFile3);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "String";
                    name.Value = "RecentFile3";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.TimeCodeKind);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "String";
                    name.Value = "TimeCodeKind";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.AudioLevelAll);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "Int32";
                    name.Value = "AudioLevelAll";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.AudioLevelLeft);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "Int32";
                    name.Value = "AudioLevelLeft";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.AudioLevelRight);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "Int32";
                    name.Value = "AudioLevelRight";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.VerticalAudioMetersAlignment);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "String";
                    name.Value = "VerticalAudioMetersAlignment";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.HorizontalAudioMetersAlignment);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "String";
                    name.Value = "HorizontalAudioMetersAlignment";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    // Boolean.ToString gives "True" or "False", which Convert.ToBoolean in Reload
                    // accepts.
                    value.InnerText = Convert.ToString(this.ShowVU);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "Boolean";
                    name.Value = "ShowVU";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    node = doc.CreateElement("setting");
                    value = doc.CreateElement("value");
                    value.InnerText = Convert.ToString(this.DisplayComConnectionInStatusBar);
                    node.AppendChild(value);
                    name = doc.CreateAttribute("name");
                    serializeAs = doc.CreateAttribute("serializeAs");
                    serializeAs.Value = "Boolean";
                    name.Value = "DisplayComConnectionInStatusBar";
                    node.Attributes.Append(name);
                    node.Attributes.Append(serializeAs);
                    rootNode.AppendChild(node);

                    // The document is written through the already open writer only at this point,
                    // with the declaration, the two comments and the root in the order they were
                    // appended.
                    doc.WriteContentTo(xmlWriter);
                    xmlWriter.Flush();
                    xmlWriter.Close();
                    // Nulling the writer after a successful close tells the finally block that
                    // nothing is left to close.
                    xmlWriter = null;
                    doc = null;
                }

                
                // Logged outside the lock and reached only when the write succeeded.
                CLog.Log.AddLog("Settings saved in \"{0}\"", m_SettingsFolderPath);
            }
            catch (Exception exc)
            {
                // The exception is logged and not rethrown.
                CLog.Log.AddException(exc);
            }
            finally
            {
                // The writer is still non-null only when an exception interrupted the write, so
                // its file handle is released here; errors from this cleanup are ignored.
                if (xmlWriter != null)
                {
                    try
                    {
                        xmlWriter.Flush();
                        xmlWriter.Close();
                    }
                    catch { }
                    xmlWriter = null;
                }
                // Called whether or not the save succeeded.
                CLog.Log.DoWriteLog();
            }
        }
    }
}
