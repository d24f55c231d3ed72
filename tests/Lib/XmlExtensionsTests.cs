using System.Collections.Generic;
using Lib.Base.Extensions;
using NUnit.Framework;

namespace Tests.Lib
{
    [TestFixture]
    public class XmlExtensionsTests
    {
        public class Session
        {
            public string Name { get; set; }

            public List<int> Pages { get; set; }
        }

        [Test]
        public void ToXml_IsReadBackByToObjectFromXml()
        {
            var session = new Session { Name = "Replay ü", Pages = new List<int> { 1, 3 } };

            var copy = session.ToXml().ToObjectFromXml<Session>();

            Assert.AreEqual("Replay ü", copy.Name);
            CollectionAssert.AreEqual(new[] { 1, 3 }, copy.Pages);
        }
    }
}
