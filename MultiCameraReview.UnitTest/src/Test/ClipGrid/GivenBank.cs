/*
 * NUnit tests for how a Bank built with arguments (1, 1) exposes its clips and where SetInfo
 * writes clip data. Each nested class inherits Given, so every test starts from a freshly
 * constructed bank. Nested classes that override When make the SetInfo call, and the Then method
 * checks its effect by reading Bank.Clips.
 */
namespace MultiCameraReview.Test.ClipGrid
{
    using System;
    using System.Linq;
    using Lib.Common.Enum;
    using NUnit.Framework;

    public class GivenBank : GivenWhenThen
    {
        private TORBETOR.MultiReview.Application.Bank bank;

        public override void Given()
        {
            bank = new TORBETOR.MultiReview.Application.Bank(1, 1);
        }

        public class WhenCreateBank : GivenBank
        {
            /// <summary>
            /// A new bank is expected to hold 120 clips before any SetInfo call.
            /// </summary>
            private int bankClipCount = 120;

            [Test]
            public void ThenShouldCreateClipList()
            {
                Assert.AreEqual(bankClipCount, bank.Clips.Count());
            }
        }

        public class WhenSetInfo : GivenBank
        {
            private byte row = 1;
            private char camera = 'A';
            private string clipName = "testClip";
            private ulong duration = 100;
            /// <summary>
            /// Left at default(FrameRate), so the test only checks that whatever value is passed
            /// gets stored unchanged.
            /// </summary>
            private FrameRate frameRate;

            public override void When()
            {
                bank.SetInfo(row, camera, clipName, duration, frameRate);
            }

            [Test]
            public void ThenShouldUpdateClip()
            {
                // Row 1 with camera 'A' is expected to land on the first clip, index 0.
                var clip = bank.Clips.ToList()[0];

                Assert.AreEqual(clipName, clip.Name);
                Assert.AreEqual(duration, clip.Duration);
                Assert.AreEqual(frameRate, clip.FrameRate);
            }
        }

        public class WhenSetInfoOnRow0 : GivenBank
        {
            /// <summary>
            /// Left at 0. The test expects this row to land on the clip at index 108, the position
            /// the test name calls row 9.
            /// </summary>
            private byte row;
            private char camera = 'A';
            private string clipName = "testClip";
            private ulong duration = 100;
            private FrameRate frameRate;

            public override void When()
            {
                bank.SetInfo(row, camera, clipName, duration, frameRate);
            }

            [Test]
            public void ThenShouldUpdateClipOnRow9()
            {
                var clip = bank.Clips.ToList()[108];

                Assert.AreEqual(clipName, clip.Name);
                Assert.AreEqual(duration, clip.Duration);
                Assert.AreEqual(frameRate, clip.FrameRate);
            }
        }
    }
}
