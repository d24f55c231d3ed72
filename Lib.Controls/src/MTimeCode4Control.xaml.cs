/*
 * A four-field hour/minute/second/frame entry control that keeps its TimeCode dependency property
 * and its text boxes in step in both directions. Setting TimeCode runs OnTimeCodeCallback, which
 * passes a valid value to SetTime and then writes the four texts with _canSetTimeCodeByTextChanged
 * off so the writes do not echo back. Typing runs TimeCodeTextBox_TextChanged instead, which
 * rebuilds a TimeCodeData through GetTimeCode and pushes it with SetCurrentValue while
 * _isRefreshing is set. The date of an entered value is borrowed from _maxTime, the latest time
 * passed to SetTime, and GetAdjustedTimeCode can move it back one day around midnight.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Lib.Base;
using Lib.Common.Enum;
using Lib.Common.Time;

namespace Lib.Controls
{
    /// <summary>
    /// MTimeCode4Control.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MTimeCode4Control : TimeCodeControl
    {
        /// <summary>
        /// Changes run OnInitFrameRateForTimeCodeCallback, which sets the frame rate, the per-field
        /// ranges and the frame separator; WPF calls it only when the value actually changes, so
        /// assigning the default FrameRate value leaves the ranges unset.
        /// </summary>
        public static readonly DependencyProperty InitFrameRateForTimeCodeProperty =
            DependencyProperty.Register(
                "InitFrameRateForTimeCode",
                typeof(FrameRate),
                typeof(MTimeCode4Control),
                new PropertyMetadata(OnInitFrameRateForTimeCodeCallback));

        public enum MTimeCode4ControlValueType
        {
            TimeCode,
            TimeCodeSpan
        }

        public static readonly DependencyProperty TimeCodeProperty =
            DependencyProperty.Register(
                "TimeCode",
                typeof(TimeCodeData),
                typeof(MTimeCode4Control),
                new PropertyMetadata(OnTimeCodeCallback));

        static MTimeCode4Control()
        {
            // Gives this type its own IsReadOnly default of false and attaches
            // OnIsReadOnlyCallback, so read-only changes swap the box cursors.
            IsReadOnlyProperty.OverrideMetadata(typeof(MTimeCode4Control), new PropertyMetadata(false, OnIsReadOnlyCallback));
        }

        /// <summary>
        /// Turned off while SetTimeCode writes the box texts, so the TextChanged events from those
        /// writes are not turned back into a new TimeCode value.
        /// </summary>
        private bool _canSetTimeCodeByTextChanged = true;

        /// <summary>
        /// Parity of the most recent time passed to SetTime, recorded even while refreshing; every
        /// TimeCode built from the typed text uses it.
        /// </summary>
        private bool _innerParity;
        /// <summary>
        /// Last time accepted by SetTime outside a refresh; the Esc handler restores it.
        /// </summary>
        private Lib.Common.Time.TimeCode _externalTime;
        /// <summary>
        /// Latest time seen for the current frame rate, or the last one after a frame-rate change;
        /// it supplies year, month and day for typed values and bounds the midnight adjustment.
        /// </summary>
        private Lib.Common.Time.TimeCode _maxTime;
        /// <summary>
        /// Local clock minus _maxTime (frames ignored) when _maxTime was recorded, so
        /// getComputedMaxTimeCode can add the elapsed wall time to estimate the current time.
        /// </summary>
        private TimeSpan _offsetWithStationTime;
        private FrameRate _timeCodeFrameRate;

        private string _timeCodeNumRange1;
        private string _timeCodeNumRange2;
        private string _timeCodeNumRange3;
        private string _timeCodeNumRange4;

        /// <summary>
        /// True while the control sets TimeCode itself; SetTime then records only the parity and
        /// leaves _externalTime and _maxTime alone.
        /// </summary>
        private bool _isRefreshing;

        public MTimeCode4Control()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Timecode의 Fps
        /// </summary>
        public FrameRate InitFrameRateForTimeCode
        {
            get { return (FrameRate)GetValue(InitFrameRateForTimeCodeProperty); }
            set { SetValue(InitFrameRateForTimeCodeProperty, value); }
        }

        public TimeCodeData TimeCode
        {
            get { return (TimeCodeData)GetValue(TimeCodeProperty); }
            // Assigning through this CLR setter marks a refresh, so values set in code do not move
            // _externalTime or _maxTime, while values arriving by binding or SetValue bypass it
            // and do; the previous flag is restored so a nested set keeps the outer state.
            set
            {
                var before = _isRefreshing;
                try
                {
                    _isRefreshing = true;
                    SetValue(TimeCodeProperty, value);
                }
                finally
                {
                    _isRefreshing = before;
                }
            }
        }

        /// <summary>
        /// Reads the boxes with the midnight adjustment and writes the result back with
        /// SetCurrentValue, which keeps any binding; no refresh is marked, so a valid result also
        /// goes through SetTime.
        /// </summary>
        public TimeCodeData GetAdjustedTimeCode()
        {
            var current = GetTimeCode(true);
            SetCurrentValue(TimeCodeProperty, current);
            return current;
        }

        /// <summary>
        /// Only the InitFrameRateForTimeCode callback changes this; InitForTimeCodeSpan leaves it
        /// as it was.
        /// </summary>
        public FrameRate TimeCodeFrameRate
        {
            get { return _timeCodeFrameRate; }
        }

        /// <summary>
        /// Stores the range text, such as "0-23", and hands it to the hour box through
        /// SetNumRanage.
        /// </summary>
        public string TimeCodeNumRange1
        {
            get { return _timeCodeNumRange1; }
            set
            {
                _timeCodeNumRange1 = value;
                TimeCodeExtensions.SetNumRanage(timeCodeTextBox1, value);
            }
        }

        public string TimeCodeNumRange2
        {
            get { return _timeCodeNumRange2; }
            set
            {
                _timeCodeNumRange2 = value;
                TimeCodeExtensions.SetNumRanage(timeCodeTextBox2, value);
            }
        }

        public string TimeCodeNumRange3
        {
            get { return _timeCodeNumRange3; }
            set
            {
                TimeCodeExtensions.SetNumRanage(timeCodeTextBox3, value);
                _timeCodeNumRange3 = value;
            }
        }

        public string TimeCodeNumRange4
        {
            get { return _timeCodeNumRange4; }
            set
            {
                _timeCodeNumRange4 = value;
                TimeCodeExtensions.SetNumRanage(timeCodeTextBox4, value);
            }
        }

        /// <summary>
        /// True while any of the four number boxes has keyboard focus.
        /// </summary>
        protected override bool IsInputFocus
        {
            get { return timeCodeTextBox1.IsFocus || timeCodeTextBox2.IsFocus || timeCodeTextBox3.IsFocus || timeCodeTextBox4.IsFocus; }
        }

        /// <summary>
        /// Each box gets "-", which GetTimeCode and TimeCodeData treat as an incomplete entry,
        /// giving an InValid value.
        /// </summary>
        public void ClearWithoutLastValue()
        {
            timeCodeTextBox1.Clear("-");
            timeCodeTextBox2.Clear("-");
            timeCodeTextBox3.Clear("-");
            timeCodeTextBox4.Clear("-");
        }

        /// <summary>
        /// Puts the caret at the start of the hour box and returns the result of Focus.
        /// </summary>
        public bool GotFristTcCodeFocus()
        {
            timeCodeTextBox1.SelectionStart = 0;
            return timeCodeTextBox1.Focus();
        }

        /// <summary>
        /// Sets up the fields for a duration rather than a time of day, so hours run up to 99;
        /// frame limits and the ';' drop-frame separator follow the rate, and any other rate
        /// throws.
        /// </summary>
        public void InitForTimeCodeSpan(FrameRate frameRate)
        {
            TimeCodeNumRange1 = "0-99";
            TimeCodeNumRange2 = "0-59";
            TimeCodeNumRange3 = "0-59";

            switch (frameRate)
            {
                case FrameRate.FPS25:
                    TimeCodeNumRange4 = "0-24";
                    timeCodeTextBox33.Text = ":";
                    break;
                case FrameRate.FPS2997:
                    TimeCodeNumRange4 = "0-29";
                    timeCodeTextBox33.Text = ":";
                    break;
                case FrameRate.FPS2997DF:
                    TimeCodeNumRange4 = "0-29";
                    timeCodeTextBox33.Text = ";";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("frameRate");
            }
        }

        /// <summary>
        /// True only when all four boxes report IsNull.
        /// </summary>
        public bool IsNull()
        {
            return timeCodeTextBox1.IsNull() && timeCodeTextBox2.IsNull() && timeCodeTextBox3.IsNull() && timeCodeTextBox4.IsNull();
        }

        public bool IsValid()
        {
            return timeCodeTextBox1.IsValid() && timeCodeTextBox2.IsValid() && timeCodeTextBox3.IsValid() && timeCodeTextBox4.IsValid();
        }

        /// <summary>
        /// Parity is stored before the refresh check, so it follows every incoming time, even those
        /// the control sets on itself.
        /// </summary>
        public void SetTime(Lib.Common.Time.TimeCode time)
        {
            _innerParity = time.Parity;
            if (_isRefreshing)
            {
                return;
            }
            _externalTime = time;
            // _maxTime acts as a high-water mark: with _maxTime at 23:00 and the same rate, 22:59
            // only updates _externalTime, while 23:01 or any time at a different rate replaces
            // _maxTime and the offset.
            if (time.FrameRate == _maxTime.FrameRate && !(time > _maxTime))
            {
                return;
            }
            // For example, a local clock at 10:00:05 and an incoming 10:00:00 give an offset of
            // five seconds.
            _offsetWithStationTime = DateTime.Now.Subtract(time.ToDateTimeWhitoutFrame());
            _maxTime = time;
        }

        private Lib.Common.Time.TimeCode getComputedMaxTimeCode()
        {
            // Estimated current time at the source of _maxTime, with frame 0 and _maxTime's rate
            // and parity.
            var now = DateTime.Now.Subtract(_offsetWithStationTime);
            return new Lib.Common.Time.TimeCode(_maxTime.FrameRate, now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, 0, _maxTime.Parity);
        }

        private TimeCodeData GetTimeCode(bool isAdjustingMidnight = false)
        {
            var hour = timeCodeTextBox1.Text;
            var minute = timeCodeTextBox2.Text;
            var second = timeCodeTextBox3.Text;
            var frame = timeCodeTextBox4.Text;

            // The boxes hold only time of day, so the date always comes from _maxTime.
            var year = _maxTime.Year;
            var month = _maxTime.Month;
            var day = _maxTime.Day;

            // Any "-" placeholder yields an InValid value that keeps the raw texts for display.
            if (hour.Contains("-") || minute.Contains("-") || second.Contains("-") || frame.Contains("-"))
            {
                return new TimeCodeData(hour, minute, second, frame, _timeCodeFrameRate, year, month, day, _innerParity);
            }

            int i1, i2, i3, i4;
            if (int.TryParse(hour, out i1) && int.TryParse(minute, out i2) && int.TryParse(second, out i3) && int.TryParse(frame, out i4))
            {
                // Worked case: _maxTime is day D 23:00, the estimated current time is D 23:10 and
                // 23:30 is typed; with adjustment on, the result becomes D-1 23:30.
                var result = new Lib.Common.Time.TimeCode(_timeCodeFrameRate, year, month, day, i1, i2, i3, i4, _innerParity);
                // 현재시간의 시각이 최대시간의 시각을 초과한 경우 최대의 시각 이하가 될 때가지 날짜를 하나 뺀다.(예를 들어 현재시간이 1:00이고 최대시간이 23:00이면 2:00 -> 1:00으로 교정)
                if (isAdjustingMidnight && _timeCodeFrameRate == _maxTime.FrameRate && result > _maxTime && result > getComputedMaxTimeCode())
                {
                    var previousDay = new DateTime(year, month, day).AddDays(-1);
                    result = new Lib.Common.Time.TimeCode(_timeCodeFrameRate, previousDay.Year, previousDay.Month, previousDay.Day, i1, i2, i3, i4, _innerParity);
                }
                return new TimeCodeData(result);
            }
            // Reached when a field has no "-" but is not an integer, such as an empty box; the
            // constructor marks it InValid.
            return new TimeCodeData(hour, minute, second, frame, _timeCodeFrameRate, year, month, day, _innerParity);
        }

        /// <summary>
        /// Hours are limited to 0-23 here; frames are limited to 0-24 at 25 fps and 0-29 at 29.97,
        /// with ';' as the last separator for drop-frame. An unknown rate throws during the
        /// property change.
        /// </summary>
        private void OnInitFrameRateForTimeCodeCallback(object frameRate)
        {
            _timeCodeFrameRate = (FrameRate)frameRate;

            TimeCodeNumRange1 = "0-23";
            TimeCodeNumRange2 = "0-59";
            TimeCodeNumRange3 = "0-59";

            switch (_timeCodeFrameRate)
            {
                case FrameRate.FPS25:
                    TimeCodeNumRange4 = "0-24";
                    timeCodeTextBox33.Text = ":";
                    break;
                case FrameRate.FPS2997:
                    TimeCodeNumRange4 = "0-29";
                    timeCodeTextBox33.Text = ":";
                    break;
                case FrameRate.FPS2997DF:
                    TimeCodeNumRange4 = "0-29";
                    timeCodeTextBox33.Text = ";";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("frameRate");
            }
        }

        /// <summary>
        /// Nothing changes unless IsSupportEditMode is true; leaving read-only also focuses the
        /// hour box with the caret at the start, ready for typing.
        /// </summary>
        private void OnIsReadOnlyCallback(object newValue)
        {
            var newValueAsBool = newValue.ToBoolean();
            if (newValueAsBool && IsSupportEditMode)
            {
                timeCodeTextBox1.Cursor = Cursors.Hand;
                timeCodeTextBox11.Cursor = Cursors.Hand;
                timeCodeTextBox2.Cursor = Cursors.Hand;
                timeCodeTextBox22.Cursor = Cursors.Hand;
                timeCodeTextBox3.Cursor = Cursors.Hand;
                timeCodeTextBox33.Cursor = Cursors.Hand;
                timeCodeTextBox4.Cursor = Cursors.Hand;
            }
            else if (!newValueAsBool && IsSupportEditMode)
            {
                timeCodeTextBox1.Cursor = null;
                timeCodeTextBox11.Cursor = null;
                timeCodeTextBox2.Cursor = null;
                timeCodeTextBox22.Cursor = null;
                timeCodeTextBox3.Cursor = null;
                timeCodeTextBox33.Cursor = null;
                timeCodeTextBox4.Cursor = null;

                timeCodeTextBox1.Focus();
                timeCodeTextBox1.SelectionStart = 0;
            }
        }

        private void OnTimeCodeCallback(object newValue)
        {
            SetTimeCode((TimeCodeData)newValue);
        }

        /// <summary>
        /// A valid value reaches SetTime before the texts change, so _maxTime already holds its
        /// date. The flag stays off across all four writes so that TextChanged does not parse a mix
        /// of old and new fields and push it back.
        /// </summary>
        private void SetTimeCode(TimeCodeData timeCode)
        {
            if (timeCode.Type == TimeCodeDataType.Valid)
            {
                if (timeCode.TimeCode.HasValue)
                {
                    SetTime(timeCode.TimeCode.Value);
                }
            }
            _canSetTimeCodeByTextChanged = false;
            timeCodeTextBox1.Text = timeCode.HourText;
            timeCodeTextBox2.Text = timeCode.MinuteText;
            timeCodeTextBox3.Text = timeCode.SecondText;
            timeCodeTextBox4.Text = timeCode.FrameText;
            _canSetTimeCodeByTextChanged = true;
        }

        /// <summary>
        /// IsConfirm is cleared only while focus moves. When a number key caused the move, the Tag
        /// text is sent to the next box as text input so typing carries on there.
        /// </summary>
        private void TimeCodeTextBox_CursorEndToKeyRight(object sender, TimeCodeCusorMoveEventArgs e)
        {
            IsConfirm = false;
            TextBox nextFocus;
            ((TextBox)sender).SetRigthFocus(Layout, false, out nextFocus);
            IsConfirm = true;

            if (e.MoveType == TimeCodeMoveType.InputNumKey)
            {
                var tag = e.Tag.ToString();
                if (nextFocus is TimeCodeTextBox)
                {
                    TextCompositionManager.StartComposition(new TextComposition(InputManager.Current, nextFocus, tag));
                }
            }
        }

        /// <summary>
        /// On Backspace, a synthetic Backspace PreviewKeyDown is raised on the box to the left so
        /// deleting continues there; it is skipped when the keyboard has no active source, because
        /// KeyEventArgs needs one.
        /// </summary>
        private void TimeCodeTextBox_CursorStartToKeyLeft(object sender, TimeCodeCusorMoveEventArgs e)
        {
            IsConfirm = false;
            TextBox nextFocus;
            ((TextBox)sender).SetLeftFocus(Layout, false, out nextFocus);
            IsConfirm = true;
            if (e.MoveType == TimeCodeMoveType.BackKey)
            {
                if (null == Keyboard.PrimaryDevice.ActiveSource)
                {
                    return;
                }

                var newArgs =
                    new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Back) { RoutedEvent = PreviewKeyDownEvent };
                nextFocus.RaiseEvent(newArgs);
            }
        }

        /// <summary>
        /// Delete clears all four fields and returns the caret to the hour box.
        /// </summary>
        private void TimeCodeTextBox_DeleteKeyToClear(object sender, EventArgs e)
        {
            ClearWithoutLastValue();
            timeCodeTextBox1.Focus();
            timeCodeTextBox1.SelectionStart = 0;
        }

        /// <summary>
        /// OnEsc runs first; the last external time is restored only when its hour is not 0, and
        /// through the TimeCode setter, so _maxTime stays as it is.
        /// </summary>
        private void TimeCodeTextBox_Esc(object sender, EventArgs e)
        {
            OnEsc();
            if (_externalTime.Hour != 0)
            {
                TimeCode = new TimeCodeData(_externalTime);
            }
        }

        /// <summary>
        /// OnTextChanged always runs, but no value is produced before the control has loaded; typed
        /// values skip the midnight adjustment and are set as a refresh, so SetTime keeps
        /// _externalTime and _maxTime.
        /// </summary>
        private void TimeCodeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnTextChanged();

            if (!IsLoaded)
            {
                return;
            }

            if (_canSetTimeCodeByTextChanged)
            {
                var newValue = GetTimeCode();
                try
                {
                    _isRefreshing = true;
                    SetCurrentValue(TimeCodeProperty, newValue);
                }
                finally
                {
                    _isRefreshing = false;
                }
            }
        }

        /// <summary>
        /// Static bridge from the dependency-property callback to the instance method.
        /// </summary>
        private static void OnInitFrameRateForTimeCodeCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MTimeCode4Control)d).OnInitFrameRateForTimeCodeCallback(e.NewValue);
        }

        private static void OnIsReadOnlyCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MTimeCode4Control)d).OnIsReadOnlyCallback(e.NewValue);
        }

        private static void OnTimeCodeCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MTimeCode4Control)d).OnTimeCodeCallback(e.NewValue);
        }

        /// <summary>
        /// Valid means TimeCode holds a parsed value; InValid means it is null.
        /// </summary>
        public enum TimeCodeDataType
        {
            Valid,
            InValid
        }

        /// <summary>
        /// Immutable snapshot of the four field texts plus the parsed TimeCode when all of them are
        /// numeric.
        /// </summary>
        public class TimeCodeData
        {
            /// <summary>
            /// All fields are "--", so the result is InValid and its rate and zero date are never
            /// used.
            /// </summary>
            public TimeCodeData() : this("--", "--", "--", "--", FrameRate.FPS25, 0, 0, 0, false)
            {
            }

            /// <summary>
            /// Texts are two-digit invariant numbers, so hour 7 becomes "07".
            /// </summary>
            public TimeCodeData(Lib.Common.Time.TimeCode timeCode)
            {
                Type = TimeCodeDataType.Valid;
                TimeCode = timeCode;
                HourText = timeCode.Hour.ToString("D2", System.Globalization.NumberFormatInfo.InvariantInfo);
                MinuteText = timeCode.Minute.ToString("D2", System.Globalization.NumberFormatInfo.InvariantInfo);
                SecondText = timeCode.Second.ToString("D2", System.Globalization.NumberFormatInfo.InvariantInfo);
                FrameText = timeCode.Frame.ToString("D2", System.Globalization.NumberFormatInfo.InvariantInfo);
            }

            /// <summary>
            /// The frame rate, date and parity matter only when every text parses.
            /// </summary>
            public TimeCodeData(string hourText, string minuteText, string secondText, string frameText, FrameRate frameRate, int year, int month, int day, bool parity)
            {
                HourText = hourText;
                MinuteText = minuteText;
                SecondText = secondText;
                FrameText = frameText;

                // Any "-" marks the entry incomplete. Any field that is not numeric also marks
                // the entry incomplete.
                int h, m, s, f;
                if (hourText.Contains("-") || MinuteText.Contains("-") || SecondText.Contains("-") || FrameText.Contains("-")
                    || !int.TryParse(HourText, out h) || !int.TryParse(MinuteText, out m) || !int.TryParse(SecondText, out s) || !int.TryParse(FrameText, out f))
                {
                    TimeCode = null;
                    Type = TimeCodeDataType.InValid;
                }
                else
                {
                    TimeCode = new Lib.Common.Time.TimeCode(frameRate, year, month, day, h, m, s, f, parity);
                    Type = TimeCodeDataType.Valid;
                }
            }

            public string FrameText { get; private set; }
            public string HourText { get; private set; }
            public string MinuteText { get; private set; }
            public string SecondText { get; private set; }
            public Lib.Common.Time.TimeCode? TimeCode { get; private set; }
            public TimeCodeDataType Type { get; private set; }

            /// <summary>
            /// Shows the placeholder "-- : -- : -- : --" when no TimeCode was parsed.
            /// </summary>
            public string GetShortString
            {
                get { return TimeCode != null ? TimeCode.Value.ToStringWithoutDateMax24Hour() : "-- : -- : -- : --"; }
            }
        }
    }
}
