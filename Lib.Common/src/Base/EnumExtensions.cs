using System;

namespace Lib.Base
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The member of T whose value is the given number; a number that names no member gives default(T).
        /// </summary>
        public static T ToExactlyEnum<T>(this object value) where T : struct
        {
            var result = System.Enum.ToObject(typeof(T), value);
            return System.Enum.IsDefined(typeof(T), result) ? (T)result : default(T);
        }

        /// <summary>
        /// The member of T with the given name (case sensitive); an unknown name throws ArgumentException.
        /// </summary>
        public static T ToEnumFromName<T>(this string name) where T : struct
        {
            return (T)System.Enum.Parse(typeof(T), name);
        }
    }
}
