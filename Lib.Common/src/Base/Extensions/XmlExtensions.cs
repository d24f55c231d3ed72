using Lib.Base.Xml;

namespace Lib.Base.Extensions
{
    public static class XmlExtensions
    {
        /// <summary>
        /// The object as XML (XmlSerializer of T); ToObjectFromXml reads it back.
        /// </summary>
        public static string ToXml<T>(this T value)
        {
            return XmlSerializeHelper.Serialize(value, typeof(T));
        }

        public static T ToObjectFromXml<T>(this string xml)
        {
            return (T)XmlSerializeHelper.Deserialize(xml, typeof(T));
        }
    }
}
