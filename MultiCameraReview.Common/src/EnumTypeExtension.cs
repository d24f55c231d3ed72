namespace MultiCameraReview.Common
{
    using System;
    using System.Collections.Generic;

    using MultiCameraReview.Core;

    /// <summary>
    /// 枚举拼接.
    /// </summary>
    public static class EnumTypeExtension
    {
        /// <summary>
        /// The enum to source.
        /// </summary>
        /// <param name="_enum">
        /// The _enum.
        /// </param>
        /// <typeparam name="T">
        /// </typeparam>
        /// <returns>
        /// The <see cref="ThreadSafeObservableCollection"/>.
        /// </returns>
        public static ThreadSafeObservableCollection<T> EnumToSource<T>(this Enum _enum)
        {
            return new ThreadSafeObservableCollection<T>(_enum.EnumToList<T>());
        }

        /// <summary>
        /// The enum to list.
        /// </summary>
        /// <param name="_enum">
        /// The _enum.
        /// </param>
        /// <typeparam name="T">
        /// </typeparam>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public static List<T> EnumToList<T>(this Enum _enum)
        {
            var list = new List<T>();
            var arr = Enum.GetValues(_enum.GetType());

            foreach (var item in arr)
            {
                // Members with negative values are skipped. The cast to int requires an int-backed
                // enum; any other underlying type throws here.
                if ((int)item > -1)
                {
                    list.Add((T)item);
                }
            }

            // Only clears the temporary array; the list built above is unaffected.
            Array.Clear(arr, 0, arr.Length);
            return list;
        }
    }
}
