/*
 * Runs an action on each element that passes a predicate. The sequence is copied to an array
 * first, and an array input is used as it is. The matches are then collected before any action
 * runs, so the actions work on a fixed set even if the source changes meanwhile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MultiCameraReview.Common.Extensions
{
    public static class IEnumerableCollectionExtension
    {
        /// <summary>
        /// 遍历ENumerable的线程安全扩展方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="observableCollection"></param>
        /// <param name="actionDo"></param>
        /// <param name="where">Excute codition</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void ForEach<T>(this IEnumerable<T> observableCollection, Action<T> actionDo, Predicate<T> where)
        {
            // Synchronized on a static method locks on the class type, so calls to this ForEach
            // run one at a time across threads, with the actions included.
            var iesArray = observableCollection as T[] ?? observableCollection.ToArray();
            lock (iesArray)
            {
                if (!iesArray.Any()) return;

                var collection = iesArray.Where(p => where(p));
                T[] collectionArray = collection as T[] ?? collection.ToArray();
                if (!collectionArray.Any()) return;

                foreach (var item in collectionArray)
                    actionDo(item);
            }
        }
    }
}
