using System;

namespace Lib.Base
{
    public static class TypeActivator
    {
        /// <summary>
        /// Creates a T through the public constructor that takes these arguments.
        /// </summary>
        public static T CreateInstance<T>(params object[] args)
        {
            return (T)Activator.CreateInstance(typeof(T), args);
        }
    }
}
