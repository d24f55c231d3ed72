/*
 * Reflection helpers for enums: read a custom attribute from the field behind an enum value, run
 * an action on every value of an enum type, and list the values whose EnableToSourceAttribute is
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MultiCameraReview.Core.Attributes;

namespace MultiCameraReview.Core.Extentions
{
    public static class EnumExtensions
    {
        public static T GetEnumCustermAttribute<T>(this object em) where T : Attribute
        {
            // The field is found by the value's name, so a combined flags value such as "A, B" or
            // an undefined number has no field and gives default(T), that is null.
            FieldInfo fieldInfo = em.GetType().GetField(em.ToString());
            if (fieldInfo == null)
            {
                return default(T);
            }
            return (T) fieldInfo.GetCustomAttributes(typeof (T), false).FirstOrDefault();
        }


        public static void ValusForeach<T>(this T em, Action<T> doAction)
        {
            if (em.GetType().IsEnum)
            {
                // Nothing runs for a non-enum value; the passed value only selects the type, and
                // each value is visited in Enum.GetValues order.
                foreach (var item in Enum.GetValues(em.GetType()).Cast<T>())
                {
                    doAction(item);
                }
            }
        }

        /// <summary>
        ///     将枚举转成泛型集合
        /// </summary>
        /// <typeparam name="T">泛型对象</typeparam>
        /// <param name="_enum">当前下活动枚举</param>
        /// <returns>泛型可枚举对象集合</returns>
        public static List<T> EnumToList<T>(this Enum _enum)
        {
            Array enumValues = Enum.GetValues(_enum.GetType());
            // Keeps only values marked with EnableToSourceAttribute whose IsEnabled is true;
            // unmarked values are left out.
            var result = enumValues.Cast<object>().Where(value => CanInsert((T) value)).Select(value => (T) value).ToList();
            Array.Clear(enumValues, 0, enumValues.Length);
            return result;
        }

        private static bool CanInsert<T>(T value)
        {
            // 获取枚举值得Enable属性
            var enumSourceAttr = value.GetEnumCustermAttribute<EnableToSourceAttribute>();
            if (enumSourceAttr == null)
            {
                return false;
            }
            return enumSourceAttr.IsEnabled;
        }

        public static T GetCustormAttribute<T>(this Enum em) where T : Attribute
        {
            FieldInfo fieldInfo = em.GetType().GetField(em.ToString());
            if (fieldInfo == null)
            {
                return default(T);
            }
            return (T) fieldInfo.GetCustomAttributes(typeof (T), false).FirstOrDefault();
        }
    }
}
