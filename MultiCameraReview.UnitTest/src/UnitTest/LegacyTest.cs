/*
 * Groups legacy NUnit fixtures as nested classes, each tagged with the Legacy category. The
 * recorder cache and camera configuration fixtures create their target once in fixture setup. Each
 * test fills that target with generated data, then checks the size of a derived list against a
 * count that the data fixes. The serialization fixture turns a KeyValue into a string, reads it
 * back and compares the fields.
 */
using System;
using System.Reflection;
using MultiCameraReview.Core.Core;
using NUnit.Framework;

using MultiCameraReview.Common;
using System.Collections.Generic;

namespace MultiCameraReview.UnitTest
{
    /// <summary>
    /// 継承したUnit test用
    /// </summary>
    public class LegacyTest
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public LegacyTest()
        {

        }

        #region AssionedRecoderCacheTest
        /// <summary>
        /// AssionedRecoderCacheのTestCase!
        /// </summary>
        [CategoryAttribute("Legacy")]
        [TestFixtureAttribute]
        public class AssionedRecoderCacheTestBase
        {
            /// <summary>
            /// テスト対象
            /// </summary>
            private AssionedRecoderCache testCache;

            /// <summary>
            /// テストの初期化
            /// </summary>
            [TestFixtureSetUp]
            public void TestInitialize()
            {
                // Created once for the whole fixture, so every test in this fixture shares the
                // same cache.
                testCache = new AssionedRecoderCache();
            }

            /// <summary>
            /// テストのクリーン
            /// </summary>
            [TestFixtureTearDown]
            public void TestClean()
            {
                // Runs once, after all tests in the fixture have finished.
                testCache.Clear();
            }

            /// <summary>
            /// テストデータを作成する
            /// </summary>
            private void InitializeData()
            {
                // Builds 10 stations (ids 0 to 9), and each station gets the same 16 channel
                // values.
                for (uint stationId = 0; stationId < 10; stationId++)
                {
                    var recoder = new List<int>();
                    // The channel doubles from 1: 1, 2, 4, up to 0x8000. The next value, 0x10000,
                    // fails the check, so each station gets 16 channels.
                    for (int channel = 1; channel < 0xFFFF; channel <<= 1)
                    {
                        recoder.Add(channel);
                    }
                    testCache.Add(stationId, recoder);
                }
            }

            /// <summary>
            /// ToRecorderList関数のテスト
            /// </summary>
            [TestAttribute]
            public void TestToRecorderMethod()
            {
                InitializeData();
                var recorderList = testCache.ToRecorderList();
                Assert.IsNotNull(recorderList);
                // 160 is 10 stations times 16 channels, so the list is expected to hold one entry
                // for each channel added.
                Assert.IsTrue(recorderList.Count == 160);
            }
        }
        #endregion


        #region KeyValueSerializationorTest

        /// <summary>
        /// KeyValueSerializationorTest
        /// </summary>
        [CategoryAttribute("Legacy")]
        [TestFixtureAttribute]
        public class KeyValueSerializationorTest
        {
            /// <summary>
            /// KeyValueSerializationor.ToKeyValueString and KeyValueSerializationor.ToKeyValueObject
            /// </summary>
            [TestCase(1000, "AAAA")]
            [TestCase(1000000000, "$^µù&é§è!çà)-")]
            public void TestKeyValueSerializationor(int timer, string name)
            {
                // The second case uses 1000000000, which still fits in Int32, and a name with
                // punctuation and accented characters, to check that both survive the string form.
                KeyValue keyValue = new KeyValue();
                keyValue.Timer = timer;
                keyValue.Name = name;
                keyValue.MemberType = MemberTypes.Method;
                var serializedString = KeyValueSerializationor.ToKeyValueString<KeyValue>(keyValue);
                KeyValue deserializedKeyValue = null;
                // The result comes back through the out parameter. Setting it to null beforehand
                // is what gives the IsNotNull check its meaning.
                KeyValueSerializationor.ToKeyValueObject<KeyValue>(serializedString, out deserializedKeyValue);
                // MemberType is set, but only Timer and Name are compared after the round trip.
                Assert.IsNotNull(deserializedKeyValue);
                Assert.IsTrue(deserializedKeyValue.Timer == timer);
                Assert.IsTrue(deserializedKeyValue.Name == name);
            }
        }
        #endregion

        #region PlayerConfigurationInfoTest

        /// <summary>
        /// PlayerConfigurationInfoTestBase
        /// </summary>
        [CategoryAttribute("Legacy")]
        [TestFixtureAttribute]
        public class PlayerConfigurationInfoTestBase
        {

            /// <summary>
            /// テスト対象
            /// </summary>
            private CameraConfig_S testCache;

            /// <summary>
            /// テストの初期化
            /// </summary>
            [TestFixtureSetUp]
            public void TestInitialize()
            {
                testCache = new CameraConfig_S();
                // AllocMemory receives the instance by ref. It must run before InitializeData
                // indexes m_Cameras, which needs at least 42 entries.
                StructHelper.AllocMemory(ref testCache);
            }

            /// <summary>
            /// テストのクリーン
            /// </summary>
            [TestFixtureTearDown]
            public void TestClean()
            {
                testCache = null;
            }

            /// <summary>
            /// テストデータを作成する
            /// </summary>
            private void InitializeData()
            {
                // Fills cameras 0 to 41, but only the first 16 are flagged as channels.
                for (int i = 0; i < 42; i++)
                {
                    testCache.m_Cameras[i].m_bChannelInfo = (i < 16) ? true : false;
                    // The channel cycles with i % 12 and the server with i % 6, so cameras i and i
                    // + 12 get the same pair. For example, cameras 0 and 12 both get server 0,
                    // channel 0.
                    testCache.m_Cameras[i].stCameraInfo.m_dwChannelID = i % 12;
                    testCache.m_Cameras[i].stCameraInfo.m_dwServerID = i % 6;
                }
            }

            [TestAttribute]
            public void GetBusketRecordersTest()
            {
                InitializeData();
                var cachedList = testCache.GetBusketRecorders();
                Assert.IsNotNull(cachedList);
                // The 16 flagged cameras hold only 12 distinct server/channel pairs, so the
                // expected 16 matches the number of flagged cameras. The message shows the actual
                // count if the check fails.
                Assert.IsTrue(cachedList.Count == 16, "value is " + cachedList.Count);
            }
        }
        #endregion
    }
}
