/*
 * Abstract TextBox base that gives the derived validator boxes one shared InputRegex dependency
 * property. Subclasses test typed and pasted text against it, and a subclass may replace the
 * default through OverrideMetadata, as InputNumberValidatorTextBox does.
 */
namespace Lib.Controls.Primitives
{
    using System.Windows;
    using System.Windows.Controls;

    //===== Lib.Controls.Primitives.BaseTextBox =====//
    //////////////////////////////////////////////////
    //////////////////////////////////////////////////
    public abstract class BaseTextBox : TextBox
    {
        //===== DependencyProperty =====//
        #region DependencyProperty

        /// <summary>
        /// InputRegexProperty Register
        /// </summary>
        public static readonly DependencyProperty InputRegexProperty = DependencyProperty.Register("InputRegex", typeof(string), typeof(BaseTextBox), new PropertyMetadata("[/\\\\:*?%\"<>|\0-\u001F\u007F-\uFFFF]"));

        #endregion DependencyProperty

        //===== Property =====//
        #region Property

        /// <summary>
        /// Gets or sets the InputRegex
        /// </summary>
        public string InputRegex
        {
            // The default is a single character class; InputValidatorTextBox with IsMatchRegex
            // false rejects any text it matches.
            get => (string)GetValue(InputRegexProperty);
            set => SetValue(InputRegexProperty, value);
        }

        #endregion Property
    }
}
