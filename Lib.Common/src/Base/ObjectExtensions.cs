using System;
using System.Globalization;
using Lib.Base.Utils;

namespace Lib.Base
{
    public static class ObjectExtensions
    {
        public static bool ToBoolean(this object value)
        {
            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        public static long ToInt64(this object value)
        {
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public static double ToDouble(this object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The object (of a [Serializable] type) in binary form; ToObject reads it back.
        /// </summary>
        public static byte[] ToBytes(this object value)
        {
            return BinarySerializer.Serialize(value);
        }

        public static T ToObject<T>(this byte[] bytes)
        {
            return (T)BinarySerializer.Deserialize(bytes);
        }
    }
}
