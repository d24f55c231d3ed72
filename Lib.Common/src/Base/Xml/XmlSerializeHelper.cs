using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Lib.Base.Xml
{
    /// <summary>
    /// XmlSerializer round trip of the settings and session files (UTF-8, indented).
    /// </summary>
    public static class XmlSerializeHelper
    {
        public static string Serialize(object value, Type type)
        {
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, settings))
                {
                    new XmlSerializer(type).Serialize(writer, value);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static object Deserialize(string xml, Type type)
        {
            using (var reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
