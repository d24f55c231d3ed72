/*
 * Numeric text box that steers its text toward a non-negative whole number no larger than
 * MaximizeValue. A typed character must match InputRegex, and then the edit is simulated on a copy
 * of the text to catch over-limit values and, unless IsNeedZero is set, leading zeros; accepted
 * input is left to the base TextBox. A paste either replaces all of Text or changes nothing, and
 * an empty box is filled with MinimizeValue on initialization and on losing focus.
 */
namespace Lib.Controls.Primitives
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Lib.Base;

    public class InputNumberValidatorTextBox : BaseTextBox
    {
        public static readonly DependencyProperty MinimizeValueProperty =
            DependencyProperty.Register("MinimizeValue", typeof(uint), typeof(InputNumberValidatorTextBox), new PropertyMetadata((uint)0, OnMinimizeCallback));

        private void OnMinimizeCallback(object newValue)
        {
            if (newValue == null)
            {
                throw new ArgumentNullException(nameof(newValue));
            }

            if (!uint.TryParse(newValue.ToString(), out _))
            {
                throw new ArgumentException("MinimizeValue format error.");
            }
        }

        private static void OnMinimizeCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InputNumberValidatorTextBox)d).OnMinimizeCallback(e.NewValue);
        }

        public uint MinimizeValue
        {
            get => (uint)GetValue(MinimizeValueProperty);
            set => SetValue(MinimizeValueProperty, value);
        }

        public static readonly DependencyProperty MaximizeValueProperty =
            DependencyProperty.Register("MaximizeValue", typeof(uint), typeof(InputNumberValidatorTextBox), new PropertyMetadata((uint)99, OnMaximizeCallback));

        private void OnMaximizeCallback(object newValue)
        {
            if (newValue == null)
            {
                throw new ArgumentNullException(nameof(newValue));
            }

            if (!uint.TryParse(newValue.ToString(), out _))
            {
                throw new ArgumentException("MaximizeValue format error.");
            }

            // MaxLength follows the maximum's digit count, e.g. 99 gives 2 and 1000 gives 4.
            MaxLength = MaximizeValue.ToString(CultureInfo.InvariantCulture).Length;
        }

        private static void OnMaximizeCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InputNumberValidatorTextBox)d).OnMaximizeCallback(e.NewValue);
        }

        public uint MaximizeValue
        {
            get => (uint)GetValue(MaximizeValueProperty);
            set => SetValue(MaximizeValueProperty, value);
        }

        /// <summary>
        /// When false, edits that would leave a leading zero are refused.
        /// </summary>
        public static readonly DependencyProperty IsNeedZeroProperty =
            DependencyProperty.Register("IsNeedZero", typeof(bool), typeof(InputNumberValidatorTextBox), new PropertyMetadata(false));

        public bool IsNeedZero
        {
            get => (bool)GetValue(IsNeedZeroProperty);
            set => SetValue(IsNeedZeroProperty, value);
        }

        static InputNumberValidatorTextBox()
        {
            InputRegexProperty.OverrideMetadata(typeof(InputNumberValidatorTextBox), new PropertyMetadata(@"^[^-]?\d+\d*$"));
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Space is swallowed at the key stage so it never reaches the text.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
                return;
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnInitialized(EventArgs e)
        {
            DataObject.AddPastingHandler(this, OnPaste);
            InputMethod.SetIsInputMethodEnabled(this, false);
            if (Text.IsNullOrEmpty())
            {
                Text = MinimizeValue.ToString(CultureInfo.InvariantCulture);
            }
            // Set here too because the MaximizeValue callback does not run while the default 99 is
            // kept.
            MaxLength = MaximizeValue.ToString(CultureInfo.InvariantCulture).Length;

            base.OnInitialized(e);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!e.Text.IsMatch(InputRegex))
            {
                e.Handled = true;
                return;
            }

            // chars simulates the text after this keystroke for the checks below; the real edit is
            // made by the TextBox if the event stays unhandled.
            char[] chars = Text == null ? "".ToArray() : Text.ToArray();
            int maxLen = MaximizeValue.ToString(CultureInfo.InvariantCulture).Length;

            // No digit may be typed at or past the position limit, e.g. at caret index 2 when the
            // maximum is 99.
            if (SelectionStart >= maxLen)
            {
                e.Handled = true;
                return;
            }

            // The copy must reach index SelectionStart for the assignment below. A caret at or
            // past its end extends it, and a shorter copy gets a placeholder '0' at the caret. A
            // multi-character selection is replaced by one placeholder, and a one-character
            // selection is simply overwritten.
            if (SelectedText.IsNullOrEmpty())
            {
                if (chars.Length <= SelectionStart)
                {
                    chars = chars.ConvertCharsToFirstLength(SelectionStart + 1);
                }
                else if (chars.Length < MaxLength)
                {
                    chars = chars.ConvertCharsToInsertLength(SelectionStart, '0');
                }
            }
            else if (SelectedText.Length > 1)
            {
                chars = chars.ConvertCharsToDeleteLength(SelectionStart, SelectedText.Length).ConvertCharsToInsertLength(SelectionStart, '0');
            }

            chars[SelectionStart] = e.Text.ToArray()[0];

            // Non-digits become '0' so the number parsed below is built only from digits.
            for (int i = 0; i < chars.Length; i++)
            {
                if (!chars[i].ToString(CultureInfo.InvariantCulture).IsMatchNumeric())
                {
                    chars[i] = '0';
                }
            }

            string str = new string(chars);
            // Over the limit, Text becomes MaximizeValue and the keystroke is dropped; with a
            // maximum of 50, a simulated "94" leaves "50".
            if (str.ToInt32() > MaximizeValue)
            {
                Text = MaximizeValue.ToString(CultureInfo.InvariantCulture);
                e.Handled = true;
                return;
            }

            if (!IsNeedZero)
            {
                // A leading zero makes the string longer than its number, e.g. "05" has two
                // characters but 5 has one.
                if (str.Length != str.ToInt32().ToString(CultureInfo.InvariantCulture).Length)
                {
                    e.Handled = true;
                    return;
                }
            }

            base.OnPreviewTextInput(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            if (Text.IsNullOrEmpty())
            {
                Text = MinimizeValue.ToString(CultureInfo.InvariantCulture);
            }

            base.OnLostFocus(e);
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (!e.SourceDataObject.GetDataPresent(DataFormats.Text, true))
            {
                e.CancelCommand();
            }
            string pasteStr = e.SourceDataObject.GetData(DataFormats.Text) as string ?? string.Empty;
            if (!pasteStr.IsNullOrEmpty())
            {
                // The whole paste must match the pattern, so "-5" is refused.
                if (!pasteStr.IsMatch(InputRegex))
                {
                    e.CancelCommand();
                    return;
                }

                // An in-range value replaces all of Text in normalized form: with limits 0 to 99,
                // "07" gives "7" and "150" changes nothing.
                if (int.TryParse(pasteStr, out int pasteValue) && pasteValue >= MinimizeValue && pasteValue <= MaximizeValue)
                {
                    Text = pasteValue.ToString(CultureInfo.InvariantCulture);
                }

                // The paste command is cancelled in this branch either way, so pasted text is
                // never inserted at the caret.
                e.CancelCommand();
            }
        }
    }
}
