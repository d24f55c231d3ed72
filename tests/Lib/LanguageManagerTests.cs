using System;
using System.IO;
using System.Windows.Data;
using Lib.Dictionary;
using NUnit.Framework;

namespace Tests.Lib
{
    /// <summary>
    /// LanguageManager holds XmlDataProvider/FrameworkElement fields (PresentationFramework), so the
    /// class does not load under Mono: compiled, run only where WPF exists.
    /// </summary>
    [TestFixture, Category("NeedsWpf")]
    public class LanguageManagerTests
    {
        private const string Folder = "LanguageManagerTests";

        [Test]
        public void GetLanguageValue_ReadsKeyOfModuleFromLanguageFile()
        {
            var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Folder);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Language.en-US.xml"),
                "<LangSettings><Module Name=\"Other\"><Title>Wrong</Title></Module>" +
                "<Module Name=\"Main\"><Title>Replay</Title><Clip>Clip</Clip></Module></LangSettings>");
            var manager = new LanguageManager(new XmlDataProvider(), "en-US");

            manager.LoadLanguageFromFile(Folder);

            Assert.AreEqual("Replay", manager.GetLanguageValue("Main", "Title"));
            Assert.IsNull(manager.GetLanguageValue("Main", "Missing"));
            Assert.IsNull(manager.GetLanguageValue("Missing", "Title"));
        }
    }
}
