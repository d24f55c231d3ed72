/*
 * General extension helpers: fixed-format timestamps, attribute lookup on an object's runtime
 * type, joining enum names into a string, stripping quotes from paths, calling a public method by
 * name through reflection, reading drag-and-drop data, and copying an object through an XML round
 * trip.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using Lib.Base;
using Lib.Base.Extensions;
using MultiCameraReview.Core.Core;

namespace MultiCameraReview.Core.Extentions
{
    public static class TypeExtensions
    {

        public static string ToLogTime(this DateTime dateTime)
        {
            // Four fractional-second digits follow a space, for log lines.
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss ffff");
        }

        public static string ToIndentiferString(this DateTime dateTime)
        {
            // Digits only, 21 in all with seven for the fraction of a second, so the fixed width
            // makes values sort as text in time order.
            return dateTime.ToString("yyyyMMddHHmmssfffffff");
        }

        public static T GetCustermAttribute<T>(this object @object) where T : Attribute
        {
            // Matches the exact type T only, so an attribute derived from T is not returned;
            // inherited attributes are searched.
            return
                (T)
                    @object.GetType().GetCustomAttributes(true).FirstOrDefault(o => o.GetType() == typeof (T));
        }

        /// <summary>
        /// 获取枚举的值字符集合，用指定的字符串进行分割
        /// </summary>
        /// <remarks>
        /// eg:
        /// "2|5|7".Split('|');
        /// EnumValuesToString(typeof(EnumTest), "|")
        /// </remarks>
        /// <param name="enumType">目标枚举</param>
        /// <param name="spliteChar">字符串分割符号</param>
        /// <returns></returns>
        public static string EnumValuesToString(this Type enumType, string spliteChar)
        {
            if (enumType.IsEnum)
            {
                string values = string.Empty;
                Array enumValues = Enum.GetValues(enumType);
                if (enumValues.Length > 0)
                {
                    // Each item is boxed, so its name is joined rather than its number: a type
                    // with values A and B and "|" gives "A|B|", with a trailing separator. An enum
                    // with no values gives an empty string.
                    values = enumValues
                        .Cast<object>()
                        .Aggregate(values, (current, item) => current + item + spliteChar);
                }
                return values;
            }
            throw new Exception("T MustBe Enum");
        }

        /// <summary>
        /// 修复路径中的错误字母
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns></returns>
        public static string FixPath(this string path)
        {
            // Removes every double-quote character, such as quotes around a pasted path.
            return path.Replace(@"""", "");
        }

        /// <summary>
        ///     通过反射调用方法
        /// </summary>
        /// <param name="obj">调用对象</param>
        /// <param name="methodName">方法名</param>
        /// <param name="params">参数</param>
        public static void Excute(this object obj, string methodName, params object[] @params)
        {
            if (methodName.IsNullOrEmpty())
            {
                return;
            }
            int lenght = @params.Length;
            int index = 0;
            var paramsTypes = new Type[@params.Length];
            while (index <= lenght - 1)
            {
                // The method is chosen by the runtime types of the arguments, so a null argument
                // throws here, and only a public instance method with exactly those parameter
                // types matches; if none does, the call does nothing.
                paramsTypes[index] = @params[index].GetType();
                index++;
            }
            var methodInfo = obj.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public,null
                ,paramsTypes,null);
            if (methodInfo != null)
            {
                try
                {
                    methodInfo.Invoke(obj, @params.ToArray());
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ThrowException(ex, ExceptionType.Normal);
                }
            }
        }

       

        /// <summary>
        ///     获取拖拽对象
        /// </summary>
        /// <typeparam name="T">转型类型</typeparam>
        /// <param name="data">拖拽派发结果</param>
        /// <returns></returns>
        public static T GetData<T>(this IDataObject data)
        {
            return (T) data.GetData(typeof (T));
        }

        public static T MemoryClone<T>(this T t) where T : class, new()
        {
            return t.ToXml().ToObjectFromXml<T>();
        }
    }
}
