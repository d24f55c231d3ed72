/*
 * Checks FrameRateToColorConverter, which maps a measured frame rate and its video standard to a
 * FrameRateStatus value rather than a color. Each nested fixture builds a new converter through
 * Given, passes a values array of rate and FrameRate in When, and asserts the status: for PAL, 25
 * gives Valid, 23 Warning and 0 Error; for NTSC, 30 gives Valid, 26 Warning and 2 Error. A null
 * values array is expected to give None instead of throwing.
 */
using MultiCameraReview.Controls.Convertor;
using Lib.Common.Enum;
using NUnit.Framework;

namespace MultiCameraReview.Test.Monitoring
{
    public class GivenNewFramRateToColorConverter : GivenWhenThen
    {
        #region public properties
        public FrameRateToColorConverter Converter { get; set; }
        #endregion
        #region public methods
        public override void Given()
        {
            Converter = new FrameRateToColorConverter();
        }
        #endregion

        #region Specifications

        [TestFixture]
        public class WhenIPassHighPALFrameRate : GivenNewFramRateToColorConverter
        {
            #region private fields
            private object _result;
            #endregion

            #region public methods
            public override void When()
            {
                // The array holds the rate first and the standard second; the other three
                // arguments are null, so the result can depend only on these two values.
                _result = Converter.Convert(new object[] { 25, FrameRate.PAL }, null, null, null);
            }
            #endregion

            #region Tests
            [Test]
            public void ThenConverterShouldReturnColor()
            {
                // Despite the test's name, this checks that the boxed result is a FrameRateStatus,
                // which the casts in the other fixtures rely on.
                Assert.IsTrue(_result is FrameRateStatus);
            }
            public void ThenConverterShouldReturnValid()
            {
                Assert.IsTrue((FrameRateStatus)_result == FrameRateStatus.Valid);
            }

            #endregion
        }

        [TestFixture]
        public class WhenIPassMediumPALFrameRate : GivenNewFramRateToColorConverter
        {
            #region private fields
            private object _result;
            #endregion

            #region public methods
            public override void When()
            {
                // 23 sits just below the PAL rate that tests as Valid; only these sampled points
                // are fixed, not the exact band limits.
                _result = Converter.Convert(new object[] { 23, FrameRate.PAL }, null, null, null);
            }
            #endregion

            #region Tests

            [Test]
            public void ThenConverterShouldReturnWarning()
            {
                Assert.IsTrue((FrameRateStatus)_result == FrameRateStatus.Warning);
            }

            #endregion
        }

        [TestFixture]
        public class WhenIPasseLowPALFrameRate : GivenNewFramRateToColorConverter
        {
            #region private fields
            private object _result;
            #endregion

            #region public methods
            public override void When()
            {
                // Zero frames per second is the lowest PAL case and must map to Error.
                _result = Converter.Convert(new object[] { 0, FrameRate.PAL }, null, null, null);
            }
            #endregion

            #region Tests

            [Test]
            public void ThenConverterShouldReturnError()
            {
                Assert.IsTrue((FrameRateStatus)_result == FrameRateStatus.Error);
            }

            #endregion
        }

        [TestFixture]
        public class WhenIPassHighNTSCFrameRate : GivenNewFramRateToColorConverter
        {
            #region private fields
            private object _result;
            #endregion

            #region public methods
            public override void When()
            {
                // NTSC is checked with its own values: 30 is Valid here, while the PAL fixtures
                // use 25.
                _result = Converter.Convert(new object[] { 30, FrameRate.NTSC }, null, null, null);
            }
            #endregion

            #region Tests

            [Test]
            public void ThenConverterShouldReturnValid()
            {
                Assert.IsTrue((FrameRateStatus)_result == FrameRateStatus.Valid);
            }

            #endregion
        }

        [TestFixture]
        public class WhenIPassMediumNTSCFrameRate : GivenNewFramRateToColorConverter
        {
            #region private fields
            private object _result;
            #endregion

            #region public methods
            public override void When()
            {
                // 26 is above the PAL Valid sample yet only a Warning under NTSC, so the converter
                // must read the standard, not just the rate.
                _result = Converter.Convert(new object[] { 26, FrameRate.NTSC }, null, null, null);
            }
            #endregion

            #region Tests

            [Test]
            public void ThenConverterShouldReturnWarning()
            {
                Assert.IsTrue((FrameRateStatus)_result == FrameRateStatus.Warning);
            }

            #endregion
        }

        [TestFixture]
        public class WhenIPassLowNTSCFrameRate : GivenNewFramRateToColorConverter
        {
            #region private fields
            private object _result;
            #endregion

            #region public methods
            public override void When()
            {
                // Using 2 rather than 0 shows that a low but nonzero NTSC rate already counts as
                // Error.
                _result = Converter.Convert(new object[] { 2, FrameRate.NTSC }, null, null, null);
            }
            #endregion

            #region Tests

            [Test]
            public void ThenConverterShoudlReturnError()
            {
                Assert.IsTrue((FrameRateStatus)_result == FrameRateStatus.Error);
            }

            #endregion
        }

        [TestFixture]
        public class WhenIPassBadValueToConverter : GivenNewFramRateToColorConverter
        {
            #region private fields
            private object _result;
            #endregion

            #region public methods
            public override void When()
            {
                // A null values array exercises the bad-input path.
                _result = Converter.Convert(null, null, null, null);
            }
            #endregion

            #region Tests

            [Test]
            public void ThenConverterShouldReturnTNone()
            {
                // The converter is expected to return None rather than throw; the unboxing cast
                // would throw if the result were not a FrameRateStatus.
                Assert.IsTrue((FrameRateStatus)_result == FrameRateStatus.None);
            }

            #endregion
        }
        #endregion
    }
}
