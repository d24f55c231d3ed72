/*
 * Checks ProcessStatusToColorConverter, which turns a ProcessStatus into a
 * System.Windows.Media.Color: RUNNING is expected to give white and EXITED red. Each fixture
 * builds a new converter in Given, converts one status in When, and checks first that the result
 * is a Color and then its value.
 */
using System.Windows.Media;
using MultiCameraReview.Controls.Convertor;
using MultiCameraReview.DataModel.Monitoring;
using NUnit.Framework;

namespace MultiCameraReview.Test.Monitoring
{
    public class GivenNewProcessStatusToColorConverter : GivenWhenThen
    {
        #region public properties
        public ProcessStatusToColorConverter Converter { get; set; }
        #endregion

        #region public methods
        public override void Given()
        {
            Converter = new ProcessStatusToColorConverter();
        }
        #endregion

        #region Specifications
        [TestFixture]
        public class WhenIPassRunningStatus : GivenNewProcessStatusToColorConverter
        {
            #region private fields
            private object result;
            #endregion
            #region public methods
            public override void When()
            {
                // Only the status is supplied; target type, parameter and culture are null.
                result = Converter.Convert(ProcessStatus.RUNNING, null, null, null);
            }
            #endregion
            #region Tests
            [Test]
            public void ThenConverterShouldReturnColor()
            {
                Assert.IsTrue(result is Color);
            }

            [Test]
            public void ThenConverterShouldReturnWhiteColor()
            {
                // The unboxing cast needs the result to be a boxed Color, as the test above
                // checks; Color's == compares color values, not references.
                Assert.IsTrue((Color)result == Colors.White);
            }
            #endregion
        }

        [TestFixture]
        public class WhenIPassOtherThanRunningStatus : GivenNewProcessStatusToColorConverter
        {
            #region private fields
            private object result;
            #endregion
            #region public methods
            public override void When()
            {
                // Only EXITED is converted here, so this fixture fixes red for that status alone.
                result = Converter.Convert(ProcessStatus.EXITED, null, null, null);
            }
            #endregion
            #region Tests
            [Test]
            public void ThenConverterShouldReturnColor()
            {
                Assert.IsTrue(result is Color);
            }

            [Test]
            public void ThenConverterShouldReturnRedColor()
            {
                // Red marks this non-running case, against white for RUNNING.
                Assert.IsTrue((Color)result == Colors.Red);
            }
            #endregion
        }
        #endregion  
    }
}
