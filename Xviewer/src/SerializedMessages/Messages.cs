/*
 * Keeps the application's user-visible text strings as string properties and syncs them with an
 * XML file named Messages.xml in a per-user application-data folder. When the type is first
 * initialised, one shared instance is created. Its constructor calls Reload, which creates the
 * folder if needed, has Save write a file of built-in defaults when none exists, and then copies
 * each message's text into the property of the same name. Save writes a Messages root holding
 * message elements, each with a name attribute and a value child. Reload's queries look for
 * exactly that layout, so the two methods must agree on every name. Both methods catch their own
 * exceptions, record them through CLog and flush the log before returning, so a failure leaves
 * properties unset or unchanged instead of reaching the caller.
 */
#region Using Directives

using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Xviewer.Log;

#endregion

namespace SerializedMessages
{
    /// <summary>
    /// Each instance holds one full set of labels. Because the constructor is public, callers can
    /// build more instances besides the shared one, and every new instance re-reads the file from
    /// disk on its own.
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// This is a static lock, so it is shared by every instance. Only Save takes it, which
        /// stops two threads from writing Messages.xml at the same time. It is declared above
        /// m_Messages so that it is already set when the shared instance's constructor reaches Save
        /// through Reload; lock on a null reference throws ArgumentNullException.
        /// </summary>
        private static object m_LockSave = new object();

        /// <summary>
        /// Returns the instance built by the static initializer below. Every caller gets the same
        /// object, so a later Reload on it changes the strings every holder sees. Nothing in this
        /// class reassigns the field after type initialisation.
        /// </summary>
        public static Messages Instance
        {
            get { return m_Messages; }
        }

        private static string m_SettingsFolderPath = System.IO.Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Xviewer"));
        /// <summary>
        /// The shared instance is built eagerly during type initialisation, so the first touch of
        /// the type already does file I/O: it may create the folder, write the default file and
        /// parse it. Reload catches its own exceptions, so I/O problems at this point do not escape
        /// from type initialisation through Reload.
        /// </summary>
        private static Messages m_Messages = new Messages();

        /// <summary>
        /// Every construction goes to disk. Loading happens at construction time, so a new instance
        /// always reflects the file as it is at that moment, not the values held by the shared
        /// instance.
        /// </summary>
        public Messages()
        {
            // Filling the properties here means every property is either loaded from the file or,
            // if its message is missing or loading fails, left null, because no property has an
            // initializer.
            this.Reload();
        }

        /// <summary>
        /// The default text written by Save contains a {0} placeholder. A caller that fills it with
        /// String.Format and the number 3 gets "You cannot have more than 3 instances of this
        /// application". The public setter changes only the in-memory value; Save never writes
        /// property values back, it always writes its own built-in defaults.
        /// </summary>
        public string WarningFormatableTooManyInstances { get; set; }

        /// <summary>
        /// Each of these plain labels takes the inner text of the message whose name attribute
        /// equals the property name, for example the default "File" for FileMenu. Renaming a
        /// property without also changing the matching strings in Reload and Save leaves it unread.
        /// </summary>
        public string FileMenu { get; set; }

        public string OpenFileMenu { get; set; }

        /// <summary>
        /// Shortcut properties hold only text such as the default "Ctrl+O". This class does no
        /// conversion into a key combination, so whatever text the file holds is passed through
        /// unchanged.
        /// </summary>
        public string OpenFileShortcut { get; set; }

        /// <summary>
        /// The default label is "Go to TimeCode", and GoToTCMessage and GoToTCCaption below hold
        /// the related prompt "Go to TC:" and caption "Go To TimeCode". Each is loaded
        /// independently, so a file missing one of the three still fills the other two.
        /// </summary>
        public string GoToTCMenu { get; set; }

        public string GoToTCMessage { get; set; }

        public string OpenRecentMenu { get; set; }

        public string CloseFileMenu { get; set; }

        public string CloseFileShortcut { get; set; }

        /// <summary>
        /// The default value is "Xviewer", the same name used for the settings folder. The two are
        /// independent, though: editing Caption in the file does not move the folder.
        /// </summary>
        public string Caption { get; set; }

        public string GoToTCCaption { get; set; }

        public string ExitMenu { get; set; }

        public string ExitShortcut { get; set; }

        public string AudioMenu { get; set; }

        public string AudioChannelsMenu { get; set; }

        public string VideoMenu { get; set; }

        public string VUMetersMenu { get; set; }

        public string MonitorMenu { get; set; }

        public string VolumeMenu { get; set; }

        public string ViewMenu { get; set; }

        public string NormalMenu { get; set; }

        public string TwentyFivepcMenu { get; set; }

        public string FiftypcMenu { get; set; }

        public string HundredpcMenu { get; set; }

        public string TwoHundredpcMenu { get; set; }

        public string FitToScreenMenu { get; set; }

        public string FullScreenMenu { get; set; }

        public string ExitFullScreenMenu { get; set; }

        /// <summary>
        /// The StatusBar strings are separate from the Menu strings of the same zoom levels, so the
        /// file can give short forms such as the defaults "1:1", "Fit" and "Full" while the menus
        /// keep longer wording.
        /// </summary>
        public string OneToOneStatusBar { get; set; }

        public string TwentyFivepcStatusBar { get; set; }

