/*
 * A clickable button that flips a boolean selection flag on every click and reports the new value
 * through SelectedChanged. The flag and the selected-state image are dependency properties, so
 * styles and bindings can read them. The static constructor registers both properties and points
 * the default style key at this type. Only a click raises the event: setting IsSelected from code
 * changes the value silently, because no change callback is registered.
 */
namespace Lib.Controls.Primitives
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    public class ImageNormalSelectButton : BaseNormalButton
    {
        /// <summary>
        /// Registered without metadata, so the value stays false until a click or a setter changes
        /// it.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty;
        public static readonly DependencyProperty ImageSelectedProperty;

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
        /// 获取或设置获取或设置点击按钮后更改的图片
        /// </summary>
        public ImageSource ImageSelected
        {
            get { return (ImageSource)GetValue(ImageSelectedProperty); }
            set { SetValue(ImageSelectedProperty, value); }
        }
        #endregion

        #region 静态构造函数
        /// <summary>
        /// 表示 <see cref="ImageNormalSelectButton"/> class 的新实例。
        /// </summary>
        static ImageNormalSelectButton()
        {
            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(ImageNormalSelectButton));
            ImageSelectedProperty = DependencyProperty.Register("ImageSelected", typeof(ImageSource), typeof(ImageNormalSelectButton));

            // Without this override the control would keep its base class's default style instead
            // of a style keyed to this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageNormalSelectButton), new FrameworkPropertyMetadata(typeof(ImageNormalSelectButton)));
        }
        #endregion

        /// <summary>
        /// 表示 <see cref="ImageNormalSelectButton"/> class 的新实例。
        /// </summary>
        public ImageNormalSelectButton()
        {
            Click += new RoutedEventHandler(ImageNormalSelectButton_Click);
        }

        private void ImageNormalSelectButton_Click(object sender, RoutedEventArgs e)
        {
            // Toggling before raising the event means handlers see the new state: false becomes
            // true, and the event carries true.
            IsSelected = !IsSelected;
            OnSelectedChanged(new SelectedChangedEventArgs(IsSelected));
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
            // Copying the delegate to a local keeps the null check and the call on the same
            // delegate, even if a handler unsubscribes between them.
            var handler = SelectedChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
}
