using NUnit.Framework;

using MultiCameraReview.Common;


namespace MultiCameraReview.Test
{
    /// <summary>
    /// 開発時の調査用
    /// </summary>
    public class DevelopmentTest
    {
        /// <summary>
        /// 開発時の調査用
        /// </summary>
        [TestAttribute]
        [Ignore("Development investigation only")]
        [Category("DEV")]
        public void TestDev()
        {
        }
    }
}
