/*
 * Turns attached flags into per-element drag and drop behaviour. Setting IsDrag creates a
 * DragManager for the element, and setting IsDrop or IsFileDrop creates a DropManager. Each
 * manager is kept in a static list, which is checked so that one element never gets two. Every
 * flag change also hooks the element's Loaded and Unloaded events: an unloaded element loses its
 * manager, and a reloaded one gets a new manager if its flag is still true. DragItemContainerType,
 * ItemsMultipName and SupportDragControlName are only stored by this class, and Drop and DropFile
 * are bubbling routed events declared here for handlers to attach to.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// Keeps one drag manager and one drop manager per element; the attached properties below,
    /// together with the element's Loaded and Unloaded events, decide when they are created or disposed.
    /// </summary>
    public static class DragDropService
    {
        #region 变量申明

        /// <summary>
        /// Shared by every element in the process; an entry stays until its flag is set back to
        /// false or its element is unloaded, and is created again when the element loads.
        /// </summary>
        private static readonly List<DragManager> DragManagers = new List<DragManager>();
        /// <summary>
        /// Follows the same lifetime rules as DragManagers, matched on each manager's DropSource.
        /// </summary>
        private static readonly List<DropManager> DropManagers = new List<DropManager>();

        #endregion

        #region 拖拽

        #region IsDrag IsDrag；bool 正在拖拽DragDrop

        /// <summary>
        /// Defaults to false. The change callback runs only when the value actually changes, so
        /// setting true twice in a row creates one manager.
        /// </summary>
        public static readonly DependencyProperty IsDragProperty =
            DependencyProperty.RegisterAttached("IsDrag", typeof(bool), typeof(DragDropService),
            new PropertyMetadata(false, OnIsDragCallback));

        /// <summary>
        /// Elements that are not a FrameworkElement are ignored, since Loaded and Unloaded belong
        /// to FrameworkElement. The lifetime handlers are removed before being added, so any number
        /// of flag changes leaves exactly one subscription of each. This also happens when the flag
        /// goes to false, and the load handler then checks the flag again before creating anything.
        /// </summary>
        private static void OnIsDragCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement))
            {
                return;
            }
            var dragSource = (FrameworkElement)d;
            dragSource.Loaded -= OnDragSourceLoaded;
            dragSource.Loaded += OnDragSourceLoaded;
            dragSource.Unloaded -= OnDragSourceUnloaded;
            dragSource.Unloaded += OnDragSourceUnloaded;
            if ((bool)e.NewValue)
            {
                // The Find keeps one manager per element even when one already exists for it.
                if (DragManagers.Find(s => Equals(s.DragSource, dragSource)) == null)
                {
                    var manager = new DragManager(dragSource);
                    DragManagers.Add(manager);
                }
            }
            else
            {
                var manager = DragManagers.Find(s => Equals(s.DragSource, dragSource));
                if (manager != null)
                {
                    // Dispose runs before removal so the manager unhooks MouseMove from the
                    // element; removing it from the list alone would leave the element still
                    // starting drags.
                    manager.Dispose();
                    DragManagers.Remove(manager);
                }
            }
        }

        public static bool GetIsDrag(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDragProperty);
        }

        public static void SetIsDrag(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDragProperty, value);
        }

        #endregion IsDrag IsDrag；bool 正在拖拽DragDrop

        #region DragItemContainerType DragItemContainerType；Type DragDrop中使用的容器类型

        /// <summary>
        /// Has no default, so reading it on an element that never set it returns null; this class
        /// never reads it.
        /// </summary>
        public static readonly DependencyProperty DragItemContainerTypeProperty =
            DependencyProperty.RegisterAttached("DragItemContainerType", typeof(Type), typeof(DragDropService));

        public static Type GetDragItemContainerType(DependencyObject obj)
        {
            return (Type)obj.GetValue(DragItemContainerTypeProperty);
        }

        public static void SetDragItemContainerType(DependencyObject obj, Type value)
        {
            obj.SetValue(DragItemContainerTypeProperty, value);
        }

        #endregion

        #region ItemsMultipName Item多选名称

        /// <summary>
        /// Defaults to the string "IsSelected"; this class stores the value but never reads it.
        /// </summary>
        public readonly static DependencyProperty ItemsMultipNameProperty =
            DependencyProperty.RegisterAttached("ItemsMultipName", typeof(string), typeof(DragDropService), new PropertyMetadata("IsSelected"));

        public static string GetItemsMultipName(DependencyObject obj)
        {
            return (string)obj.GetValue(ItemsMultipNameProperty);
        }

        public static void SetItemsMultipName(DependencyObject obj, string value)
        {
            obj.SetValue(ItemsMultipNameProperty, value);
        }

        #endregion

        #endregion 拖拽

        #region 拖放

        #region IsDrop IsDrop；bool 允许DragDrop放置在该控件或者该控件的子控件上

        /// <summary>
        /// Defaults to false and shares its add/remove path with IsFileDrop.
        /// </summary>
        public static readonly DependencyProperty IsDropProperty =
            DependencyProperty.RegisterAttached("IsDrop", typeof(bool), typeof(DragDropService),
            new PropertyMetadata(false, OnIsDropCallback));

        /// <summary>
        /// Both drop flags end in AddOrRemoveDropManager. Either flag going true gives the element
        /// its single DropManager, and either going false disposes it, whatever the other flag
        /// holds.
        /// </summary>
        private static void OnIsDropCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement))
            {
                return;
            }
            HookDropSourceLifetime((FrameworkElement)d);
            AddOrRemoveDropManager((FrameworkElement)d, (bool)e.NewValue);
        }

        public static bool GetIsDrop(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDropProperty);
        }

        public static void SetIsDrop(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDropProperty, value);
        }

        #endregion IsDrop IsDrop；bool 允许DragDrop放置在该控件或者该控件的子控件上

        #region SupportDragControlName SupportDragControlName；string 支持拖拽的控件名称

        /// <summary>
        /// Holds a string that this class stores but never reads.
        /// </summary>
        public readonly static DependencyProperty SupportDragControlNameProperty =
            DependencyProperty.Register("SupportDragControlName", typeof(string), typeof(DragDropService));

        public static string GetSupportDragControlName(DependencyObject obj)
        {
            return (string)obj.GetValue(SupportDragControlNameProperty);
        }

        public static void SetSupportDragControlName(DependencyObject obj, string value)
        {
            obj.SetValue(SupportDragControlNameProperty, value);
        }

        #endregion SupportDragControlName SupportDragControlName；string 支持拖拽的控件名称

        #region IsFileDrop 拖拽对象是否是文件

        /// <summary>
        /// Defaults to false; its callback behaves the same as the IsDrop callback.
        /// </summary>
        public static readonly DependencyProperty IsFileDropProperty =
            DependencyProperty.RegisterAttached("IsFileDrop", typeof(bool), typeof(DragDropService),
            new PropertyMetadata(false, OnIsDropFileCallback));

        private static void OnIsDropFileCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement))
            {
                return;
            }
            HookDropSourceLifetime((FrameworkElement)d);
            AddOrRemoveDropManager((FrameworkElement)d, (bool)e.NewValue);
        }

        public static bool GetIsFileDrop(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFileDropProperty);
        }

        public static void SetIsFileDrop(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFileDropProperty, value);
        }

        #endregion IsFileDrop 拖拽对象是否是文件

        #region Drop DragDrop成功完成后触发的事件

        /// <summary>
        /// Bubbles from the element where it is raised up through its ancestors, so a container can
        /// handle drops on any descendant.
        /// </summary>
        public static readonly RoutedEvent DropEvent =
            EventManager.RegisterRoutedEvent("Drop", RoutingStrategy.Bubble, typeof(DragDropEventHandler), typeof(DragDropService));

        /// <summary>
        /// This Add/Remove pair follows WPF's attached-event naming, so XAML can attach handlers as
        /// DragDropService.Drop.
        /// </summary>
        public static void AddDropHandler(UIElement element, DragDropEventHandler handler)
        {
            element.AddHandler(DropEvent, handler);
        }

        public static void RemoveDropHandler(UIElement element, DragDropEventHandler handler)
        {
            element.RemoveHandler(DropEvent, handler);
        }

        #endregion Drop DragDrop成功完成后触发的事件

        #region DropFile Drop文件成功时触发的事件

        /// <summary>
        /// Bubbles like Drop, but carries file paths instead of DragData.
        /// </summary>
        public static readonly RoutedEvent DropFileEvent =
            EventManager.RegisterRoutedEvent("DropFile", RoutingStrategy.Bubble, typeof(DragDropFileEventHandler), typeof(DragDropService));

        public static void AddDropFileHandler(UIElement element, DragDropFileEventHandler handler)
        {
            element.AddHandler(DropFileEvent, handler);
        }

        public static void RemoveDropFileHandler(UIElement element, DragDropFileEventHandler handler)
        {
            element.RemoveHandler(DropFileEvent, handler);
        }

        #endregion DropFile Drop文件成功时触发的事件

        #region 内部方法

        /// <summary>
        /// True adds a manager only if the element has none. False disposes and removes the
        /// existing manager, and does nothing when there is none. Example: setting IsDrop true and
        /// then IsFileDrop true still leaves one manager.
        /// </summary>
        private static void AddOrRemoveDropManager(FrameworkElement dropSource, bool isAddOrRemove)
        {
            if (isAddOrRemove)
            {
                if (DropManagers.Find(s => Equals(s.DropSource, dropSource)) == null)
                {
                    var manager = new DropManager(dropSource);
                    DropManagers.Add(manager);
                }
            }
            else
            {
                var manager = DropManagers.Find(s => Equals(s.DropSource, dropSource));
                if (manager != null)
                {
                    manager.Dispose();
                    DropManagers.Remove(manager);
                }
            }
        }

        /// <summary>
        /// Unsubscribes before subscribing, so calls from both flag callbacks, repeated any number
        /// of times, leave one handler per event.
        /// </summary>
        private static void HookDropSourceLifetime(FrameworkElement dropSource)
        {
            dropSource.Loaded -= OnDropSourceLoaded;
            dropSource.Loaded += OnDropSourceLoaded;
            dropSource.Unloaded -= OnDropSourceUnloaded;
            dropSource.Unloaded += OnDropSourceUnloaded;
        }

        /// <summary>
        /// Recreates the manager on reload only while either drop flag is still true; the Find
        /// inside AddOrRemoveDropManager stops a duplicate.
        /// </summary>
        private static void OnDropSourceLoaded(object sender, RoutedEventArgs e)
        {
            var dropSource = (FrameworkElement)sender;
            if (GetIsDrop(dropSource) || GetIsFileDrop(dropSource))
            {
                AddOrRemoveDropManager(dropSource, true);
            }
        }

        /// <summary>
        /// Always removes the manager on unload, so a detached element keeps no drag-over or drop
        /// handlers and drops out of the static list.
        /// </summary>
        private static void OnDropSourceUnloaded(object sender, RoutedEventArgs e)
        {
            AddOrRemoveDropManager((FrameworkElement)sender, false);
        }

        /// <summary>
        /// Uses the same recreate-on-load rule as the drop side, with the duplicate check written
        /// inline.
        /// </summary>
        private static void OnDragSourceLoaded(object sender, RoutedEventArgs e)
        {
            var dragSource = (FrameworkElement)sender;
            if (GetIsDrag(dragSource) && DragManagers.Find(s => Equals(s.DragSource, dragSource)) == null)
            {
                DragManagers.Add(new DragManager(dragSource));
            }
        }

        /// <summary>
        /// Mirrors the false branch of OnIsDragCallback: it disposes the manager first, then drops
        /// it from the list.
        /// </summary>
        private static void OnDragSourceUnloaded(object sender, RoutedEventArgs e)
        {
            var dragSource = (FrameworkElement)sender;
            var manager = DragManagers.Find(s => Equals(s.DragSource, dragSource));
            if (manager != null)
            {
                manager.Dispose();
                DragManagers.Remove(manager);
            }
        }

        #endregion 内部方法

        #endregion 拖放
    }

    #region 委托

    /// <summary>
    /// DragDrop成功后的事件
    /// </summary>
    /// <param name="sender">释放拖拽的Sender</param>
    /// <param name="e">拖拽数据</param>
    public delegate void DragDropEventHandler(object sender, DragDropEventArgs e);

    /// <summary>
    /// Drop DragDrop文件成功后的事件
    /// </summary>
    /// <param name="sender">释放拖拽的Sender</param>
    /// <param name="e">拖拽数据</param>
    public delegate void DragDropFileEventHandler(object sender, DragDropFileEventArgs e);

    #endregion 委托
}
