using System;
using System.IO;
using MultiCameraReview.Common;
using MultiCameraReview.Core.Core;
using NUnit.Framework;

namespace Tests.Core
{
    [SerializationDescription("Message box settings.")]
    public class MessageSettings
    {
        public int Timer { get; set; }

        public string Name { get; set; }

        public FileAccess Access { get; set; }

        public Version Nested { get; set; }
    }

    public class OtherSettings
    {
        public int Timer { get; set; }
    }

    [TestFixture]
    public class KeyValueSerializationorTests
    {
        [Test]
        public void SimplePropertiesGoToTextAndBack_WithDescriptionAndEnumChoices()
        {
            var text = KeyValueSerializationor.ToKeyValueString(new MessageSettings { Timer = 5, Name = "box", Access = FileAccess.Write, Nested = new Version(1, 2) });
            MessageSettings read;

            StringAssert.Contains(";Message box settings.", text);
            StringAssert.Contains(";Access can set a value in:", text);
            StringAssert.DoesNotContain("Nested", text);
            Assert.IsTrue(text.ToKeyValueObject(out read));
            Assert.AreEqual(5, read.Timer);
            Assert.AreEqual("box", read.Name);
            Assert.AreEqual(FileAccess.Write, read.Access);
        }

        [Test]
        public void TextOfAnotherClassIsRefused()
        {
            var text = KeyValueSerializationor.ToKeyValueString(new OtherSettings { Timer = 5 });
            MessageSettings read;

            Assert.Throws<Exception>(() => text.ToKeyValueObject(out read));
        }
    }
}
