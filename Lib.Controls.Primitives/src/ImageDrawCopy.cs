/*
 * This control shows NumValue copies of one image. Once its template is applied, it takes the
 * ItemsLayout part as an ItemsControl and fills it with that many ImageDrawInfo objects. Each
 * object copies ImageSource, ImageWidth, ImageHeight and Stretch. Every NumValue change clears the
 * items and builds them again, while changes to the other properties reach existing items only at
 * the next rebuild. Orientation is stored but not read by this class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Lib.Controls.Primitives
{
    [TemplatePart(Name = TP_ItemsLayout_PART, Type = typeof(Canvas))]
    public class ImageDrawCopy : Control
    {
        #region 变量和常量
        /// <summary>
        /// The part name must match the x:Name in the control template exactly, including case.
        /// </summary>
        private const string TP_ItemsLayout_PART = "ItemsLayout";  //name.大小写必须一致 且和模板中一致

        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource",
            typeof(string), typeof(ImageDrawCopy));

        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch",
            typeof(Stretch), typeof(ImageDrawCopy), new PropertyMetadata(Stretch.None));

        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth",
            typeof(double), typeof(ImageDrawCopy));

        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight",
            typeof(double), typeof(ImageDrawCopy));

        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation",
            typeof(Orientation), typeof(ImageDrawCopy), new PropertyMetadata(Orientation.Vertical));

        /// <summary>
        /// Defaults to 0, so no items exist until a value is set.
        /// </summary>
        public static readonly DependencyProperty NumValueProperty = DependencyProperty.Register("NumValue",
            typeof(int), typeof(ImageDrawCopy), new PropertyMetadata(0, OnCallbackNumValue));
        #endregion

        #region 构造函数
        static ImageDrawCopy()
        {
            //重写默认样式
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageDrawCopy),
                         new FrameworkPropertyMetadata(typeof(ImageDrawCopy)));
        }
        public ImageDrawCopy()
        {
            // Calls ApplyTemplate on load, which runs OnApplyTemplate if the template has not been
            // applied yet.
            this.Loaded += delegate { ApplyTemplate(); };
        }
        #endregion

        #region 属性
        public string ImageSource
        {
            set { SetValue(ImageSourceProperty, value); }
            get { return (string)GetValue(ImageSourceProperty); }
        }

        public Stretch Stretch
        {
            set { SetValue(StretchProperty, value); }
            get { return (Stretch)GetValue(StretchProperty); }
        }

        public double ImageWidth
        {
            set { SetValue(ImageWidthProperty, value); }
            get { return (double)GetValue(ImageWidthProperty); }
        }

        public double ImageHeight
        {
            set { SetValue(ImageHeightProperty, value); }
            get { return (double)GetValue(ImageHeightProperty); }
        }

        public Orientation Orientation
        {
            set { SetValue(OrientationProperty, value); }
            get { return (Orientation)GetValue(OrientationProperty); }
        }

        private void OnCallbackNumValue()
        {
            AddItem();
        }

        /// <summary>
        /// The static change callback forwards to the instance, so the rebuild reads the new
        /// NumValue.
        /// </summary>
        private static void OnCallbackNumValue(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ic = (ImageDrawCopy)d;
            ic.OnCallbackNumValue();
        }

        public int NumValue
        {
            set { SetValue(NumValueProperty, value); }
            get { return (int)GetValue(NumValueProperty); }
        }

        /// <summary>
        /// Stays null until the template part has been found.
        /// </summary>
        private ItemsControl ItemsLayout
        {
            get;
            set;
        }
        #endregion

        #region 重写父类（构造逻辑在构造函数中）
        /// <summary>
        /// PART部件的行为逻辑
        /// </summary>
        public override void OnApplyTemplate()
        {
            SetCanvasLayout();
            base.OnApplyTemplate();
        }
        #endregion

        #region 分离
        private void SetCanvasLayout()
        {
            // The part is looked up only once. If the template lacks it, ItemsLayout stays null,
            // AddItem does nothing, and the lookup is tried again on the next template
            // application. A part that is not an ItemsControl makes the cast throw.
            if (ItemsLayout != null) return;
            //获取模板中定义的部件
            ItemsLayout = (ItemsControl)Template.FindName(TP_ItemsLayout_PART, this);
            AddItem();
        }

        private void AddItem()
        {
            // NumValue changes made before the template is applied are skipped here and picked up
            // when SetCanvasLayout calls AddItem.
            if (ItemsLayout == null)
            {
                return;
            }
            ItemsLayout.Items.Clear();
            // Example: a NumValue of 3 gives three identical items, and zero or a negative value
            // leaves the list empty.
            for (int i = 0; i < NumValue; i++)
            {
                ItemsLayout.Items.Add(new ImageDrawInfo
                {
                    ImageHeight = ImageHeight,
                    ImageWidth = ImageWidth,
                    Stretch = Stretch,
                    ImagePath = ImageSource
                });
            }
        }
        #endregion
    }


    /// <summary>
    /// A plain snapshot of image settings for one item. Values are copied when the item is created,
    /// so later changes on the control do not reach it.
    /// </summary>
    public class ImageDrawInfo
    {
        public string ImagePath { get; set; }
        public double ImageWidth { get; set; }

        public double ImageHeight { get; set; }

        public Stretch Stretch { get; set; }
    }
}
