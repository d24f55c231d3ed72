/*
 * Casts an element's DataContext to a requested type.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace MultiCameraReview.Core.Extentions
{
    public static class FrameWorkElementExtension
    {
        /// <summary>
        /// 依据元素的dataContext自动完成转型。
        /// </summary>
        /// <typeparam name="T">注意他是你需要强转的值，即你element.DataContext帮你转的类型</typeparam>
        /// <param name="element">物体</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static T SolveDataContext<T>(this FrameworkElement element)
        {
            // A mismatched type throws InvalidCastException; a null DataContext gives null for
            // reference types and throws for value types.
            return (T)element.DataContext;
        }
    }
}
