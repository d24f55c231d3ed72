/*
 * Text box that filters typed and pasted text with InputRegex in one of two modes chosen by
 * IsMatchRegex. True accepts only text that matches the pattern; false, the default, rejects any
 * text that matches it, which suits the base class's default character class.
 */
namespace Lib.Controls.Primitives
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Lib.Base;

    //===== Lib.Controls.Primitives.InputValidatorTextBox =====//
    ////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////
    public class InputValidatorTextBox : BaseTextBox
    {
        //===== DependencyProperty =====//
        #region DependencyProperty

        /// <summary>
        /// IsMatchRegexProperty Register
        /// </summary>
        public static readonly DependencyProperty IsMatchRegexProperty = DependencyProperty.Register("IsMatchRegex", typeof(bool), typeof(InputValidatorTextBox));

        #endregion DependencyProperty

        //===== Property =====//
        #region Property

        /// <summary>
        /// Gets or sets the IsMatchRegex
        /// </summary>
        public bool IsMatchRegex
        {
            get => (bool)GetValue(IsMatchRegexProperty);
            set => SetValue(IsMatchRegexProperty, value);
        }

        #endregion Property

        //===== Control.Events =====//
        #region Control.Events

        protected override void OnInitialized(EventArgs e)
        {
            // Pastes go through OnPaste, so the filter applies to clipboard text as well as to
            // typing.
            DataObject.AddPastingHandler(this, OnPaste);

            base.OnInitialized(e);
        }

        #endregion Control.Events

        //===== Method =====//
        #region Method

        /// <summary>
        /// 粘贴验证
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (!e.SourceDataObject.GetDataPresent(DataFormats.Text, true))
            {
                e.CancelCommand();
            }
            string pasteStr = e.SourceDataObject.GetData(DataFormats.Text) as string ?? string.Empty;
            if (!pasteStr.IsNullOrEmpty())
            {
                // Same two-way rule as typing, applied to the whole pasted string. For example, in
                // false mode with the default pattern, a pasted "a/b" contains a listed character
                // and is refused.
                if (IsMatchRegex)
                {
                    if (!pasteStr.IsMatch(InputRegex))
                    {
                        e.CancelCommand();
                    }
                }
                else
                {
                    if (pasteStr.IsMatch(InputRegex))
                    {
                        e.CancelCommand();
                    }
                }
            }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Each typed chunk is tested as a whole; handled input never reaches the text.
            if (IsMatchRegex)
            {
                if (!e.Text.IsMatch(InputRegex))
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                if (e.Text.IsMatch(InputRegex))
                {
                    e.Handled = true;
                    return;
                }
            }

            this.OnTextInput(e);
        }

        #endregion Method
    }
}
