using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MultiCameraReview.Core.DragManager.Utilities
{
    public static class TypeUtilities
    {
        /// <summary>
        /// Copies the items into a List of their nearest common base type.
        /// </summary>
        public static IEnumerable CreateDynamicallyTypedList(IEnumerable source)
        {
            var items = source.Cast<object>().ToList();
            var type = GetCommonBaseClass(items.Select(o => o.GetType()));
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            items.ForEach(o => list.Add(o));
            return list;
        }

        private static Type GetCommonBaseClass(IEnumerable<Type> types)
        {
            Type common = null;
            foreach (var type in types)
            {
                common = common ?? type;
                while (!common.IsAssignableFrom(type))
                {
                    common = common.BaseType;
                }
            }
            return common ?? typeof(object);
        }
    }
}
