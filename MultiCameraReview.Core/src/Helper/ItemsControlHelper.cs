using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MultiCameraReview.Core.Helper
{
    /// <summary>
    /// 用于排序Item的一系列函数
    /// </summary>
    internal static class ItemsControlHelper
    {
        /// <summary>
        /// 获得指定位置处的项容器元素
        /// </summary>
        /// <param name="container"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        internal static UIElement GetUiElement(ItemsControl container, Point position)
        {
            // Hit-tests down to the deepest element, then walks up the visual tree to the item
            // container.
            UIElement element = container.InputHitTest(position) as UIElement;

            if (element == null) return null;

            while (element != null)
            {
                // Stops at the first ancestor that the generator maps back to an item.
                if (container.ItemContainerGenerator.ItemFromContainer(element) !=
                    DependencyProperty.UnsetValue)
                    return element;

                element = VisualTreeHelper.GetParent(element) as UIElement;
            }

            return null;
        }

        internal static bool IsPositionAboveElement(UIElement i, Point relativePosition)
        {
            // True while the point is within the upper half of the element's height, measured from
            // the element's top; it throws if i is not a FrameworkElement.
            if (relativePosition.Y < ((FrameworkElement)i).ActualHeight / 2)
                return true;
            else
                return false;
        }
    }
}
