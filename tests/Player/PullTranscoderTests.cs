using System;
using System.IO;
using System.Threading;
using NordeNia;
using NUnit.Framework;

namespace Tests.Player
{
    /// <summary>NordeNia's pull transcoder: a queued request delivers its data by callback.</summary>
    [TestFixture]
    public class PullTranscoderTests
    {
        [Test]
        public void QueuedRequestDeliversTheDataOfItsRange()
        {
            string media = Path.Combine(Path.GetTempPath(), "transcode-" + Guid.NewGuid() + ".mxf");
            byte[] content = new byte[20 * 1024];
            new Random(1).NextBytes(content);
            File.WriteAllBytes(media, content);
            string cwd = Environment.CurrentDirectory;
            // TORBETORMediaTool.exe is started from the current folder, as the program expects it.
            Environment.CurrentDirectory = TestContext.CurrentContext.TestDirectory;
            IPullTranscoder transcoder = MainFactory.CreatePullTranscoder();
            try
            {
                MemoryStream received = new MemoryStream();
                int calls = 0;
                object cookie = new object();
                object seenCookie = null;
                TranscodeHandlerDeleg handler = (c, mediaType, index, data, duration) =>
                {
                    seenCookie = c;
                    received.Write(data, 0, data.Length);
                    Interlocked.Increment(ref calls);
                };
                transcoder.Init(MainFactory.CreateMediaDesc(media), handler, cookie, "PullTranscoderTests",
                    MainFactory.CreateTranscodingDesc("bytes", "profile.xml", "<callback>"));

                uint tcIn = uint.Parse(MainFactory.ReadMediaInfo(media).SelectSingleNode("infos/tcin_incl").InnerText);
                // frames 2 and 3 of the media: fields 4 to 8 after its in point
                transcoder.EnqueueTranscodingRequest(new[] { "bytes" }, transcoder.Tc32ToTime(tcIn + 4), transcoder.Tc32ToTime(4));

                for (int i = 0; i < 100 && (calls < 2 || transcoder.TranscodingQueueLength > 0); i++)
                    Thread.Sleep(50);
                Assert.AreEqual(2, calls);
                Assert.AreSame(cookie, seenCookie);
                byte[] expected = new byte[2048];
                Array.Copy(content, 2048, expected, 0, 2048);
                Assert.AreEqual(expected, received.ToArray());
            }
            finally
            {
                transcoder.Close();
                Environment.CurrentDirectory = cwd;
                File.Delete(media);
            }
        }

        [Test]
        public void MediaInfoOfAMissingMediaIsNotTheLastOnesRead()
        {
            string media = Path.Combine(Path.GetTempPath(), "mediainfo-" + Guid.NewGuid() + ".mxf");
            File.WriteAllBytes(media, new byte[4096]);
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = TestContext.CurrentContext.TestDirectory;
            try
            {
                Assert.IsNotNull(MainFactory.ReadMediaInfo(media).SelectSingleNode("infos"));
                Assert.Throws<FileNotFoundException>(() => MainFactory.ReadMediaInfo(media + ".missing"));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                File.Delete(media);
            }
        }
    }
}
