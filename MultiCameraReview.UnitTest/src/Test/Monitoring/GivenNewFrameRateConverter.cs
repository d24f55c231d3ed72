/*
 * Checks FrameRateToValueConverter, which is expected to return a positive frame rate unchanged as
 * a boxed int but replace a negative one with the string "N/A", so its result type depends on the
 * input.
 */
using MultiCameraReview.Controls.Convertor;
using NUnit.Framework;

namespace MultiCameraReview.Test.Monitoring
{
    public class GivenNewFrameRateConverter : GivenWhenThen
    {
        #region public properties
        public FrameRateToValueConverter Converter { get; set; }
        #endregion

        #region public methods
        public override void Given()
        {
            Converter = new FrameRateToValueConverter();
        }
        #endregion

        #region Specifications
        [TestFixture]
        public class WhenIPassPositiveFrameRate : GivenNewFrameRateConverter
        {
            #region private fields
            private readonly int _positiveValue = 12;
            private object _result;
            #endregion
            #region public methods
            public override void When()
            {
                // Only the value argument matters here; target type, parameter and culture are all
                // null.
                _result = Converter.Convert(_positiveValue, null, null, null);
            }
            #endregion
            #region Tests
            [Test]
            public void ThenConverterShouldReturnSameValue()
            {
                // The (int) unboxing cast throws InvalidCastException unless the result is a boxed
                // int, so it also checks the type.
                Assert.IsTrue((int)_result == _positiveValue);
            }
            #endregion
        }

        [TestFixture]
        public class WhenIPassNegativeFrameRate : GivenNewFrameRateConverter
        {
            #region private fields
            private object _result;
            #endregion
            #region public methods
            public override void When()
            {
                _result = Converter.Convert(-1, null, null, null);
            }
            #endregion
            #region Tests
            [Test]
            public void ThenConverterShouldReturnNotAvailableMessage()
            {
                // A boxed int result would make the (string) cast throw; string == compares
                // contents.
                Assert.IsTrue((string)_result == "N/A");
            }
            #endregion
        }
        #endregion
    }
}
