/*
 * Shows a millisecond count as two editable two-digit fields, hours and minutes, and turns the
 * edited fields back into milliseconds on confirm. Setting Ms fills the boxes through the property
 * callback, and confirming parses both boxes into a new Ms. Key events from the boxes move focus
 * between the fields and pass typed digits and backspaces on to the neighbouring field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;
using Lib.Controls;
using Lib.Base;

namespace Lib.Controls
{
    /// <summary>
    ///  컨트롤 설명: H:m인 TimeCode
    /// </summary>
    public partial class TimeCode2Control : TimeCodeControl
    {
        /// <summary>
        /// Kept only so the getters can return what was last given to the text boxes.
        /// </summary>
        private string _timeCodeNumRange1;
        private string _timeCodeNumRange2;

        private void OnMsChanged(object newValue)
        {
            var l = newValue.ToInt64();

            // A negative value leaves both boxes showing their current text.
            if (l <= -1)
            {
                return;
            }

            var timeSpan = TimeSpan.FromMilliseconds(l);

            // TotalHours is used so whole days fold into the hour field, so 26 hours shows "26",
            // not "02"; the cast drops the partial hour.
            var h = (int)timeSpan.TotalHours;//hour을  더하니까 60 넘으면 다음타임으로 넘어가지게 된다.
            // Keeps the hour within two digits, so 400 hours shows "99".
            if (h > 99)
            {
                h = 99;
            }
            timeCodeTextBox1.Text = h.ToString("D2", NumberFormatInfo.InvariantInfo);
            // Minutes is the 0–59 component, so 5,400,000 ms shows "01" and "30".
            timeCodeTextBox2.Text = timeSpan.Minutes.ToString("D2", NumberFormatInfo.InvariantInfo);
        }        

        private static void OnMsCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeCode2Control)d).OnMsChanged(e.NewValue);
        }

        public static readonly DependencyProperty MsProperty = DependencyProperty.Register("Ms",
            typeof(long),
            typeof(TimeCode2Control),
            new PropertyMetadata(0L, OnMsCallback));

        public long Ms
        {
            get { return (long)GetValue(MsProperty); }
            set
            {
                SetValue(MsProperty, value);
            }
        }

        public TimeCode2Control()
        {
            InitializeComponent();
        }

        #region 이벤트
        /// <summary>
        /// Focus always moves right, but only a number-key move sends its digit, taken from e.Tag,
        /// to the next box as typed text.
        /// </summary>
        private void TimeCodeTextBox_CursorEndToKeyRight(object sender, TimeCodeCusorMoveEventArgs e)
        {
            TextBox nextTextBox;
            ((TextBox)sender).SetRigthFocus(Layout, false, out nextTextBox);
            if (e.MoveType != TimeCodeMoveType.InputNumKey)
            {
                return;
            }

            var keyValue = e.Tag.ToString();

            if (nextTextBox is TimeCodeTextBox)
            {
                TextCompositionManager.StartComposition(new TextComposition(InputManager.Current, nextTextBox, keyValue));
            }
        }

        private void TimeCodeTextBox_CursorStartToKeyLeft(object sender, TimeCodeCusorMoveEventArgs e)
        {
            TextBox previousTextBox;
            ((TextBox)sender).SetLeftFocus(Layout, false, out previousTextBox);
            if (e.MoveType != TimeCodeMoveType.BackKey)
            {
                return;
            }

            // KeyEventArgs needs a presentation source, so without one the backspace is not passed
            // on.
            if (Keyboard.PrimaryDevice.ActiveSource == null) { return; }

            var nextArg = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Back)
            {
                RoutedEvent = Keyboard.PreviewKeyDownEvent
            };

            // Sending Back to the previous box lets a backspace at the start keep deleting there.
            previousTextBox.RaiseEvent(nextArg);
        }

        private void TimeCodeTextBox_DeleteKeyToClear(object sender, EventArgs e)
        {
            // Only the text changes here; Ms keeps its old value until a confirm succeeds.
            timeCodeTextBox1.Text = "--";
            timeCodeTextBox2.Text = "--";
            timeCodeTextBox1.Focus();
            timeCodeTextBox1.SelectionStart = 0;
        }

        private void TimeCodeTextBox_Esc(object sender, EventArgs e)
        {
            OnEsc();
        }

        protected override void OnConfirm()
        {
            if (IsAutoChangedValue)
            {
                int h, m;
                // If either box does not parse, as with "--", Ms stays unchanged; "01" and "30"
                // give 5,400,000 ms.
                if (int.TryParse(timeCodeTextBox1.Text, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out h) &&
                    int.TryParse(timeCodeTextBox2.Text, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out m))
                {
                    this.Ms = (long)new TimeSpan(h, m, 0).TotalMilliseconds;
                }
            }

            // Called after Ms is set, so the base class sees the updated value.
            base.OnConfirm();
        }
        #endregion ~이벤트

        public void Clear()
        {
            timeCodeTextBox1.Clear("-");
            timeCodeTextBox2.Clear("-");
        }

        public bool IsValid()
        {
            return timeCodeTextBox1.IsValid() &&
                   timeCodeTextBox2.IsValid();
        }

        public string TimeCodeNumRange1
        {
            get { return _timeCodeNumRange1; }
            // The value is stored, then passed on to the hour box so it applies the range there.
            set
            {
                this._timeCodeNumRange1 = value;
                this.timeCodeTextBox1.SetNumRanage(value);
            }
        }

        public string TimeCodeNumRange2
        {
            get { return _timeCodeNumRange2; }
            set
            {
                this._timeCodeNumRange2 = value;
                this.timeCodeTextBox2.SetNumRanage(value);
            }
        }
    }
}
