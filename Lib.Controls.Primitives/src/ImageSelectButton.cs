/*
 * Image button with an IsSelect flag. The OnSetSelected hook runs on every left mouse release over
 * the button and whenever IsSelect changes to true, and its empty base leaves the work to
 * subclasses. Turning IsSelect on also raises the static SelectedChanged event with a null sender,
 * so a single subscriber hears about every instance.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Lib.Controls.Primitives
{
    public class ImageSelectButton : ImageChangeButton
    {
        /// <summary>
        /// Hides the inherited ImagePressProperty with a separate property of the same name, so
        /// ImagePress on this type and its subclasses reads and writes this one.
        /// </summary>
        public static readonly new DependencyProperty ImagePressProperty =
            DependencyProperty.Register("ImagePress", typeof(ImageSource), typeof(ImageSelectButton));

        public static readonly DependencyProperty IsSelectProperty = DependencyProperty.Register("IsSelect",
            typeof(bool), typeof(ImageSelectButton), new PropertyMetadata(IsSelectCallBack));

        protected virtual void OnSetSelected()
        {
        }

        public new ImageSource ImagePress
        {
            get => (ImageSource) GetValue(ImagePressProperty);
            set => SetValue(ImagePressProperty, value);
        }

        public bool IsSelect
        {
            get => (bool) GetValue(IsSelectProperty);
            set => SetValue(IsSelectProperty, value);
        }

        public static event EventHandler<SelectedChangedEventArgs> SelectedChanged;

        private static void IsSelectCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var imageSelectButton = d as ImageSelectButton;
            bool isSelected = (bool) e.NewValue;
            // A change to false raises nothing.
            if (isSelected)
            {
                imageSelectButton?.OnSetSelected();

                SelectedChanged?.Invoke(null, new SelectedChangedEventArgs(isSelected));
            }
        }

        public ImageSelectButton()
        {
            this.PreviewMouseLeftButtonUp += ImageSelectButton_PreviewMouseLeftButtonUp;
        }

        private void ImageSelectButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnSetSelected();
        }
    }
}
