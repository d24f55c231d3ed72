using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lib.Base.Utils
{
    /// <summary>
    /// Binary form of [Serializable] objects, as kept in files.
    /// </summary>
    public static class BinarySerializer
    {
        public static byte[] Serialize(object value)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return stream.ToArray();
            }
        }

        public static object Deserialize(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