        public string FiftypcStatusBar { get; set; }

        public string HundredpcStatusBar { get; set; }

        public string TwoHundredpcStatusBar { get; set; }

        public string FitToScreenStatusBar { get; set; }

        public string FullScreenStatusBar { get; set; }

        public string NotFullScreenMenu { get; set; }

        public string SnapShotMenu { get; set; }

        public string SnapShotShortcut { get; set; }

        public string HelpMenu { get; set; }

        public string UserManualMenu { get; set; }

        public string UserManualShortcut { get; set; }

        public string AboutMenu { get; set; }

        public string AboutShortcut { get; set; }

        public string UserManualMessage { get; set; }

        public string NoMediaOpen { get; set; }

        public string AboutCaption { get; set; }

        public string AboutUserManualButton { get; set; }

        /// <summary>
        /// The default is "Xviewer version {0}". The placeholder survives loading as literal text,
        /// so String.Format with "2.1" yields "Xviewer version 2.1". If a file's value has no {0},
        /// String.Format still succeeds and simply ignores the extra argument.
        /// </summary>
        public string AboutVersion { get; set; }

        public string OPENUNCInitialMessageText { get; set; }

        public string OPENUNCCaption { get; set; }

        public string OPENUNCFileSelectedMessage { get; set; }

        public string OPENUNCOpenFolderOrSelectAFileMessage { get; set; }

        /// <summary>
        /// The default "{0} items" is another format string. For example, String.Format with 12
        /// gives "12 items". An edited value with an unbalanced brace would make String.Format
        /// throw a FormatException wherever it is formatted.
        /// </summary>
        public string OPENUNCStatusBarMessage { get; set; }

        public string OPENUNCErrorOnEmptyListMessage { get; set; }

        /// <summary>
        /// This is the last label. Adding a label takes three matching edits: a property here, a
        /// lookup block in Reload and an entry in Save, all using the identical name string.
        /// Otherwise the new label is never written or never read.
        /// </summary>
        public string OPENUNCWaitMessage { get; set; }

        //-------------------------------------------------------------
        // Reload - the order MUST be the same than xml generation in 
        //          the Save function
        //-------------------------------------------------------------
        public void Reload()
        {
            // Everything from folder creation through the last lookup shares one handler. If an
            // exception occurs partway, properties already assigned keep their new values and
            // later ones keep whatever they held before, so one run can leave a mix of fresh and
            // old text.
            try
            {
                // The folder has to exist before Save opens its writer, because creating a file in
                // a missing directory throws DirectoryNotFoundException. Checking first also
                // avoids logging the creation message on every run.
                if (!Directory.Exists(m_SettingsFolderPath))
                {
                    Directory.CreateDirectory(m_SettingsFolderPath);
                    // The log records the folder's full path once, when it is first created; later
                    // runs skip this branch because the folder already exists.
                    CLog.Log.AddLog("Settings directory created as \"{0}\"", m_SettingsFolderPath);
                }

                // Only FullName is read from this object after Save may have created the file, so
                // the Exists value cached before Save is never consulted again.
                FileInfo fileInfo = new FileInfo(Path.Combine(m_SettingsFolderPath, "Messages.xml"));
                if (!fileInfo.Exists)
                {
                    // A missing file is regenerated with defaults. This is what makes deleting the
                    // file a way to restore default text. Save swallows its own exceptions, so if
                    // it fails the file is still missing; the Load below then throws
                    // FileNotFoundException, which the catch logs, and no property changes.
                    this.Save();
                }

                // Read all labels
                XmlDocument doc = new XmlDocument();
                // With no resolver, Load does not fetch external resources such as a DTD or
                // external entities the file refers to; this matters because the file sits in a
                // user-writable folder and may be edited by hand.
                doc.XmlResolver = null;
                // Parsing covers the whole file before any lookup runs. Malformed XML throws
                // XmlException here, which the catch logs, so either every lookup runs against a
                // parsed document or none does.
                doc.Load(fileInfo.FullName);

                // One variable is reused by every lookup below. Each block assigns it before
                // testing it, so a value left from the previous block is never mistaken for the
                // current message.
                XmlNode node;

                // WarningFormatableTooManyInstances
                node = doc.SelectSingleNode("/Messages/message[@name='WarningFormatableTooManyInstances']");
                // The query selects a message child of the root Messages element whose name
                // attribute matches exactly, including case. Lookup is by name, so where the
                // element sits in the file does not affect which value is read. If a name appears
                // twice, SelectSingleNode returns the first in document order and the second is
                // ignored.
                if (node != null)
                {
                    // InnerText joins the text of all descendants of the message element. Save
                    // writes a single value child, so this is that child's text. For example,
                    // <message name="X"><value>Fichier</value></message> yields "Fichier". An
                    // empty value gives "" rather than null, and text typed directly inside
                    // message without a value element is still picked up.
                    this.WarningFormatableTooManyInstances = node.InnerText;
                    // The loaded text is passed as a format argument, not as the format itself, so
                    // a value containing braces such as "{0} items" is logged literally instead of
                    // being parsed by String.Format.
                    CLog.Log.AddLog(String.Format("Messages. WarningFormatableTooManyInstances = \"{0}\"", this.WarningFormatableTooManyInstances));
                }
                else
                {
                    // When the message is absent, the property keeps its previous value: null on
                    // the first load from the constructor, or the earlier text on a later Reload.
                    // There is no fallback to Save's defaults, because Save runs only when the
                    // whole file is missing.
                    CLog.Log.AddLog("Error. Node WarningFormatableTooManyInstances does not exist in Messages.xml");
                }

                // FileMenu
                node = doc.SelectSingleNode("/Messages/message[@name='FileMenu']");
                // Every remaining label follows the same pattern of query, assign and log, or log
                // an error. The blocks are independent, so one missing name never stops the later
                // ones from loading.
                if (node != null)
                {
                    this.FileMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. FileMenu = \"{0}\"", this.FileMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node FileMenu does not exist in Messages.xml");
                }

                // OpenFileMenu
                node = doc.SelectSingleNode("/Messages/message[@name='OpenFileMenu']");
                if (node != null)
                {
                    this.OpenFileMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. OpenFileMenu = \"{0}\"", this.OpenFileMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node OpenFileMenu does not exist in Messages.xml");
                }

                // OpenFileShortcut
                node = doc.SelectSingleNode("/Messages/message[@name='OpenFileShortcut']");
                // The shortcut text is copied verbatim. If the file holds an unexpected string
                // such as "Ctrl O", it is stored and logged without complaint, because nothing
                // here checks it against a key format.
                if (node != null)
                {
                    this.OpenFileShortcut = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. OpenFileShortcut = \"{0}\"", this.OpenFileShortcut));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node OpenFileShortcut does not exist in Messages.xml");
                }

