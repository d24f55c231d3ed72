using System;
using System.IO;
using System.Xml;
using NUnit.Framework;
using SerializedMessages;
using SerializedSettings;

namespace Tests.Xviewer
{
    /// <summary>
    /// Settings.xml and Messages.xml of Xviewer, in its folder under the application data (pointed at a
    /// temp folder here, through XDG_CONFIG_HOME, before the classes first load).
    /// </summary>
    [TestFixture]
    public class SettingsAndMessagesTests
    {
        private string _appData;
        private string _oldAppData;

        [OneTimeSetUp]
        public void PointAppDataAtATempFolder()
        {
            _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            _appData = Path.Combine(Path.GetTempPath(), "xviewer-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
        }

        [OneTimeTearDown]
        public void RestoreAppData()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            if (Directory.Exists(_appData))
                Directory.Delete(_appData, true);
        }

        [Test]
        public void SettingsAreWrittenWithDefaultsSavedAndReadBack()
        {
            UserSettings settings = UserSettings.Instance;
            settings.Init();
            Assert.IsTrue(File.Exists(Path.Combine(_appData, "Xviewer", "Settings.xml")));
            Assert.AreEqual(4, settings.MaxNumberInstances);

            settings.MaxNumberInstances = 2;
            settings.TimeCodeKind = "Tod";
            settings.Save();
            settings.MaxNumberInstances = 9;
            settings.TimeCodeKind = "Legacy";
            settings.Reload();

            Assert.AreEqual(2, settings.MaxNumberInstances);
            Assert.AreEqual("Tod", settings.TimeCodeKind);
        }

        [Test]
        public void MessagesAreWrittenWithDefaultsAndAnEditedTextIsReadBack()
        {
            string file = Path.Combine(_appData, "Xviewer", "Messages.xml");
            Messages messages = new Messages();
            Assert.IsTrue(File.Exists(file));
            StringAssert.Contains("{0}", messages.WarningFormatableTooManyInstances);

            var doc = new XmlDocument();
            doc.Load(file);
            doc.SelectSingleNode("/Messages/message[@name='WarningFormatableTooManyInstances']").InnerText = "Au plus {0} viewers";
            doc.Save(file);

            Assert.AreEqual("Au plus {0} viewers", new Messages().WarningFormatableTooManyInstances);
        }
    }
}
