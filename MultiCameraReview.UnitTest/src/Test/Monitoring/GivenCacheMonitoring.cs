/*
 * Tests CacheMonitoring against a new instance built in Given after the shared unit-test
 * environment is initialized. Each nested class inherits Given, overrides When to make one call,
 * and asserts in its Test methods, mostly by reading the messages the test messenger recorded. The
 * scenarios cover sending monitoring data, turning cache folder names into server IPs (with an
 * error suffix for names that fail to parse), and a full monitoring pass that fills disk,
 * cache-size and per-server figures.
 */
using System.Linq;
using MultiCameraReview.Controls.Monitoring;
using MultiCameraReview.DataModel.Message.Monitoring;
using MultiCameraReview.UnitTest.Infrastructure;
using NUnit.Framework;

namespace MultiCameraReview.Test.Monitoring
{
    public class GivenCacheMonitoring : GivenWhenThen
    {
        #region public properties
        public CacheMonitoring CacheMonitoringInstance { get; set; }
        #endregion

        #region public methods
        public override void Given()
        {
            // Runs before CacheMonitoring is created, so the messenger whose SentMessages the
            // tests read is set up before the instance sends anything.
            UnitTestContext.InitializeTestEnvironment();
            CacheMonitoringInstance = new CacheMonitoring();
        }
        #endregion

        #region Specifications
        public class WhenSendMonitoringInfos : GivenCacheMonitoring
        {
            #region public methods
            public override void When()
            {
                // A default-constructed DiskCacheMonitoringInfo is enough because the test checks
                // only the type of the sent message, not its contents.
                CacheMonitoringInstance.SendMonitoringInfos(new DataModel.Monitoring.DiskCacheMonitoringInfo());
            }
            #endregion
            #region Tests
            [Test]
            public void ThenDiskCacheInfoMessageShouldBeSent()
            {
                // Exists passes if at least one recorded message is a DiskCacheInfoMessage; it
                // checks neither how many were sent nor what they hold.
                Assert.IsTrue(UnitTestContext.MessengerInstance.SentMessages.Exists(o => o is DiskCacheInfoMessage));
            }
            #endregion
        }

        public class WhenGetServerIpFromFolderNameWithInvalidFolderName : GivenCacheMonitoring
        {
            #region private fields
            private string result;
            #endregion
            #region public methods
            public override void When()
            {
                result = CacheMonitoringInstance.GetServerIpFromFolderName("TEST");
            }
            #endregion
            #region Tests
            [Test]
            public void ThenErrorMessageShouldBeAddedAfterFolderName()
            {
                // On failure the folder name comes back unchanged with "[Error when parsing ip]"
                // appended, so "TEST" becomes "TEST[Error when parsing ip]".
                Assert.AreEqual("TEST[Error when parsing ip]",result);
            }
            #endregion
        }

        public class WhenDoCacheMonitoring : GivenCacheMonitoring
        {
            #region public methods
            public override void When()
            {
                CacheMonitoringInstance.DoCacheMonitoring(@"C:\cache");
            }

            #endregion

            #region Tests

            [Test]
            public void ThenDiskCacheInfoMessageShouldBeSent()
            {
                Assert.IsTrue(UnitTestContext.MessengerInstance.SentMessages.Exists(o => o is DiskCacheInfoMessage));
            }

            [Test]
            public void ThenCacheDiskMonitoringInfoShouldBeFilled()
            {
                Assert.IsTrue(UnitTestContext.MessengerInstance.SentMessages.Exists(o => o is DiskCacheInfoMessage));
                // The assertion above already fails when no such message exists, so the null check
                // only guards the cast.
                var msg = UnitTestContext.MessengerInstance.SentMessages.FirstOrDefault(o => o is DiskCacheInfoMessage) as DiskCacheInfoMessage;
                if (msg == null)
                    return;

                    Assert.AreEqual(@"C:\cache", msg.ChangedMonitoringInfo.CachePath);
                    // Expects total 1024^3 = 1,073,741,824 and free 1024^2 = 1,048,576, so the
                    // used-space check requires 1,072,693,248.
                    Assert.AreEqual(1024 * 1024 * 1024, msg.ChangedMonitoringInfo.TotalDiskSize.Value);
                    Assert.AreEqual(1024 * 1024, msg.ChangedMonitoringInfo.TotalDiskFreeSpace.Value);
                    Assert.AreEqual(msg.ChangedMonitoringInfo.TotalDiskSize.Value -msg.ChangedMonitoringInfo.TotalDiskFreeSpace.Value, msg.ChangedMonitoringInfo.TotalDiskUsedSpace.Value);
                    // Cache sizes are checked as sums of per-server TotalSize values, and the
                    // total as past plus live, so these checks hold for any number of entries.
                    Assert.AreEqual(msg.ChangedMonitoringInfo.ServerLiveCacheMonitoringInfos.Sum(i => i.TotalSize.Value), msg.ChangedMonitoringInfo.LiveCacheSize.Value);
                    Assert.AreEqual(msg.ChangedMonitoringInfo.ServerPastCacheMonitoringInfos.Sum(i => i.TotalSize.Value), msg.ChangedMonitoringInfo.PastCacheSize.Value);
                    Assert.AreEqual(msg.ChangedMonitoringInfo.PastCacheSize.Value + msg.ChangedMonitoringInfo.LiveCacheSize.Value, msg.ChangedMonitoringInfo.TotalCacheSize.Value);
                    // Entries are checked by position, so these lines depend on listing order; a
                    // non-numeric name and a numeric one that still fails both keep their text
                    // plus the error suffix.
                    Assert.AreEqual("TestDirA[Error when parsing ip]", msg.ChangedMonitoringInfo.ServerLiveCacheMonitoringInfos[0].ServerIp);
                    Assert.AreEqual("10.129.151.6", msg.ChangedMonitoringInfo.ServerLiveCacheMonitoringInfos[1].ServerIp);
                    Assert.AreEqual("2207744266[Error when parsing ip]", msg.ChangedMonitoringInfo.ServerLiveCacheMonitoringInfos[2].ServerIp);
                    Assert.AreEqual("10.129.151.21", msg.ChangedMonitoringInfo.ServerLiveCacheMonitoringInfos[3].ServerIp);
                    foreach (var cacheMonitoringInfo in msg.ChangedMonitoringInfo.ServerLiveCacheMonitoringInfos)
                    {
                        // Each server name is its ServerIp text followed by "MappedIp", error
                        // suffix included, e.g. "TestDirA[Error when parsing ip]MappedIp".
                        Assert.AreEqual(string.Format("{0}MappedIp", cacheMonitoringInfo.ServerIp), cacheMonitoringInfo.ServerName);
                        Assert.AreEqual(1000, cacheMonitoringInfo.TotalSize.Value);
                        Assert.AreEqual(3, cacheMonitoringInfo.BlockCount);
                    }
            }
            #endregion
        }

        public class WhenGetServerIpFromFolderNameWithValidFolderName : GivenCacheMonitoring
        {
            #region private fields
            private string result;
            #endregion
            #region public methods
            public override void When()
            {
                result = CacheMonitoringInstance.GetServerIpFromFolderName("110592266"); 
            }
            #endregion
            #region Tests
            [Test]
            public void ThenIpShouldBeDecoded()
            {
                // A numeric folder name is expected to become a dotted IP string instead of
                // getting the error suffix.
                Assert.AreEqual("10.129.151.6", result);
            }
            #endregion
        }
        #endregion
    }
}
