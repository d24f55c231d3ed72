/*
 * Edits a timecode or timecode span in four numeric boxes for hours, minutes, seconds and frames,
 * with separator boxes between them. Changing TimeCodeForFrameRate or TimeCodeSpanForFrameRate
 * picks the mode, sets each box's allowed range through the TimeCodeNumRange properties, and sets
 * the separator before the frames; whichever of the two changed last decides the mode. SetTimeCode
 * and SetTimeCodeSpan store a value for Reset and write zero-padded parts. In timecode mode, valid
 * typed text is parsed back by GetTimeCode into the TimeCode property. Keyboard handlers move
 * focus between boxes and replay the typed digit or Backspace into the next box.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Lib.Base;
using Lib.Common.Time;
using Lib.Common;
using Lib.Common.Enum;

namespace Lib.Controls
{
    /// <summary>
    /// FTimeCode4Control.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class FTimeCode4Control
    {
        /// <summary>
        /// Chooses which stored value Clear and Reset act on and whether typed text is written back
        /// to TimeCode; whichever frame-rate property callback ran last sets it.
        /// </summary>
        public enum FTimeCode4ControlValueType
        {
            TimeCode,
            TimeCodeSpan
        }

        /// <summary>
        /// Starts at TimeCode, the enum's first member, until a frame-rate property changes.
        /// </summary>
        private FTimeCode4ControlValueType _valueType;
        /// <summary>
        /// Last values handed to SetTimeCode and SetTimeCodeSpan; Reset restores them, and Clear
        /// nulls only the one for the current mode.
        /// </summary>
        private TimeCode? _lastSetTimeCode;
        private TimeCodeSpan? _lastSetTimeCodeSpan;
        /// <summary>
        /// Parity from the last set TimeCode and the rate from TimeCodeForFrameRate, reused by
        /// GetTimeCode when it builds a new TimeCode from the boxes.
        /// </summary>
        private bool _innerParity;
        private FrameRate _timeCodeFrameRate;

        /// <summary>
        /// Each range property passes its string to the matching numeric box through SetNumRanage;
        /// the frame-rate callbacks set all four, so a range set by hand lasts only until the next
        /// frame-rate change.
        /// </summary>
        public static readonly DependencyProperty TimeCodeNumRange1Property =
            DependencyProperty.Register("TimeCodeNumRange1", typeof (string), typeof (FTimeCode4Control),
            new PropertyMetadata(string.Empty, OnTimeCodeNumRange1Callback));

        public static readonly DependencyProperty TimeCodeNumRange2Property = 
            DependencyProperty.Register("TimeCodeNumRange2", typeof (string), typeof (FTimeCode4Control),
            new PropertyMetadata(string.Empty, OnTimeCodeNumRange2Callback));

        public static readonly DependencyProperty TimeCodeNumRange3Property = 
            DependencyProperty.Register("TimeCodeNumRange3", typeof (string), typeof (FTimeCode4Control),
            new PropertyMetadata(string.Empty, OnTimeCodeNumRange3Callback));

        public static readonly DependencyProperty TimeCodeNumRange4Property = 
            DependencyProperty.Register("TimeCodeNumRange4", typeof (string), typeof (FTimeCode4Control),
            new PropertyMetadata(string.Empty, OnTimeCodeNumRange4Callback));

        private void OnTimeCodeNumRange1Callback(object newValue)
        {
            timeCodeTextBox1.SetNumRanage(newValue.ToString());
        }

        /// <summary>
        /// Static change callback that casts the sender and hands the new value to the instance
        /// overload; the other three ranges repeat this pattern.
        /// </summary>
        private static void OnTimeCodeNumRange1Callback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var rangeControl = (FTimeCode4Control)d;
            rangeControl.OnTimeCodeNumRange1Callback(e.NewValue);
        }

        public string TimeCodeNumRange1
        {
            get => (string)GetValue(TimeCodeNumRange1Property);
            set => SetValue(TimeCodeNumRange1Property, value);
        }

        private void OnTimeCodeNumRange2Callback(object newValue)
        {
            timeCodeTextBox2.SetNumRanage(newValue.ToString());
        }

        private static void OnTimeCodeNumRange2Callback(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            var rangeControl = (FTimeCode4Control)d;
            rangeControl.OnTimeCodeNumRange2Callback(e.NewValue);
        }

        public string TimeCodeNumRange2
        {
            get => (string)GetValue(TimeCodeNumRange2Property);
            set => SetValue(TimeCodeNumRange2Property, value);
        }

        private void OnTimeCodeNumRange3Callback(object newValue)
        {
            timeCodeTextBox3.SetNumRanage(newValue.ToString());
        }

        private static void OnTimeCodeNumRange3Callback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var rangeControl = (FTimeCode4Control)d;
            rangeControl.OnTimeCodeNumRange3Callback(e.NewValue);
        }

        public string TimeCodeNumRange3
        {
            get => (string)GetValue(TimeCodeNumRange3Property);
            set => SetValue(TimeCodeNumRange3Property, value);
        }

        private void OnTimeCodeNumRange4Callback(object newValue)
        {
            timeCodeTextBox4.SetNumRanage(newValue.ToString());
        }

        private static void OnTimeCodeNumRange4Callback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var rangeControl = (FTimeCode4Control)d;
            rangeControl.OnTimeCodeNumRange4Callback(e.NewValue);
        }

        public string TimeCodeNumRange4
        {
            get => (string)GetValue(TimeCodeNumRange4Property);
            set => SetValue(TimeCodeNumRange4Property, value);
        }

        /// <summary>
        /// No default value is given, so each frame-rate property starts at the enum's zero value.
        /// Its callback runs only when a different rate is assigned, and assigning the current rate
        /// again leaves the mode unchanged.
        /// </summary>
        public static readonly DependencyProperty TimeCodeSpanForFrameRateProperty = 
            DependencyProperty.Register("TimeCodeSpanForFrameRate",
            typeof (FrameRate), typeof (FTimeCode4Control), 
            new PropertyMetadata(OnTimeCodeSpanForFrameRateCallback));

        public static readonly DependencyProperty TimeCodeForFrameRateProperty = 
            DependencyProperty.Register("TimeCodeForFrameRate",
            typeof (FrameRate), typeof (FTimeCode4Control), 
            new PropertyMetadata(OnTimeCodeForFrameRateCallback));

        /// <summary>
        /// Holds the year, month and day for GetTimeCode, since the boxes show only the time;
        /// SetTimeCode refreshes it from each incoming TimeCode.
        /// </summary>
        public static readonly DependencyProperty TimeCodeForTimeDateProperty = 
            DependencyProperty.Register("TimeCodeForTimeDate",
            typeof (TimeDate), typeof (FTimeCode4Control));

        /// <summary>
        /// Has no change callback, so assigning TimeCode alone does not update the boxes; Reset and
        /// TimeCodeTextBox_TextChanged follow the assignment with SetTimeCode.
        /// </summary>
        public static readonly DependencyProperty TimeCodeProperty = 
            DependencyProperty.Register("TimeCode",
            typeof (TimeCode?), typeof (FTimeCode4Control));
        
        /// <summary>
        /// Switches to span mode, allows up to 99 hours instead of 23, and sets the frame range and
        /// the separator shown before the frames box; it leaves _timeCodeFrameRate unchanged.
        /// </summary>
        private void OnTimeCodeSpanForFrameRateCallback(object framerate)
        {
            _valueType = FTimeCode4ControlValueType.TimeCodeSpan;

            TimeCodeNumRange1 = "0-99";
            TimeCodeNumRange2 = "0-59";
            TimeCodeNumRange3 = "0-59";

            // Only three rates are handled; any other throws from inside the property change, and
            // that exception propagates out of the SetValue call that caused it.
            switch ((FrameRate)framerate)
            {
                case FrameRate.Fps24:
                    TimeCodeNumRange4 = "0-24";
                    timeCodeTextBox33.Text = ":";
                    break;
                // Both 29.97 variants allow frames 0-29 and differ only in the separator: ':' here
                // and ';' below.
                case FrameRate.QuasiColorFrame29_97Fps:
                    TimeCodeNumRange4 = "0-29";
                    timeCodeTextBox33.Text = ":";
                    break;
                case FrameRate.Fps29_97Fps:
                    TimeCodeNumRange4 = "0-29";
                    timeCodeTextBox33.Text = ";";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("framerate");
            }
        }

        private static void OnTimeCodeSpanForFrameRateCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rangeControl = (FTimeCode4Control)d;
            rangeControl.OnTimeCodeSpanForFrameRateCallback(e.NewValue);
        }

        public FrameRate TimeCodeSpanForFrameRate
        {
            get => (FrameRate) GetValue(TimeCodeSpanForFrameRateProperty);
            set => SetValue(TimeCodeSpanForFrameRateProperty, value);
        }

        /// <summary>
        /// Stores the rate first, then switches to timecode mode with hours limited to 0-23; the
        /// frame range and separator follow the same table as the span callback.
        /// </summary>
        private void OnTimeCodeForFrameRateCallback(object framerate)
        {
            _timeCodeFrameRate = (FrameRate)framerate;

            _valueType = FTimeCode4ControlValueType.TimeCode;

            TimeCodeNumRange1 = "0-23";
            TimeCodeNumRange2 = "0-59";
            TimeCodeNumRange3 = "0-59";

            switch (_timeCodeFrameRate)
            {
                case FrameRate.Fps24:
                    TimeCodeNumRange4 = "0-24";
                    timeCodeTextBox33.Text = ":";
                    break;
                case FrameRate.QuasiColorFrame29_97Fps:
                    TimeCodeNumRange4 = "0-29";
                    timeCodeTextBox33.Text = ":";
                    break;
                case FrameRate.Fps29_97Fps:
                    TimeCodeNumRange4 = "0-29";
                    timeCodeTextBox33.Text = ";";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("framerate");
            }
        }

        private static void OnTimeCodeForFrameRateCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rangeControl = (FTimeCode4Control)d;
            rangeControl.OnTimeCodeForFrameRateCallback(e.NewValue);
        }

        public FrameRate TimeCodeForFrameRate
        {
            get => (FrameRate)GetValue(TimeCodeForFrameRateProperty);
            set => SetValue(TimeCodeForFrameRateProperty, value);
        }
        
        public TimeDate TimeCodeForTimeDate
        {
            get => (TimeDate)GetValue(TimeCodeForTimeDateProperty);
            set => SetValue(TimeCodeForTimeDateProperty, value);
        }

        public TimeCode? TimeCode
        {
            get => (TimeCode?)GetValue(TimeCodeProperty);
            set => SetValue(TimeCodeProperty, value);
        }

        /// <summary>
        /// Gives IsReadOnly a default of false for this control and hooks OnIsReadOnlyCallback, so
        /// cursors and focus follow the read-only state.
        /// </summary>
        static FTimeCode4Control()
        {
            IsReadOnlyProperty.OverrideMetadata(typeof(FTimeCode4Control), new PropertyMetadata(false, OnIsReadOnlyCallback));
        }

        /// <summary>
        /// A plain CLR property, not bindable. The getter returns the last value given to the
        /// setter, not the digits now typed, because typed text is written back only in timecode
        /// mode.
        /// </summary>
        public TimeCodeSpan? TimeCodeSpan
        {
            get => GetTimeCodeSpan();
            set => SetTimeCodeSpan(value);
        }

        public FTimeCode4Control()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read-only view of the rate stored by the TimeCodeForFrameRate callback; span mode does
        /// not change it.
        /// </summary>
        public FrameRate TimeCodeFrameRate => _timeCodeFrameRate;

        /// <summary>
        /// Only the four numeric boxes count; the separator boxes are not checked.
        /// </summary>
        protected override bool IsInputFocus =>
            timeCodeTextBox1.IsFocus
            ||
            timeCodeTextBox2.IsFocus
            ||
            timeCodeTextBox3.IsFocus
            ||
            timeCodeTextBox4.IsFocus;

        /// <summary>
        /// Shows "-" in every numeric box and forgets the stored value of the current mode only. A
        /// later Reset then yields empty boxes, while the other mode's stored value survives.
        /// </summary>
        public void Clear()
        {
            timeCodeTextBox1.Clear("-");
            timeCodeTextBox2.Clear("-");
            timeCodeTextBox3.Clear("-");
            timeCodeTextBox4.Clear("-");

            switch (_valueType)
            {
                case FTimeCode4ControlValueType.TimeCode:
                    _lastSetTimeCode = null;
                    break;
                case FTimeCode4ControlValueType.TimeCodeSpan:
                    _lastSetTimeCodeSpan = null;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Blanks the boxes like Clear but keeps the stored value, so Reset can bring the digits
        /// back; TimeCodeTextBox_DeleteKeyToClear relies on this.
        /// </summary>
        public void ClearWithoutLastValue()
        {
            timeCodeTextBox1.Clear("-");
            timeCodeTextBox2.Clear("-");
            timeCodeTextBox3.Clear("-");
            timeCodeTextBox4.Clear("-");
        }

        /// <summary>
        /// Puts the caret at the start of the hours box and returns whether focusing it succeeded.
        /// </summary>
        public bool GotFristTcCodeFocus()
        {
            timeCodeTextBox1.SelectionStart = 0;
            return timeCodeTextBox1.Focus();
        }
        
        /// <summary>
        /// IsNull needs all four boxes empty, and IsValid needs all four valid, each judged by the
        /// box itself.
        /// </summary>
        public bool IsNull()
        {
            return timeCodeTextBox1.IsNull()
                && timeCodeTextBox2.IsNull()
                && timeCodeTextBox3.IsNull()
                && timeCodeTextBox4.IsNull();
        }

        public bool IsValid()
        {
            return timeCodeTextBox1.IsValid()
                && timeCodeTextBox2.IsValid()
                && timeCodeTextBox3.IsValid()
                && timeCodeTextBox4.IsValid();
        }

        /// <summary>
        /// Restores the stored value of the current mode; with nothing stored, both paths end in
        /// Clear through the null checks in SetTimeCode and SetTimeCodeSpan.
        /// </summary>
        public void Reset()
        {
            switch (_valueType)
            {
                case FTimeCode4ControlValueType.TimeCode:
                    // The property set has no callback, so SetTimeCode is called next to refill
                    // the boxes.
                    TimeCode = _lastSetTimeCode;
                    SetTimeCode(TimeCode);
                    break;
                case FTimeCode4ControlValueType.TimeCodeSpan:
                    TimeCodeSpan = _lastSetTimeCodeSpan;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Does nothing unless the base's IsSupportEditMode is true; cursors change on all seven
        /// boxes, separators included.
        /// </summary>
        private void OnIsReadOnlyCallback(object oldValue, object newValue)
        {
            bool f = newValue.ToBoolean();
            if (f && IsSupportEditMode)
            {
                // 읽기모드로 변경될 떄 마우스 커서를 변경한다.
                timeCodeTextBox1.Cursor = Cursors.Hand;
                timeCodeTextBox11.Cursor = Cursors.Hand;
                timeCodeTextBox2.Cursor = Cursors.Hand;
                timeCodeTextBox22.Cursor = Cursors.Hand;
                timeCodeTextBox3.Cursor = Cursors.Hand;
                timeCodeTextBox33.Cursor = Cursors.Hand;
                timeCodeTextBox4.Cursor = Cursors.Hand;
            }
            else if (!f && IsSupportEditMode)
            {
                // 편집모드로 변경될 떄 포커스를 첫번째 콘트롤로 설정하고 커서를 지운다
                timeCodeTextBox1.Cursor = null;
                timeCodeTextBox11.Cursor = null;
                timeCodeTextBox2.Cursor = null;
                timeCodeTextBox22.Cursor = null;
                timeCodeTextBox3.Cursor = null;
                timeCodeTextBox33.Cursor = null;
                timeCodeTextBox4.Cursor = null;

                // Entering edit mode puts focus on the hours box and sets the caret to its start
                // after Focus.
                timeCodeTextBox1.Focus();
                timeCodeTextBox1.SelectionStart = 0;
            }
        }

        private static void OnIsReadOnlyCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (FTimeCode4Control)d;
            control.OnIsReadOnlyCallback(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Null clears the boxes through Clear, which forgets the stored value of the current mode,
        /// not necessarily the span.
        /// </summary>
        private void SetTimeCodeSpan(TimeCodeSpan? timeCodeSpan)
        {
            if (!timeCodeSpan.HasValue)
            {
                Clear();
                return;
            }

            _lastSetTimeCodeSpan = timeCodeSpan.Value;

            // The long cast drops fractional hours, and the total is capped at 99 to fit the 0-99
            // range. For example, 125.5 total hours shows as 99 and 26.25 as 26; minutes, seconds
            // and frames come from the span's own parts.
            var div = (long)timeCodeSpan.Value.TotalHours;

            if (div > 99)
                div = 99;

            // "D2" with invariant digits pads to at least two digits, so 7 becomes "07".
            timeCodeTextBox1.Text = div.ToString("D2", NumberFormatInfo.InvariantInfo);
            timeCodeTextBox2.Text = timeCodeSpan.Value.Minutes.ToString("D2", NumberFormatInfo.InvariantInfo);
            timeCodeTextBox3.Text = timeCodeSpan.Value.Seconds.ToString("D2", NumberFormatInfo.InvariantInfo);
            timeCodeTextBox4.Text = timeCodeSpan.Value.Frames.ToString("D2", NumberFormatInfo.InvariantInfo);
        }

        private TimeCodeSpan? GetTimeCodeSpan()
        {
            return _lastSetTimeCodeSpan;
        }

        /// <summary>
        /// Stores the value, its parity and its date for Reset and GetTimeCode, then writes the
        /// four parts; TimeCodeForTimeDate is refreshed here because the boxes carry no date.
        /// </summary>
        private void SetTimeCode(TimeCode? timeCode)
        {
            if (!timeCode.HasValue)
            {
                Clear();
                return;
            }

            _lastSetTimeCode = timeCode.Value;
            _innerParity = timeCode.Value.Parity;
            TimeCodeForTimeDate = timeCode.Value.ToTimeDate();

            timeCodeTextBox1.Text = timeCode.Value.Hour.ToString("D2", NumberFormatInfo.InvariantInfo);
            timeCodeTextBox2.Text = timeCode.Value.Minute.ToString("D2", NumberFormatInfo.InvariantInfo);
            timeCodeTextBox3.Text = timeCode.Value.Second.ToString("D2", NumberFormatInfo.InvariantInfo);
            timeCodeTextBox4.Text = timeCode.Value.Frame.ToString("D2", NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Returns null unless every box is valid. Otherwise it parses the four boxes with the
        /// current culture and joins them with the stored rate, date and parity, so boxes "10",
        /// "20", "30", "15" give 10:20:30, frame 15, on TimeCodeForTimeDate's day.
        /// </summary>
        private TimeCode? GetTimeCode()
        {
            if (!IsValid())
                return null;

            var frame = int.Parse(timeCodeTextBox4.Text);
            var second = int.Parse(timeCodeTextBox3.Text);
            var minute = int.Parse(timeCodeTextBox2.Text);
            var hour = int.Parse(timeCodeTextBox1.Text);

            return new TimeCode(_timeCodeFrameRate,
                TimeCodeForTimeDate.Year, TimeCodeForTimeDate.Month, 
                TimeCodeForTimeDate.Day, hour, minute, second, frame, _innerParity);
        }

        /// <summary>
        /// IsConfirm is cleared only while focus moves right within Layout. When a digit key caused
        /// the move, that digit from e.Tag is replayed into the new box as a text composition, so
        /// typing carries on across boxes.
        /// </summary>
        private void TimeCodeTextBox_CursorEndToKeyRight(object sender, TimeCodeCusorMoveEventArgs e)
        {
            this.IsConfirm = false;
            TextBox targetFocusTextBox;
            ((TextBox)sender).SetRigthFocus(Layout, false, out targetFocusTextBox);
            this.IsConfirm = true;

            if(e.MoveType == TimeCodeMoveType.InputNumKey)
            {
                var inputText = e.Tag.ToString();
                // The digit is replayed only into another TimeCodeTextBox; other targets just
                // receive focus.
                if (targetFocusTextBox is TimeCodeTextBox)
                {
                    TextComposition textComposition = new TextComposition(InputManager.Current, targetFocusTextBox, inputText);
                    TextCompositionManager.StartComposition(textComposition);
                }                    
            }
        }

        /// <summary>
        /// Moves focus left; for a Backspace move, it raises a synthetic Back PreviewKeyDown on the
        /// new box so the key also acts there.
        /// </summary>
        private void TimeCodeTextBox_CursorStartToKeyLeft(object sender, TimeCodeCusorMoveEventArgs e)
        {
            this.IsConfirm = false;
            TextBox targetFocusTextBox;
            ((TextBox)sender).SetLeftFocus(Layout, false, out targetFocusTextBox);

            this.IsConfirm = true;

            if (e.MoveType == TimeCodeMoveType.BackKey)
            {
                // KeyEventArgs needs a presentation source, so without an active one the focus
                // move stands but no key is replayed.
                if (Keyboard.PrimaryDevice.ActiveSource == null)
                    return;

                KeyEventArgs e2 = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Back);
                e2.RoutedEvent = UIElement.PreviewKeyDownEvent;
                targetFocusTextBox.RaiseEvent(e2);
            }
        }

        /// <summary>
        /// Delete blanks all four boxes but keeps the stored value for Reset, then returns the
        /// caret to the start of the hours box.
        /// </summary>
        private void TimeCodeTextBox_DeleteKeyToClear(object sender, EventArgs e)
        {
            ClearWithoutLastValue();
            timeCodeTextBox1.Focus();
            timeCodeTextBox1.SelectionStart = 0;
        }

        private void TimeCodeTextBox_Esc(object sender, EventArgs e)
        {
            OnEsc();
        }

        /// <summary>
        /// OnTextChanged runs for every change; write-back happens only once the control is loaded,
        /// only in timecode mode, and only when all boxes are valid.
        /// </summary>
        private void TimeCodeTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            OnTextChanged();

            if (!IsLoaded || _valueType != FTimeCode4ControlValueType.TimeCode)
                return;

            var value = GetTimeCode();

            if (value == null)
                return;

            // SetTimeCode rewrites the boxes as zero-padded text and refreshes the stored value,
            // parity and date, so typed digits become the new Reset point.
            TimeCode = value;
            SetTimeCode(TimeCode);
        }
    }

    public class TimeDateChangedEventArgs : EventArgs
    {
        public TimeDate TimeDate { get; set; }
    }
}
