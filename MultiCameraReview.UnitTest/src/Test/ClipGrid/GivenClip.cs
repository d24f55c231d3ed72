/*
 * Tests for a Clip built from page 1, bank 1, index 1 and channel 'A': how it stores its identity,
 * encodes its position, and derives its drop flag, properties text and duration from SetInfo data.
 * Every scenario first runs the base Given that constructs the clip. Scenario classes then
 * override Given to call SetInfo, and nested When classes read one result into a field that the
 * Then method asserts. The duration cases use the default frame rate: 250 gives 5 seconds and
 * 180000 gives one hour, which is 50 units per second in both.
 */
namespace MultiCameraReview.Test.ClipGrid
{
    using System;
    using MultiCameraReview.Common;
    using Lib.Common.Enum;
    using NUnit.Framework;

    public class GivenClip : GivenWhenThen
    {
        private readonly byte page = 1;

        private readonly byte bank = 1;

        private readonly byte index = 1;

        private readonly char channel = 'A';

        private TORBETOR.MultiReview.Application.Clip _clip;

        public override void Given()
        {
            // Given builds a new clip for every scenario, so SetInfo data from one scenario never
            // carries into another.
            _clip = new TORBETOR.MultiReview.Application.Clip(this.page, this.bank, this.index, this.channel);
        }

        public class WhenCreateClip : GivenClip
        {
            [Test]
            public void ThenPageShouldBeAssigned()
            {
                Assert.AreEqual(page, _clip.Page);
            }

            [Test]
            public void ThenBankShouldBeAssigned()
            {
                Assert.AreEqual(bank, _clip.Bank);
            }

            [Test]
            public void ThenIndexShouldBeAssigned()
            {
                Assert.AreEqual(index, _clip.Index);
            }

            [Test]
            public void ThenChannelShouldBeAssigner()
            {
                Assert.AreEqual(channel, _clip.Channel);
            }
        }

        public class WhenGetPos : GivenClip
        {
            private uint _returnedPosition;

            /// <summary>
            /// Expected for page 1, bank 1 and index 1. Because the three inputs are equal, this
            /// case cannot reveal which part of 111 comes from which field.
            /// </summary>
            private uint expectedPosition = 111;

            public override void When()
            {
                _returnedPosition = this._clip.GetPos();
            }

            [Test]
            public void ThenShouldReturnCorrectFormat()
            {
                Assert.AreEqual(expectedPosition, _returnedPosition);
            }
        }

        public class GivenNtscDropClip : GivenClip
        {
            private string name = "clipName";
            private uint duration = 1;
            /// <summary>
            /// An NTSC frame rate is what makes IsDrop expected to return true here.
            /// </summary>
            private FrameRate frameRate = FrameRate.NTSC;

            public override void Given()
            {
                base.Given();
                _clip.SetInfo(name, duration, frameRate);
            }

            public class WhenGetIsDrop : GivenNtscDropClip
            {
                bool _isDropResult;

                public override void When()
                {
                    _isDropResult = _clip.IsDrop();
                }

                [Test]
                public void ThenShouldReturnTrue()
                {
                    Assert.IsTrue(_isDropResult);
                }
            }
        }

        public class GivenEmptyClip : GivenClip
        {
            private string name = "clipName";
            /// <summary>
            /// Left at 0. A zero duration makes the clip count as empty, giving the properties text
            /// "Empty Clip" and a zero TimeSpan even though a name is set.
            /// </summary>
            private ulong duration;
            private FrameRate frameRate = FrameRate.NTSC;

            public override void Given()
            {
                base.Given();
                _clip.SetInfo(name, duration, frameRate);
            }

            public class WhenGetProperties : GivenEmptyClip
            {
                string _propertiesResult;

                public override void When()
                {
                    _propertiesResult = _clip.Properties;
                }

                [Test]
                public void ThenShouldReturnEmptyClip()
                {
                    StringAssert.AreEqualIgnoringCase("Empty Clip", _propertiesResult);
                }
            }

            public class WhenGetDuration : GivenEmptyClip
            {
                TimeSpan _timeSpan;

                public override void When()
                {
                    _timeSpan = _clip.GetDuration();
                }

                [Test]
                public void ThenShouldReturnTimeSpanZero()
                {
                    Assert.AreEqual(TimeSpan.Zero, _timeSpan);
                }
            }
        }

        public class GivenNonEmptyClip : GivenClip
        {
            private string name = "clipName";
            private ulong duration = 1;
            private FrameRate frameRate = FrameRate.NTSC;

