using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace Timeline
{
    /// <summary>
    /// Item for the TimelineControl ListBox
    /// </summary>
    public class TimelineControlItem : ListBoxItem
    {
        // Give the ListBoxItem used by the TimelineControl an ID
        // This is needed for UI Automation to work properly.
        private static int AutomationIdCount;

        public TimelineControlItem()
        {
            // Counter is shared by all items and never reset, so the first item gets
            // "TimelineControlItem1".
            AutomationIdCount++;
            SetValue(AutomationProperties.AutomationIdProperty, string.Format("TimelineControlItem{0}", AutomationIdCount));
        }

        static TimelineControlItem()
        {
            // Makes WPF look up the theme style keyed by this type, not ListBoxItem.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimelineControlItem), new FrameworkPropertyMetadata(typeof(TimelineControlItem)));
        }

        public TimelineControl ParentTimelineControl
        {
            // Null when the owning list is not a TimelineControl.
            get { return ItemsControl.ItemsControlFromItemContainer(this) as TimelineControl; }
        }
    }
}
