/*
 * Gives WPF menu items radio-button behaviour through an attached GroupName property. Setting a
 * non-empty name records the item in a shared static dictionary and hooks its Checked and Click
 * events, and clearing the name undoes both. When an item becomes checked, the other registered
 * items with the same name are unchecked. The two public methods let callers check or uncheck
 * items by group, with each change run through the application dispatcher.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Automation.Peers;

#endregion // Using Directives

namespace Xviewer.ViewModels
{
    #region Class MenuItemExtensions

    /// <summary>
    /// Provides common properties to be used with MenuItem controls.
    /// </summary>
    public class MenuItemExtensions : DependencyObject
    {
        #region GroupName

        /// <summary>
        /// Attached property with an empty-string default; each change goes through
        /// OnGroupNameChanged, which keeps the dictionary below in step with the item's name.
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.RegisterAttached("GroupName",
            typeof(string), typeof(MenuItemExtensions),
            new PropertyMetadata(string.Empty, OnGroupNameChanged));

        public static void SetGroupName(MenuItem element, string value)
        {
            element.SetValue(GroupNameProperty, value);
        }

        public static string GetGroupName(MenuItem element)
        {
            return element.GetValue(GroupNameProperty).ToString();
        }

        #endregion // GroupName

        /// <summary>
        /// Maps each grouped item to its group name; an item is present only while its group name
        /// is non-empty.
        /// </summary>
        public static Dictionary<MenuItem, string> ElementToGroupNames =
            new Dictionary<MenuItem, string>();

        private static void OnGroupNameChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var checkBox = d as MenuItem;
            if (checkBox != null)
            {
                // A null group name is read as null and handled by the empty check below.
                string newGroupName = e.NewValue as string;
                string oldGroupName = e.OldValue as string;

                // Unregister events from checkbox if GroupName is empty
                if (string.IsNullOrEmpty(newGroupName))
                {
                    RemoveCheckboxFromGrouping(checkBox);
                    return;
                }

                // Register events to checkbox only if there is group change.
                if (newGroupName != oldGroupName)
                {
                    // Remove from old group first
                    if (!string.IsNullOrEmpty(oldGroupName))
                        RemoveCheckboxFromGrouping(checkBox);

                    // Register its GroupName and events
                    ElementToGroupNames.Add(checkBox, e.NewValue.ToString());
                    // The removal above leaves the item absent before it is added, which matters
                    // because Dictionary.Add throws on an existing key; with registration and
                    // removal paired, each item is subscribed at most once.
                    checkBox.Checked += MenuItemChecked;
                    checkBox.Click += MenuItemClicked; // For if user clicks on an unchecked item
                }
            }
        }

        /// <summary>
        /// Also works for an item that was never registered, since Remove on a missing key returns
        /// false and unsubscribing an unattached handler has no effect.
        /// </summary>
        private static void RemoveCheckboxFromGrouping(MenuItem checkBox)
        {
            ElementToGroupNames.Remove(checkBox);
            checkBox.Checked -= MenuItemChecked;
            checkBox.Click -= MenuItemClicked;
        }

        /// <summary>
        /// Matches by group and by CommandParameter read as a string; for example, group "Zoom"
        /// with parameter "200" changes only the item whose parameter is "200". Dispatcher.Invoke
        /// runs each change on the UI thread and waits for it before the loop continues.
        /// </summary>
        public static void SetMenuItemChecked(string groupName, string menuCommandParam, bool isChecked)
        {
            foreach (var item in ElementToGroupNames)
            {
                if (item.Value == groupName)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background,
                            (Action)(() =>
                            {
                                if ((string)item.Key.CommandParameter == menuCommandParam)
                                {
                                    item.Key.IsChecked = isChecked;
                                }
                            }));
                }
            }
        }

        /// <summary>
        /// Clears every item in the group whatever its parameter; setting false raises Unchecked,
        /// not Checked, so MenuItemChecked does not run.
        /// </summary>
        public static void UncheckedMenuItems(string groupName)
        {
            foreach (var item in ElementToGroupNames)
            {
                if (item.Value == groupName)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background,
                            (Action)(() =>
                            {
                                item.Key.IsChecked = false;
                            }));
                }
            }
        }

        /// <summary>
        /// For items A, B and C in one group, checking B sets A and C to false while items in other
        /// groups keep their state; those false values raise Unchecked, so this loop does not
        /// re-enter itself.
        /// </summary>
        private static void MenuItemChecked(object sender, RoutedEventArgs e)
        {
            var menuItem = e.OriginalSource as MenuItem;

            foreach (var item in ElementToGroupNames)
            {
                // Check only checkboxes within the same group.
                if (item.Key != menuItem &&
                    item.Value == GetGroupName(menuItem))
                {
                    item.Key.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// A click leaves the item checked unless its group is "UnckeckableGroup"; marking the
        /// event handled stops the Click from bubbling further up the menu.
        /// </summary>
        private static void MenuItemClicked(object sender, RoutedEventArgs e)
        {
            var menuItem = e.OriginalSource as MenuItem;

            if (GetGroupName(menuItem) != "UnckeckableGroup")
            {
                // Force the item to be checked
                menuItem.IsChecked = true;
            }

            e.Handled = true;
        }
    }

    #endregion // Class MenuItemExtensions
}