            public override void Given()
            {
                base.Given();
                _clip.SetInfo(name, duration, frameRate);
            }

            public class WhenGetProperties : GivenNonEmptyClip
            {
                string _propertiesResult;

                public override void When()
                {
                    _propertiesResult = _clip.Properties;
                }

                [Test]
                public void ThenShouldReturnEmptyClip()
                {
                    // The properties text is the name, a newline, then the duration string. A
                    // duration of 1 at NTSC is under a second, so it is expected to show as 00:00.
                    StringAssert.AreEqualIgnoringCase("clipName\n00:00", _propertiesResult);
                }
            }
        }

        public class GivenPalClipWithDuration250 : GivenNonEmptyClip
        {
            private string name = "clipName";
            private ulong duration = 250;
            /// <summary>
            /// Left at default(FrameRate), which the class name treats as PAL.
            /// </summary>
            private FrameRate frameRate;

            public override void Given()
            {
                // base.Given runs first and already calls SetInfo with an NTSC duration of 1. This
                // second SetInfo overwrites that, so the clip ends up with duration 250 and the
                // default frame rate.
                base.Given();
                _clip.SetInfo(name, duration, frameRate);
            }

            public class WhenGetDuration : GivenPalClipWithDuration250
            {
                TimeSpan _timeSpan;

                readonly TimeSpan _expectedTimeSpan = new TimeSpan(0, 0, 0, 5);

                public override void When()
                {
                    _timeSpan = _clip.GetDuration();
                }

                [Test]
                public void ThenShouldReturnTimeSpan5Seconds()
                {
                    Assert.AreEqual(_expectedTimeSpan, _timeSpan);
                }
            }

            public class WhenGetDurationAsString : GivenPalClipWithDuration250
            {
                string _result;

                /// <summary>
                /// Under an hour the string is expected as minutes:seconds with two digits each.
                /// 250 at 50 per second is 5 s, shown as 00:05.
                /// </summary>
                string expected = "00:05";

                public override void When()
                {
                    _result = _clip.GetDurationAsString();
                }

                [Test]
                public void ThenShouldReturn5SecondsFormatted()
                {
                    Assert.AreEqual(expected, _result);
                }
            }
        }

        public class GivenPalClipWithDuration180000 : GivenNonEmptyClip
        {
            private string name = "clipName";
            private ulong duration = 180000;
            private FrameRate frameRate;

            public override void Given()
            {
                base.Given();
                _clip.SetInfo(name, duration, frameRate);
            }

            public class WhenGetDurationAsString : GivenPalClipWithDuration180000
            {
                string _result;

                /// <summary>
                /// At one hour the format gains an hours field: 180000 / 50 = 3600 s, shown as
                /// 01:00:00.
                /// </summary>
                string expected = "01:00:00";

                public override void When()
                {
                    _result = _clip.GetDurationAsString();
                }

                [Test]
                public void ThenShouldReturn1HourFormatted()
                {
                    Assert.AreEqual(expected, _result);
                }
            }
        }

        public class WhenSetInfoWithEmptyName : GivenClip
        {
            private ulong duration = 1;
            private FrameRate frameRate = FrameRate.NTSC;

            /// <summary>
            /// Never assigned, so it stays null. The tests check that SetInfo stores a null name
            /// as-is while still setting frame rate and duration.
            /// </summary>
            private readonly string _name;

            public override void When()
            {
                _clip.SetInfo(_name, duration, frameRate);
            }

            [Test]
            public void ThenNameShouldBeNull()
            {
                Assert.AreEqual(_name, _clip.Name);
            }

            [Test]
            public void ThenFrameRateShouldBeSet()
            {
                Assert.AreEqual(frameRate, _clip.FrameRate);
            }

            [Test]
            public void ThenDurationShouldBeSet()
            {
                Assert.AreEqual(duration, _clip.Duration);
            }
        }

        public class WhenSetInfoWithName : GivenClip
        {
            private string name = "clipName";
            private ulong duration = 1;
            private FrameRate frameRate = FrameRate.NTSC;

            public override void When()
            {
                _clip.SetInfo(name, duration, frameRate);
            }

            [Test]
            public void ThenNameShouldBeNull()
            {
                Assert.AreEqual(name, _clip.Name);
            }

            [Test]
            public void ThenFrameRateShouldBeSet()
            {
                Assert.AreEqual(frameRate, _clip.FrameRate);
            }

            [Test]
            public void ThenDurationShouldBeSet()
            {
                Assert.AreEqual(duration, _clip.Duration);
            }
        }
    }
}
