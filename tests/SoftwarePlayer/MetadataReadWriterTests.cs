using System;
using System.IO;
using System.Threading;
using NUnit.Framework;
using TORBETOR.IPDirector.Logic;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Provider.Helpers;
using Xviewer.Metadata;

namespace Tests.SoftwarePlayer
{
    /// <summary>
    /// The companion metadata XML (*.torbetor.xml) as Xviewer's metadata view saves and reloads it.
    /// </summary>
    [TestFixture]
    public class MetadataReadWriterTests
    {
        private string _media;
        private string _xml;

        [SetUp]
        public void CreateCompanion()
        {
            _media = Path.Combine(Path.GetTempPath(), "meta-" + Guid.NewGuid() + ".mxf");
            MediaToolHelper.GenerateXmlCompanionFile(_media);
            _xml = global::Xviewer.Helper.Generic.GetXmlCompanionPathFromTemp(_media);
        }

        [TearDown]
        public void DeleteCompanion()
        {
            File.Delete(_xml);
        }

        [Test]
        public void SavedMetadataIsReadBack()
        {
            var desc = new MediaDescription { FullPath = _media, Clipname = "goal", LSMID = "012B", VarID = "V7", SessionName = "final", Rating = 4,
                SessionDate = new DateTime(2014, 7, 13), SessionTime = new DateTime(1, 1, 1, 21, 5, 30) };
            desc.Keywords[4] = "replay";
            new MetadataReadWriter().SaveXmlWithLock2(_xml, desc);

            var read = new MediaDescription { FullPath = _media };
            new MetadataReadWriter().ParseXmlWithLock2(_xml, ref read);

            Assert.AreEqual("goal", read.Clipname);
            Assert.AreEqual("012B", read.LSMID);
            Assert.AreEqual("V7", read.VarID);
            Assert.AreEqual("final", read.SessionName);
            Assert.AreEqual(4u, read.Rating);
            Assert.AreEqual("replay", read.Keywords[4]);
            Assert.AreEqual(new DateTime(2014, 7, 13, 21, 5, 30), read.SessionDate);
        }

        [Test]
        public void AFileLockedByAnotherHolderRaisesMetadataLockException()
        {
            using (var holding = new ManualResetEvent(false))
            using (var release = new ManualResetEvent(false))
            {
                var holder = new Thread(() =>
                {
                    using (var locker = new LogicThirdPartyMetadata.CLocker(_xml, LogicThirdPartyMetadata.CLocker.MutexOwnershipPolicy.LeaveIndefinitely, 1000, ""))
                    {
                        locker.Lock();
                        holding.Set();
                        release.WaitOne();
                        locker.Unlock();
                    }
                });
                holder.Start();
                holding.WaitOne();
                try
                {
                    var desc = new MediaDescription { FullPath = _media };
                    Assert.Throws<MetadataLockException>(() => new MetadataReadWriter().ParseXmlWithLock2(_xml, ref desc));
                    Assert.Throws<MetadataLockException>(() => new MetadataReadWriter().SaveXmlWithLock(_xml, desc));
                }
                finally
                {
                    release.Set();
                    holder.Join();
                }
            }
        }
    }
}
