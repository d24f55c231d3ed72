/*
 * Picks the template for a timeline point: markers get MarkerDataTemplate, clip points get
 * ClipInOutDataTemplate, and null or any other item falls back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace MCRTimeline
{
    public class TimlineItemDataTemplateSelector : DataTemplateSelector
    {

        /// <summary>
        /// 标记模板
        /// </summary>
        public DataTemplate MarkerDataTemplate { get; set; }
        public DataTemplate ClipInOutDataTemplate { get; set; }

        /// <summary>
        /// 改写
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The two checks cannot overlap, since neither class derives from the other; an unset
            // template property makes the method return null.
            if (item != null)
            {
                if (item is MarkerInfo)
                {
                    return (MarkerDataTemplate);
                }

                if (item is ClipInOutInfo)
                {
                    return (ClipInOutDataTemplate);
                }
            }

            return (base.SelectTemplate(item, container));
        }
    }
}
