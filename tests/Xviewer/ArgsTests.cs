using System.IO;
using NUnit.Framework;
using Xviewer.CommandLine;

namespace Tests.Xviewer
{
    /// <summary>Xviewer's command line: the media to open first, then /goto:HH:MM:SS:FF or /l (live).</summary>
    [TestFixture]
    public class ArgsTests
    {
        private string _media;

        [SetUp]
        public void Reset()
        {
            // Relative: on Linux an absolute path starts with '/', which the parser takes for an option.
            _media = "args-" + Path.GetRandomFileName() + ".mxf";
            File.WriteAllText(_media, "");
            Args.FileName = Args.GoToTC = string.Empty;
            Args.Live = false;
        }

        [TearDown]
        public void DeleteMedia()
        {
            File.Delete(_media);
        }

        [Test]
        public void FileAndGoToTimecodeAreTaken()
        {
            Args.ParseCommandLine(new[] { _media, "/goto:10:00:00:05." });
            Assert.AreEqual(_media, Args.FileName);
            Assert.AreEqual("10:00:00:05", Args.GoToTC);
            Assert.IsFalse(Args.Live);
        }

        [Test]
        public void LiveAfterGoToClearsTheTimecode()
        {
            Args.ParseCommandLine(new[] { _media, "/g:10:00:00:05", "/l" });
            Assert.AreEqual("", Args.GoToTC);
            Assert.IsTrue(Args.Live);
        }

        [Test]
        public void BadArgumentsAreIgnored()
        {
            Args.ParseCommandLine(new[] { _media + ".missing", "/goto:1:00", "/x" });
            Assert.AreEqual("", Args.FileName);
            Assert.AreEqual("", Args.GoToTC);
            Args.ParseCommandLine(new[] { "/l" });
            Assert.AreEqual("", Args.FileName);
            Assert.IsFalse(Args.Live);
        }
    }
}
