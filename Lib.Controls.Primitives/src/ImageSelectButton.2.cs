/*
 * A toggle button with an image that keeps a selection flag, raises SelectedChanged whenever that
 * flag actually changes, and can swap its tooltip between a selected text and an unselected text.
 * The IsSelected change callback is the single place the event is raised, so both clicks and
 * setting the property from code report the change. A click goes through the virtual
 * OnSetSelected, which flips the flag and then refreshes the tooltip. The tooltip is written only
 * when both texts are present. Setting either text re-runs that check, so the tooltip appears once
 * the second text is supplied.
 */
namespace Lib.Controls.Primitives
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    using Lib.Base;

    /// <summary>
    /// 表示可选择的按钮
    /// </summary>
    public class ImageSelectButton : ImageButton
    {
        public static readonly DependencyProperty IsSelectedProperty;
        public static readonly DependencyProperty ImageSelectedProperty;
        public static readonly DependencyProperty ToolTipUnSelectedProperty;
        public static readonly DependencyProperty ToolTipSelectedProperty;

        /// <summary>
        /// Converts the boxed new value with the ToBoolean extension and passes it on as event
        /// data, so handlers receive the state after the change.
        /// </summary>
        private void OnIsSelecetedCallback(object newValue)
        {
            OnSelectedChanged(new SelectedChangedEventArgs(newValue.ToBoolean()));
        }

        /// <summary>
        /// This static method is required by PropertyMetadata; it casts the owner and calls the
        /// instance overload. WPF invokes it only when the new value differs from the old one, so
        /// assigning the same value raises no event.
        /// </summary>
        private static void OnIsSelecetedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ins = (ImageSelectButton)d;
            ins.OnIsSelecetedCallback(e.NewValue);
        }

        #region 属性
        /// <summary>
        /// 获取或设置选择项
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// 获取或设置点击按钮后更改的图片
        /// </summary>
        public ImageSource ImageSelected
        {
            get { return (ImageSource)GetValue(ImageSelectedProperty); }
            set { SetValue(ImageSelectedProperty, value); }
        }

        private void OnToolTipUnSelectedCallback(object newValue)
        {
            // An empty or cleared text skips the refresh, so whatever tooltip was already set
            // stays in place.
            if ((newValue != null) && !newValue.ToString().IsNullOrEmpty())
            {
                SetToolTip();
            }
        }

        private static void OnToolTipUnSelectedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ins = (ImageSelectButton)d;
            ins.OnToolTipUnSelectedCallback(e.NewValue);
        }

        /// <summary>
        /// 获取或设置未选中时工具提示显示的内容
        /// </summary>
        public string ToolTipUnSelected
        {
            get { return (string)GetValue(ToolTipUnSelectedProperty); }
            set { SetValue(ToolTipUnSelectedProperty, value); }
        }

        private void OnToolTipSelectedCallback(object newValue)
        {
            if ((newValue != null) && !newValue.ToString().IsNullOrEmpty())
            {
                SetToolTip();
            }
        }

        private static void OnToolTipSelectedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ins = (ImageSelectButton)d;
            ins.OnToolTipSelectedCallback(e.NewValue);
        }

        /// <summary>
        /// 获取或设置选中时工具提示显示的内容
        /// </summary>
        public string ToolTipSelected
        {
            get { return (string)GetValue(ToolTipSelectedProperty); }
            set { SetValue(ToolTipSelectedProperty, value); }
        }
        #endregion

        #region 静态构造函数
        /// <summary>
        /// 表示 <see cref="ImageSelectButton"/> class 的新实例。
        /// </summary>
        static ImageSelectButton()
        {
            // The default is false, so a new button starts unselected and the first click turns it
            // on.
            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(ImageSelectButton), new PropertyMetadata(false, OnIsSelecetedCallback));
            ImageSelectedProperty = DependencyProperty.Register("ImageSelected", typeof(ImageSource), typeof(ImageSelectButton));
            ToolTipUnSelectedProperty = DependencyProperty.Register("ToolTipUnSelected", typeof(string), typeof(ImageSelectButton), new PropertyMetadata(OnToolTipUnSelectedCallback));
            ToolTipSelectedProperty = DependencyProperty.Register("ToolTipSelected", typeof(string), typeof(ImageSelectButton), new PropertyMetadata(OnToolTipSelectedCallback));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageSelectButton), new FrameworkPropertyMetadata(typeof(ImageSelectButton)));
        }
        #endregion

        public ImageSelectButton()
        {
            Click += new RoutedEventHandler(ImageSelectButton_Click);
        }

        /// <summary>
        /// 点击按钮后发生
        /// </summary>
        protected virtual void OnSetSelected()
        {
            // The flag must change first so that SetToolTip picks the text for the new state. The
            // property callback fires SelectedChanged before the tooltip is updated.
            IsSelected = !IsSelected;
            SetToolTip();
        }

        private void SetToolTip()
        {
            // Example: with ToolTipSelected set to "Stop" and ToolTipUnSelected set to "Play", an
            // unselected button shows Play and shows Stop after a click. If either text is
            // missing, the tooltip is left unchanged.
            if (!ToolTipUnSelected.IsNullOrEmpty() && !ToolTipSelected.IsNullOrEmpty())
            {
                ToolTip = IsSelected ? ToolTipSelected : ToolTipUnSelected;
            }
        }

        private void ImageSelectButton_Click(object sender, RoutedEventArgs e)
        {
            OnSetSelected();
        }

        #region 事件
        /// <summary>
        /// 当按钮切换状态时发生
        /// </summary>
        public event EventHandler<SelectedChangedEventArgs> SelectedChanged;

        /// <summary>
        /// 引发 <see cref="SelectedChanged"/> 事件
        /// </summary>
        /// <param name="e"><see cref="SelectedChanged"/> 事件的数据</param>
        private void OnSelectedChanged(SelectedChangedEventArgs e)
        {
            var handler = SelectedChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
}
