using NUnit.Framework;

namespace MultiCameraReview.Test
{
    /// <summary>
    /// UnittestのGiven When Thenの基礎を定義したクラス
    /// </summary>
    [TestFixture]
    public abstract class GivenWhenThen
    {
        /// <summary>
        /// Given, Whenの順に実行する
        /// </summary>
        [TestFixtureSetUp]
        public void Initialize()
        {
            // Runs once per fixture: Given sets up state before When acts, and the tests then
            // check the result.
            Given();
            When();
        }

        /// <summary>
        /// La préparation des Unit testを行う. 初期状態の設定
        /// </summary>
        public virtual void Given()
        {

        }

        /// <summary>
        /// 実装をテストする
        /// </summary>
        public virtual void When()
        {

        }
    }
}
