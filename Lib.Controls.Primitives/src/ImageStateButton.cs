/*
 * Image button that moves through three states, one step per click, and swaps its pressed image to
 * match. ImageStatusChangedType holds the state. Click calls CheckImageState, which advances the
 * state, and the property-changed callback then copies Status1ImagePath or Status2ImagePath into
 * the inherited ImagePress. Subclasses can override CheckImageState to stop or change the cycling.
 */
using System.Windows;
using System.Windows.Media;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// Button states in cycle order; Normal is the property default.
    /// </summary>
    public enum ImageStatusChangedType
    {
        /// <summary>
        /// 正常状态
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 第一状态
        /// </summary>
        State1,
        /// <summary>
        /// 第二状态
        /// </summary>
        State2,
    }

    public class ImageStateButton : ImageChangeButton
    {
        public static readonly DependencyProperty ImageStatusChangedTypeProperty =
            DependencyProperty.Register("ImageStatusChangedType", typeof(ImageStatusChangedType),
                typeof(ImageStateButton), new PropertyMetadata(ImageStatusChangedType.Normal, OnImageStatusChangedTypeCallback));

        public static readonly DependencyProperty Status1ImagePathProperty =
            DependencyProperty.Register("Status1ImagePath", typeof(ImageSource), typeof(ImageStateButton));

        public static readonly DependencyProperty Status2ImagePathProperty =
            DependencyProperty.Register("Status2ImagePath", typeof(ImageSource), typeof(ImageStateButton));

        /// <summary>
        /// Normal leaves ImagePress as it is. Example: starting at Normal, the first click gives
        /// State1 and sets ImagePress to Status1ImagePath, the second gives State2 and
        /// Status2ImagePath, and the third returns to Normal with Status2ImagePath still in
        /// ImagePress. The callback runs only on real changes, so setting the current state again
        /// does not refresh ImagePress.
        /// </summary>
        private void OnImageStatusChangedTypeCallback(object newValue)
        {
            switch ((ImageStatusChangedType)newValue)
            {
                case ImageStatusChangedType.State1:
                    ImagePress = Status1ImagePath;
                    break;
                case ImageStatusChangedType.State2:
                    ImagePress = Status2ImagePath;
                    break;
            }
        }


        private static void OnImageStatusChangedTypeCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ImageStateButton) d).OnImageStatusChangedTypeCallback(e.NewValue);
        }
        
        public ImageStatusChangedType ImageStatusChangedType
        {
            get => (ImageStatusChangedType) GetValue(ImageStatusChangedTypeProperty);
            set => SetValue(ImageStatusChangedTypeProperty, value);
        }

        public ImageSource Status1ImagePath
        {
            get => (ImageSource) GetValue(Status1ImagePathProperty);
            set => SetValue(Status1ImagePathProperty, value);
        }

        public ImageSource Status2ImagePath
        {
            get => (ImageSource) GetValue(Status2ImagePathProperty);
            set => SetValue(Status2ImagePathProperty, value);
        }
        
        static ImageStateButton() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageStateButton), new FrameworkPropertyMetadata(typeof(ImageStateButton)));}
        
        public ImageStateButton()
        {
            this.Click += ImageStateButton_Click;
        }
        
        private void ImageStateButton_Click(object sender, RoutedEventArgs e)
        {
            CheckImageState();
        }
        
        /// <summary>
        /// Advances Normal to State1, State1 to State2 and State2 back to Normal. Each assignment
        /// goes through the dependency property and so triggers the callback above.
        /// </summary>
        protected virtual void CheckImageState()
        {
            switch (ImageStatusChangedType)
            {
                case ImageStatusChangedType.Normal:
                    ImageStatusChangedType = ImageStatusChangedType.State1;
                    break;
                case ImageStatusChangedType.State1:
                    ImageStatusChangedType = ImageStatusChangedType.State2;
                    break;
                case ImageStatusChangedType.State2:
                    ImageStatusChangedType = ImageStatusChangedType.Normal;
                    break;
            }
        }
    }
}
