/*
 * Tab item with two extra header properties, an integer HeaderPrompt defaulting to 0 and a
 * HeaderPromptVisibility defaulting to Visible. It has its own default style key, so its look
 * comes from a style keyed to this type; the class itself only stores the values.
 */
namespace Lib.Controls.Primitives
{
    using System.Windows;
    using System.Windows.Controls;

    //===== Lib.Controls.Primitives.TabSlidingItem =====//
    //////////////////////////////////////////////////////
    //////////////////////////////////////////////////////
    public class TabSlidingItem : TabItem
    {
        //===== DependencyProperty =====//
        #region DependencyProperty

        /// <summary>
        /// HeaderPromptProperty Register
        /// </summary>
        public static readonly DependencyProperty HeaderPromptProperty = DependencyProperty.Register("HeaderPrompt", typeof(int), typeof(TabSlidingItem), new PropertyMetadata(0));

        /// <summary>
        /// Visibility is a plain value here, not derived from HeaderPrompt; a zero count does not
        /// hide anything by itself.
        /// </summary>
        public static readonly DependencyProperty HeaderPromptVisibilityProperty = DependencyProperty.Register("HeaderPromptVisibility", typeof(Visibility), typeof(TabSlidingItem), new PropertyMetadata(Visibility.Visible));

        #endregion DependencyProperty

        //===== Property =====//
        #region Property

        /// <summary>
        /// Gets or sets the HeaderPrompt
        /// </summary>
        public int HeaderPrompt
        {
            get => (int)GetValue(HeaderPromptProperty);
            set => SetValue(HeaderPromptProperty, value);
        }

        public Visibility HeaderPromptVisibility
        {
            get => (Visibility)GetValue(HeaderPromptVisibilityProperty);
            set => SetValue(HeaderPromptVisibilityProperty, value);
        }

        #endregion Property

        //===== Constructor =====//
        #region Constructor

        static TabSlidingItem()
        {
            // Without a style keyed to TabSlidingItem in the theme resources, the item would be
            // left without a template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabSlidingItem), new FrameworkPropertyMetadata(typeof(TabSlidingItem)));
        }

        #endregion Constructor
    }
}