                // GoToTCMenu
                node = doc.SelectSingleNode("/Messages/message[@name='GoToTCMenu']");
                if (node != null)
                {
                    this.GoToTCMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. GoToTCMenu = \"{0}\"", this.GoToTCMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node GoToTCMenu does not exist in Messages.xml");
                }

                // GoToTCMessage
                node = doc.SelectSingleNode("/Messages/message[@name='GoToTCMessage']");
                if (node != null)
                {
                    this.GoToTCMessage = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. GoToTCMessage = \"{0}\"", this.GoToTCMessage));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node GoToTCMessage does not exist in Messages.xml");
                }

                // OpenRecentMenu
                node = doc.SelectSingleNode("/Messages/message[@name='OpenRecentMenu']");
                if (node != null)
                {
                    this.OpenRecentMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. OpenRecentMenu = \"{0}\"", this.OpenRecentMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node OpenRecentMenu does not exist in Messages.xml");
                }

                // CloseFileMenu
                node = doc.SelectSingleNode("/Messages/message[@name='CloseFileMenu']");
                if (node != null)
                {
                    this.CloseFileMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. CloseFileMenu = \"{0}\"", this.CloseFileMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node CloseFileMenu does not exist in Messages.xml");
                }

                // CloseFileShortcut
                node = doc.SelectSingleNode("/Messages/message[@name='CloseFileShortcut']");
                if (node != null)
                {
                    this.CloseFileShortcut = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. CloseFileShortcut = \"{0}\"", this.CloseFileShortcut));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node CloseFileShortcut does not exist in Messages.xml");
                }

                // Caption
                node = doc.SelectSingleNode("/Messages/message[@name='Caption']");
                // The caption comes from the file like any other label, so a hand-edited file can
                // change the text without any change to the code; only the name attribute has to
                // stay "Caption".
                if (node != null)
                {
                    this.Caption = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. Caption = \"{0}\"", this.Caption));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node Caption does not exist in Messages.xml");
                }

                // GoToTCCaption
                node = doc.SelectSingleNode("/Messages/message[@name='GoToTCCaption']");
                if (node != null)
                {
                    this.GoToTCCaption = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. GoToTCCaption = \"{0}\"", this.GoToTCCaption));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node GoToTCCaption does not exist in Messages.xml");
                }

                // ExitMenu
                node = doc.SelectSingleNode("/Messages/message[@name='ExitMenu']");
                if (node != null)
                {
                    this.ExitMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. ExitMenu = \"{0}\"", this.ExitMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node ExitMenu does not exist in Messages.xml");
                }

                // ExitShortcut
                node = doc.SelectSingleNode("/Messages/message[@name='ExitShortcut']");
                if (node != null)
                {
                    this.ExitShortcut = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. ExitShortcut = \"{0}\"", this.ExitShortcut));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node ExitShortcut does not exist in Messages.xml");
                }

                // AudioMenu
                node = doc.SelectSingleNode("/Messages/message[@name='AudioMenu']");
                if (node != null)
                {
                    this.AudioMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. AudioMenu = \"{0}\"", this.AudioMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node AudioMenu does not exist in Messages.xml");
                }

                // AudioChannelsMenu
                node = doc.SelectSingleNode("/Messages/message[@name='AudioChannelsMenu']");
                if (node != null)
                {
                    this.AudioChannelsMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. AudioChannelsMenu = \"{0}\"", this.AudioChannelsMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node AudioChannelsMenu does not exist in Messages.xml");
                }

                // VideoMenu
                node = doc.SelectSingleNode("/Messages/message[@name='VideoMenu']");
                if (node != null)
                {
                    this.VideoMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. VideoMenu = \"{0}\"", this.VideoMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node VideoMenu does not exist in Messages.xml");
                }

                // VUMetersMenu
                node = doc.SelectSingleNode("/Messages/message[@name='VUMetersMenu']");
                if (node != null)
                {
                    this.VUMetersMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. VUMetersMenu = \"{0}\"", this.VUMetersMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node VUMetersMenu does not exist in Messages.xml");
                }

                // MonitorMenu
                node = doc.SelectSingleNode("/Messages/message[@name='MonitorMenu']");
                if (node != null)
                {
                    this.MonitorMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. MonitorMenu = \"{0}\"", this.MonitorMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node MonitorMenu does not exist in Messages.xml");
                }

                // VolumeMenu
                node = doc.SelectSingleNode("/Messages/message[@name='VolumeMenu']");
                if (node != null)
                {
                    this.VolumeMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. VolumeMenu = \"{0}\"", this.VolumeMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node VolumeMenu does not exist in Messages.xml");
                }

                // ViewMenu
                node = doc.SelectSingleNode("/Messages/message[@name='ViewMenu']");
                if (node != null)
                {
                    this.ViewMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. ViewMenu = \"{0}\"", this.ViewMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node ViewMenu does not exist in Messages.xml");
                }

                // NormalMenu
                node = doc.SelectSingleNode("/Messages/message[@name='NormalMenu']");
                if (node != null)
                {
                    this.NormalMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. NormalMenu = \"{0}\"", this.NormalMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node NormalMenu does not exist in Messages.xml");
                }

                // TwentyFivepcMenu
                node = doc.SelectSingleNode("/Messages/message[@name='TwentyFivepcMenu']");
                if (node != null)
                {
                    this.TwentyFivepcMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. TwentyFivepcMenu = \"{0}\"", this.TwentyFivepcMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node TwentyFivepcMenu does not exist in Messages.xml");
                }

                // FiftypcMenu
                node = doc.SelectSingleNode("/Messages/message[@name='FiftypcMenu']");
                if (node != null)
                {
                    this.FiftypcMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. FiftypcMenu = \"{0}\"", this.FiftypcMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node FiftypcMenu does not exist in Messages.xml");
                }

                // HundredpcMenu
                node = doc.SelectSingleNode("/Messages/message[@name='HundredpcMenu']");
                if (node != null)
                {
                    this.HundredpcMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. HundredpcMenu = \"{0}\"", this.HundredpcMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node HundredpcMenu does not exist in Messages.xml");
                }

                // TwoHundredpcMenu
                node = doc.SelectSingleNode("/Messages/message[@name='TwoHundredpcMenu']");
                if (node != null)
                {
                    this.TwoHundredpcMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. TwoHundredpcMenu = \"{0}\"", this.TwoHundredpcMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node TwoHundredpcMenu does not exist in Messages.xml");
                }

                // FitToScreenMenu
                node = doc.SelectSingleNode("/Messages/message[@name='FitToScreenMenu']");
                if (node != null)
                {
                    this.FitToScreenMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. FitToScreenMenu = \"{0}\"", this.FitToScreenMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node FitToScreenMenu does not exist in Messages.xml");
                }

                // FullScreenMenu
                node = doc.SelectSingleNode("/Messages/message[@name='FullScreenMenu']");
                if (node != null)
                {
                    this.FullScreenMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. FullScreenMenu = \"{0}\"", this.FullScreenMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node FullScreenMenu does not exist in Messages.xml");
                }

                // ExitFullScreenMenu
                node = doc.SelectSingleNode("/Messages/message[@name='ExitFullScreenMenu']");
                if (node != null)
                {
                    this.ExitFullScreenMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. ExitFullScreenMenu = \"{0}\"", this.ExitFullScreenMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node ExitFullScreenMenu does not exist in Messages.xml");
                }

                // OneToOneStatusBar
                node = doc.SelectSingleNode("/Messages/message[@name='OneToOneStatusBar']");
                // The status-bar entries are read after the menu entries, but because each uses
                // its own name, swapping their order in the file changes nothing.
                if (node != null)
                {
                    this.OneToOneStatusBar = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. OneToOneStatusBar = \"{0}\"", this.OneToOneStatusBar));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node OneToOneStatusBar does not exist in Messages.xml");
                }

                // TwentyFivepcStatusBar
                node = doc.SelectSingleNode("/Messages/message[@name='TwentyFivepcStatusBar']");
                if (node != null)
                {
                    this.TwentyFivepcStatusBar = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. TwentyFivepcStatusBar = \"{0}\"", this.TwentyFivepcStatusBar));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node TwentyFivepcStatusBar does not exist in Messages.xml");
                }

                // FiftypcStatusBar
                node = doc.SelectSingleNode("/Messages/message[@name='FiftypcStatusBar']");
                if (node != null)
                {
                    this.FiftypcStatusBar = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. FiftypcStatusBar = \"{0}\"", this.FiftypcStatusBar));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node FiftypcStatusBar does not exist in Messages.xml");
                }

                // HundredpcStatusBar
                node = doc.SelectSingleNode("/Messages/message[@name='HundredpcStatusBar']");
                if (node != null)
                {
                    this.HundredpcStatusBar = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. HundredpcStatusBar = \"{0}\"", this.HundredpcStatusBar));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node HundredpcStatusBar does not exist in Messages.xml");
                }

                // TwoHundredpcStatusBar
                node = doc.SelectSingleNode("/Messages/message[@name='TwoHundredpcStatusBar']");
                if (node != null)
                {
                    this.TwoHundredpcStatusBar = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. TwoHundredpcStatusBar = \"{0}\"", this.TwoHundredpcStatusBar));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node TwoHundredpcStatusBar does not exist in Messages.xml");
                }

                // FitToScreenStatusBar
                node = doc.SelectSingleNode("/Messages/message[@name='FitToScreenStatusBar']");
                if (node != null)
                {
                    this.FitToScreenStatusBar = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. FitToScreenStatusBar = \"{0}\"", this.FitToScreenStatusBar));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node FitToScreenStatusBar does not exist in Messages.xml");
                }

                // FullScreenStatusBar
                node = doc.SelectSingleNode("/Messages/message[@name='FullScreenStatusBar']");
                if (node != null)
                {
                    this.FullScreenStatusBar = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. FullScreenStatusBar = \"{0}\"", this.FullScreenStatusBar));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node FullScreenStatusBar does not exist in Messages.xml");
                }

                // NotFullScreenMenu
                node = doc.SelectSingleNode("/Messages/message[@name='NotFullScreenMenu']");
                if (node != null)
                {
                    this.NotFullScreenMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. NotFullScreenMenu = \"{0}\"", this.NotFullScreenMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node NotFullScreenMenu does not exist in Messages.xml");
                }

                // SnapShotMenu
                node = doc.SelectSingleNode("/Messages/message[@name='SnapShotMenu']");
                if (node != null)
                {
                    this.SnapShotMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. SnapShotMenu = \"{0}\"", this.SnapShotMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node SnapShotMenu does not exist in Messages.xml");
                }

                // SnapShotShortcut
                node = doc.SelectSingleNode("/Messages/message[@name='SnapShotShortcut']");
                if (node != null)
                {
                    this.SnapShotShortcut = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. SnapShotShortcut = \"{0}\"", this.SnapShotShortcut));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node SnapShotShortcut does not exist in Messages.xml");
                }

                // HelpMenu
                node = doc.SelectSingleNode("/Messages/message[@name='HelpMenu']");
                if (node != null)
                {
                    this.HelpMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. HelpMenu = \"{0}\"", this.HelpMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node HelpMenu does not exist in Messages.xml");
                }

                // UserManualMenu
                node = doc.SelectSingleNode("/Messages/message[@name='UserManualMenu']");
                if (node != null)
                {
                    this.UserManualMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. UserManualMenu = \"{0}\"", this.UserManualMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node UserManualMenu does not exist in Messages.xml");
                }

                // UserManualShortcut
                node = doc.SelectSingleNode("/Messages/message[@name='UserManualShortcut']");
                if (node != null)
                {
                    this.UserManualShortcut = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. UserManualShortcut = \"{0}\"", this.UserManualShortcut));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node UserManualShortcut does not exist in Messages.xml");
                }

                // AboutMenu
                node = doc.SelectSingleNode("/Messages/message[@name='AboutMenu']");
                if (node != null)
                {
                    this.AboutMenu = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. AboutMenu = \"{0}\"", this.AboutMenu));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node AboutMenu does not exist in Messages.xml");
                }

                // AboutShortcut
                node = doc.SelectSingleNode("/Messages/message[@name='AboutShortcut']");
                if (node != null)
                {
                    this.AboutShortcut = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. AboutShortcut = \"{0}\"", this.AboutShortcut));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node AboutShortcut does not exist in Messages.xml");
                }

                // UserManualMessage
                node = doc.SelectSingleNode("/Messages/message[@name='UserManualMessage']");
                if (node != null)
                {
                    this.UserManualMessage = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. UserManualMessage = \"{0}\"", this.UserManualMessage));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node UserManualMessage does not exist in Messages.xml");
                }

                // NoMediaOpen
                node = doc.SelectSingleNode("/Messages/message[@name='NoMediaOpen']");
                if (node != null)
                {
                    this.NoMediaOpen = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. NoMediaOpen = \"{0}\"", this.NoMediaOpen));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node NoMediaOpen does not exist in Messages.xml");
                }

                // AboutCaption
                node = doc.SelectSingleNode("/Messages/message[@name='AboutCaption']");
                if (node != null)
                {
                    this.AboutCaption = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. AboutCaption = \"{0}\"", this.AboutCaption));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node AboutCaption does not exist in Messages.xml");
                }

                // AboutUserManualButton
                node = doc.SelectSingleNode("/Messages/message[@name='AboutUserManualButton']");
                if (node != null)
                {
                    this.AboutUserManualButton = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. AboutUserManualButton = \"{0}\"", this.AboutUserManualButton));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node AboutUserManualButton does not exist in Messages.xml");
                }

                // AboutVersion
                node = doc.SelectSingleNode("/Messages/message[@name='AboutVersion']");
                // The {0} placeholder in this value is kept as literal text. Logging it through
                // the argument slot on the next line does not expand it, so the log shows the
                // braces exactly as stored.
                if (node != null)
                {
                    this.AboutVersion = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. AboutVersion = \"{0}\"", this.AboutVersion));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node AboutVersion does not exist in Messages.xml");
                }

                // OPENUNCInitialMessageText
                node = doc.SelectSingleNode("/Messages/message[@name='OPENUNCInitialMessageText']");
                if (node != null)
                {
                    this.OPENUNCInitialMessageText = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. OPENUNCInitialMessageText = \"{0}\"", this.OPENUNCInitialMessageText));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node OPENUNCInitialMessageText does not exist in Messages.xml");
                }

                // OPENUNCCaption
                node = doc.SelectSingleNode("/Messages/message[@name='OPENUNCCaption']");
                if (node != null)
                {
                    this.OPENUNCCaption = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. OPENUNCCaption = \"{0}\"", this.OPENUNCCaption));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node OPENUNCCaption does not exist in Messages.xml");
                }

                // OPENUNCFileSelectedMessage
                node = doc.SelectSingleNode("/Messages/message[@name='OPENUNCFileSelectedMessage']");
                if (node != null)
                {
                    this.OPENUNCFileSelectedMessage = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. OPENUNCFileSelectedMessage = \"{0}\"", this.OPENUNCFileSelectedMessage));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node OPENUNCFileSelectedMessage does not exist in Messages.xml");
                }

                // OPENUNCOpenFolderOrSelectAFileMessage
                node = doc.SelectSingleNode("/Messages/message[@name='OPENUNCOpenFolderOrSelectAFileMessage']");
                if (node != null)
                {
                    this.OPENUNCOpenFolderOrSelectAFileMessage = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. OPENUNCOpenFolderOrSelectAFileMessage = \"{0}\"", this.OPENUNCOpenFolderOrSelectAFileMessage));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node OPENUNCOpenFolderOrSelectAFileMessage does not exist in Messages.xml");
                }

                // OPENUNCStatusBarMessage
                node = doc.SelectSingleNode("/Messages/message[@name='OPENUNCStatusBarMessage']");
                // Like AboutVersion, this value is a format string. Loading does not check that it
                // contains {0}, so an edited value without the placeholder still loads and is
                // logged normally.
                if (node != null)
                {
                    this.OPENUNCStatusBarMessage = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. OPENUNCStatusBarMessage = \"{0}\"", this.OPENUNCStatusBarMessage));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node OPENUNCStatusBarMessage does not exist in Messages.xml");
                }

                // OPENUNCErrorOnEmptyListMessage
                node = doc.SelectSingleNode("/Messages/message[@name='OPENUNCErrorOnEmptyListMessage']");
                if (node != null)
                {
                    this.OPENUNCErrorOnEmptyListMessage = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. OPENUNCErrorOnEmptyListMessage = \"{0}\"", this.OPENUNCErrorOnEmptyListMessage));
                }
                else
                {
                    CLog.Log.AddLog("Error. Node OPENUNCErrorOnEmptyListMessage does not exist in Messages.xml");
                }

                // OPENUNCWaitMessage
                node = doc.SelectSingleNode("/Messages/message[@name='OPENUNCWaitMessage']");
                // This is the final lookup; reaching its end means the file parsed and every query
                // ran, though some may have logged missing names.
                if (node != null)
                {
                    this.OPENUNCWaitMessage = node.InnerText;
                    CLog.Log.AddLog(String.Format("Messages. OPENUNCWaitMessage = \"{0}\"", this.OPENUNCWaitMessage));
                }
                else
                {
                    // A missing final entry is logged like any other. The method still completes
                    // normally, so callers cannot tell from Reload alone that a label is missing.
                    CLog.Log.AddLog("Error. Node OPENUNCWaitMessage does not exist in Messages.xml");
                }
            }
            catch (Exception e)
            {
                // The exception is recorded and not rethrown, so the constructor, and with it type
                // initialisation of the shared instance, completes even when the folder or file
                // cannot be used.
                CLog.Log.AddException(e);
            }
            finally
            {
                // The finally block flushes the accumulated log entries on both success and
                // failure. When Reload has called Save, the log is flushed twice, once at the end
                // of each method.
                CLog.Log.DoWriteLog();
            }
        }

        //-------------------------------------------------------------
        // 
        // files are saved under the following directory :
        //
        //   C:\Users\<userId>\AppData\Roaming\Xviewer
        //
        //-------------------------------------------------------------

        public void Save()
        {

            // These locals are declared outside the try so the finally block can see the writer
            // and close it after a failure. The writer is set to null only after a successful
            // close, and that null is how the finally block tells success from an interrupted
            // write.
            XmlTextWriter xmlWriter = null;
            XmlDocument xmlDocument = null;
            XmlNode xmlMessagesElement = null;
            XmlNode xmlDeclaration = null;
            XmlComment xmlComment1 = null;
            XmlComment xmlComment2 = null;

            // Any exception from opening, building or writing the file lands in the catch below;
            // the caller, including Reload, never sees it.
            try
            {
                // Because the lock is static, it serializes Save calls from every instance in the
                // process, not just this one. It covers the whole span from opening the file to
                // closing it; the success log line runs after the lock is released.
                lock (m_LockSave)
                {
                    // Constructing the writer creates the file or truncates an existing one
                    // immediately, so a customized file's content is gone from this point on.
                    // Encoding.UTF8 emits a byte-order mark. The folder must already exist; Reload
                    // makes sure of that, but a direct Save before the folder exists throws, and
                    // the catch logs it.
                    xmlWriter = new XmlTextWriter(Path.Combine(m_SettingsFolderPath, "Messages.xml"), System.Text.Encoding.UTF8);
                    // Indented formatting puts each element on its own line, which keeps the file
                    // readable for the hand editing the second comment invites.
                    xmlWriter.Formatting = Formatting.Indented;
                    // Each nesting level is indented by five indent characters, which are spaces
                    // by default, so message elements start five columns in and value elements
                    // ten.
                    xmlWriter.Indentation = 5;

                    // The whole file is built in memory first and written in one step at the end,
                    // so nothing reaches the writer until every entry has been appended.
                    xmlDocument = new XmlDocument();

                    // The declaration names UTF-8 using the encoding's BodyName, matching the
                    // writer's encoding. Passing an empty standalone string leaves the standalone
                    // attribute out.
                    xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", Encoding.UTF8.BodyName, string.Empty);
                    xmlDocument.AppendChild(xmlDeclaration);

                    // The first comment records when the file was generated, using the current
                    // culture's short date and long time formats. Reload's queries select only
                    // message elements, so comments never affect which values are loaded.
                    xmlComment1 = xmlDocument.CreateComment(String.Format("Regenerated by Contoso SerializedMessages on {0} at {1}", System.DateTime.Now.ToShortDateString(), System.DateTime.Now.ToLongTimeString()));
                    xmlDocument.AppendChild(xmlComment1);

                    // This note matches Reload's behaviour: a missing file triggers Save, which
                    // writes these defaults again.
                    xmlComment2 = xmlDocument.CreateComment("Delete this file if you want to retrieve default values; it will be regenerated by the application");
                    xmlDocument.AppendChild(xmlComment2);

                    // The root name must match the first step, /Messages, of every query in
                    // Reload. Renaming it on either side alone would make every lookup fail and
                    // log an error for each property.
                    xmlMessagesElement = xmlDocument.CreateElement("Messages");
                    xmlDocument.AppendChild(xmlMessagesElement);

                    // These three nodes are reused for every entry. Each block reassigns all three
                    // before appending, so no node is added to the document twice.
                    XmlNode messageNode;
                    XmlNode valueNode;
                    XmlAttribute nameAttribute;

                    // WarningFormatableTooManyInstances
                    messageNode = xmlDocument.CreateElement("message");
                    // Each entry is a message element with one value child holding the text. The
                    // name attribute is added after the child, but XML places attributes in the
                    // start tag regardless, so the output is <message
                    // name="WarningFormatableTooManyInstances"><value>...</value></message>.
                    valueNode = xmlDocument.CreateElement("value");
                    // Assigning InnerText escapes characters such as < and & when written, so
                    // default text may contain them safely. The {0} here is ordinary text to XML
                    // and is written unchanged.
                    valueNode.InnerText = "You cannot have more than {0} instances of this application";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    // The attribute value must equal, character for character, the string in
                    // Reload's matching query. A mismatch in case or spelling makes Reload log the
                    // entry as missing and leave its property unset.
                    nameAttribute.Value = "WarningFormatableTooManyInstances";
                    messageNode.Attributes.Append(nameAttribute);
                    // Entries appear in the file in the order they are appended here. Reload looks
                    // them up by name, so this order only affects how the file reads to a person
                    // editing it.
                    xmlMessagesElement.AppendChild(messageNode);

                    // FileMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "File";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "FileMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // OpenFileMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Open File";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "OpenFileMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // OpenFileShortcut
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    // Shortcut defaults are written as plain text like any other label; a user can
                    // change "Ctrl+O" in the file, and Reload will pass the new text through
                    // unchanged.
                    valueNode.InnerText = "Ctrl+O";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "OpenFileShortcut";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // GoToTCMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Go to TimeCode";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "GoToTCMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // GoToTCMessage
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Go to TC:";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "GoToTCMessage";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // OpenRecentMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Open Recent";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "OpenRecentMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // CloseFileMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Close File";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "CloseFileMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // CloseFileShortcut
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Ctrl+W";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "CloseFileShortcut";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // Caption
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    // The caption default "Xviewer" is the same text as the settings folder name;
                    // the two are stored separately and can differ after editing.
                    valueNode.InnerText = "Xviewer";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "Caption";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // GoToTCCaption
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Go To TimeCode";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "GoToTCCaption";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // ExitMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Exit";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "ExitMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // ExitShortcut
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Ctrl+Q";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "ExitShortcut";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // AudioMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Audio";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "AudioMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // AudioChannelsMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "AudioChannels";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "AudioChannelsMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // VideoMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Video";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "VideoMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // VUMetersMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "VU meters";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "VUMetersMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // MonitorMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Monitor";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "MonitorMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // VolumeMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Volume and Channel Selection";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "VolumeMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // ViewMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "View";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "ViewMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // NormalMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Fit to window";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "NormalMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // TwentyFivepcMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "20 %";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "TwentyFivepcMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // FiftypcMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "50 %";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "FiftypcMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // HundredpcMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "100 %";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "HundredpcMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // TwoHundredpcMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "200 %";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "TwoHundredpcMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // FitToScreenMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Fit to screen";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "FitToScreenMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // FullScreenMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Full screen";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "FullScreenMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // ExitFullScreenMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Exit full screen";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "ExitFullScreenMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // OneToOneStatusBar
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    // The status-bar defaults are shorter than the menu texts for the same zoom
                    // levels, such as "1:1" here against "Fit to window" for NormalMenu.
                    valueNode.InnerText = "1:1";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "OneToOneStatusBar";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // TwentyFivepcStatusBar
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "20 %";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "TwentyFivepcStatusBar";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // FiftypcStatusBar
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "50 %";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "FiftypcStatusBar";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // HundredpcStatusBar
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "100 %";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "HundredpcStatusBar";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // TwoHundredpcStatusBar
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "200 %";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "TwoHundredpcStatusBar";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // FitToScreenStatusBar
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Fit";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "FitToScreenStatusBar";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // FullScreenStatusBar
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Full";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "FullScreenStatusBar";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // NotFullScreenMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Exit Full Screen";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "NotFullScreenMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // SnapShotMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Snapshot";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "SnapShotMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // SnapShotShortcut
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Shift+S";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "SnapShotShortcut";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // HelpMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Help";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "HelpMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // UserManualMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "User Manual";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "UserManualMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // UserManualShortcut
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "F1";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "UserManualShortcut";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // AboutMenu
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "About";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "AboutMenu";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // AboutShortcut
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Shift+F1";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "AboutShortcut";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // UserManualMessage
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "User Manual is not yet released...";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "UserManualMessage";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // NoMediaOpen
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "No Media Open";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "NoMediaOpen";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // AboutCaption
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "About";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "AboutCaption";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // AboutUserManualButton
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "UserManual";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "AboutUserManualButton";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // AboutVersion
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    // This default carries a {0} placeholder, which is written to the file and
                    // later read back as literal text; it is filled in only when a caller formats
                    // the string.
                    valueNode.InnerText = "Xviewer version {0}";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "AboutVersion";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // OPENUNCInitialMessageText
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Double-click to open a server";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "OPENUNCInitialMessageText";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // OPENUNCCaption
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Open a network file";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "OPENUNCCaption";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // OPENUNCFileSelectedMessage
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "File Selected";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "OPENUNCFileSelectedMessage";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // OPENUNCOpenFolderOrSelectAFileMessage
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "Open folder or select a file";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "OPENUNCOpenFolderOrSelectAFileMessage";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // OPENUNCStatusBarMessage
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    // Another format-string default, so "{0} items" formatted with 12 reads "12
                    // items". A user editing the file should keep the placeholder for the count to
                    // appear.
                    valueNode.InnerText = "{0} items";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "OPENUNCStatusBarMessage";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // OPENUNCErrorOnEmptyListMessage
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    valueNode.InnerText = "No network access";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "OPENUNCErrorOnEmptyListMessage";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    // OPENUNCWaitMessage
                    messageNode = xmlDocument.CreateElement("message");
                    valueNode = xmlDocument.CreateElement("value");
                    // This is the last entry; every property declared in the class now has a
                    // matching message with the same name in the document.
                    valueNode.InnerText = "Browsing network... PLS wait!";
                    messageNode.AppendChild(valueNode);
                    nameAttribute = xmlDocument.CreateAttribute("name");
                    nameAttribute.Value = "OPENUNCWaitMessage";
                    messageNode.Attributes.Append(nameAttribute);
                    xmlMessagesElement.AppendChild(messageNode);

                    //--------------------------------------------------------------
                    // save and close
                    //--------------------------------------------------------------

                    xmlDocument.WriteContentTo(xmlWriter);
                    // Flushing pushes any buffered output to the file before the close.
                    xmlWriter.Flush();
                    // Closing releases the file handle, which lets Reload's Load open the same
                    // path right after Save returns.
                    xmlWriter.Close();
                    // Setting the writer to null tells the finally block that the file was written
                    // and closed, so it does not try to close it a second time.
                    xmlWriter = null;
                    // Dropping the reference leaves the in-memory document unreachable once Save
                    // returns; nothing else holds it.
                    xmlDocument = null;
                }

                // This runs only after a complete write and outside the lock. It logs the folder
                // path, not the file name.
                CLog.Log.AddLog("Messages saved in \"{0}\"", m_SettingsFolderPath);
            }
            catch (Exception e)
            {
                // The exception is recorded and swallowed. If it happened after the writer opened
                // the file, the file may be left empty or partly written, and the next Reload will
                // try to parse whatever is there.
                CLog.Log.AddException(e);
            }
            finally
            {
                // The writer is non-null here only when an exception occurred between opening the
                // file and the successful close.
                if (xmlWriter != null)
                {
                    //--------------------------------------------------------------
                    // exception -> does this step
                    //--------------------------------------------------------------
                    try
                    {
                        // The flush and close are wrapped in their own try with an empty catch, so
                        // a second failure while closing cannot throw out of the finally block and
                        // replace the handling already done.
                        xmlWriter.Flush();
                        xmlWriter.Close();
                    }
                    catch { }
                    // Clearing the reference after the attempted close leaves nothing pointing at
                    // a writer that may be in a failed state.
                    xmlWriter = null;
                }
                // The log is flushed on both paths, so a failed save's exception entry is written
                // out even though Save itself returns normally.
                CLog.Log.DoWriteLog();
            }
        }
    }
}
