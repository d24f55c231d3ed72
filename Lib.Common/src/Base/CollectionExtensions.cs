using System;
using System.Collections.Generic;
using System.Linq;

namespace Lib.Base
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Removes every item that matches, one Remove each (so an observable collection tells
        /// its views), and returns how many went.
        /// </summary>
        public static int RemoveAll<T>(this ICollection<T> collection, Func<T, bool> match)
        {
            var items = collection.Where(match).ToList();
            foreach (var item in items)
            {
                collection.Remove(item);
            }
            return items.Count;
        }
    }
}
