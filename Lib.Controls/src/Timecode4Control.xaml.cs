/*
 * Shows a millisecond value as four two-digit fields (hours, minutes, seconds, frames) and turns
 * edited fields back into milliseconds. Setting Ms runs OnMsChanged, which splits the value into
 * the text boxes and, in 24-hour mode, moves whole days into CurrentDateTime. Reading Ms rebuilds
 * the value from the boxes plus CurrentDateTime, and keeps the stored value while it still falls
 * in the displayed frame. UpdateMs and the confirm refresh read Ms and set it back, so the boxes
 * are rewritten only when the rebuilt value differs. Focus moves between boxes clear IsConfirm, so
 * the base class does not confirm in the middle of an edit.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Lib.Base;
using Lib.Common.Helper;

namespace Lib.Controls
{
    /// <summary>
    /// Timecode4Control.xaml 的互動邏輯
    /// </summary>
    public partial class TimeCode4Control : TimeCodeControl
    {
        /// <summary>
        /// 判斷TimecodTextBox是否為24小時制依賴屬性
        /// </summary>
        public static readonly DependencyProperty Is24HourProperty = DependencyProperty.Register("Is24Hour", typeof(bool), typeof(TimeCode4Control), new PropertyMetadata(false, OnIs24HourChangedCallback));

        /// <summary>
        /// 目前時間的依賴屬性
        /// </summary>
        public static readonly DependencyProperty CurrentDateTimeProperties = DependencyProperty.Register("CurrentDateTime", typeof(DateTime), typeof(TimeCode4Control), new PropertyMetadata(DateTime.MinValue));

        /// <summary>
        /// 毫秒依賴屬性
        /// </summary>
        public static readonly DependencyProperty MsProperty = DependencyProperty.Register("Ms", typeof(long), typeof(TimeCode4Control), new PropertyMetadata(0L, OnMsCallback));

        /// <summary>
        /// Last strings given to the TimeCodeNumRange properties, kept only so their getters can
        /// return them; the ranges themselves are applied to the boxes.
        /// </summary>
        private string _timeCodeNumRange1 = null;
        private string _timeCodeNumRange2 = null;
        private string _timeCodeNumRange3 = null;
        private string _timeCodeNumRange4 = null;

        /// <summary>
        /// 靜態建構子
        /// </summary>
        static TimeCode4Control()
        {
            // WPF merges this changed callback with the one registered in TimeCodeControl, so
            // changing IsReadOnly here runs both the base focus handling and the per-box cursor
            // handling below.
            IsReadOnlyProperty.OverrideMetadata(typeof(TimeCode4Control), new PropertyMetadata(false, OnIsReadOnlyCallback));
        }

        /// <summary>
        /// Is24Hour  屬性改變呼叫
        /// </summary>
        /// <param name="newValue">值</param>
        private void OnIs24HourChangedCallback(object newValue)
        {
            // Only the hour box range changes: 23 caps a clock hour, while 99 lets the hours field
            // hold any two-digit duration.
            if (newValue.ToBoolean())
            {
                this.timeCodeTextBox1.MinimizeValue = 0;
                this.timeCodeTextBox1.MaximizeValue = 23;
            }
            else
            {
                this.timeCodeTextBox1.MinimizeValue = 0;
                this.timeCodeTextBox1.MaximizeValue = 99;
            }
        }

        /// <summary>
        /// Is24Hour  屬性改變呼叫
        /// </summary>
        /// <param name="d">參考元素</param>
        /// <param name="e">委派變更項目</param>
        private static void OnIs24HourChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeCode4Control)d).OnIs24HourChangedCallback(e.NewValue);
        }

        /// <summary>
        /// Gets or sets a value indicating whether 是否為24小時制
        /// </summary>
        public bool Is24Hour
        {
            get { return (bool)this.GetValue(Is24HourProperty); }
            set { this.SetValue(Is24HourProperty, value); }
        }

        /// <summary>
        /// 目前時間
        /// </summary>
        public DateTime CurrentDateTime
        {
            get { return (DateTime)this.GetValue(CurrentDateTimeProperties); }
            set { this.SetValue(CurrentDateTimeProperties, value); }
        }

        /// <summary>
        /// Ms屬性改變委派
        /// </summary>
        /// <param name="newValue">值</param>
        private void OnMsChanged(object newValue)
        {
            var ms = newValue.ToInt64();
            // -1 is what Clear writes. Any negative value returns here and leaves the boxes and
            // CurrentDateTime as they are, so the text Clear put in stays visible.
            if (ms <= -1)
            {
                return;
            }

            // Ms counts from DateTime tick zero. In 24-hour mode whole days go into CurrentDateTime
            // and only the remainder is shown. E.g. 90,061,040 ms is one day plus 01:01:01.040, so
            // CurrentDateTime becomes day two at midnight. Values past DateTime.MaxValue throw
            // here.
            var tempDate = new DateTime(ms * TimeSpan.TicksPerMillisecond);
            this.CurrentDateTime = new DateTime(tempDate.Year, tempDate.Month, tempDate.Day);
            var ts = TimeSpan.FromMilliseconds(ms);
            // 24-hour mode shows ts.Hours (0–23) and leaves the days to CurrentDateTime, so 30 h
            // shows 06. Otherwise TotalHours is truncated and capped at 99: 30 h shows 30, and 120
            // h shows 99 while minutes and seconds still come from the real value. The hours field
            // then carries the days, so CurrentDateTime stays at day one.
            if (this.Is24Hour)
            {
                this.timeCodeTextBox1.Text = ts.Hours.ToString("D2", NumberFormatInfo.InvariantInfo);
            }
            else
            {
                this.CurrentDateTime = DateTime.MinValue;
                var hour = (int)ts.TotalHours;
                if (hour > 99)
                {
                    hour = 99;
                }

                this.timeCodeTextBox1.Text = hour.ToString("D2", NumberFormatInfo.InvariantInfo);
            }

            this.timeCodeTextBox2.Text = ts.Minutes.ToString("D2", NumberFormatInfo.InvariantInfo);
            this.timeCodeTextBox3.Text = ts.Seconds.ToString("D2", NumberFormatInfo.InvariantInfo);
            // Frames come only from the sub-second milliseconds, converted with the current
            // VideoStandard; for 01:01:01.040 only the 40 ms reach MsToFrame.
            this.timeCodeTextBox4.Text = TimeCodeHelper.MsToFrame(ts.Milliseconds, this.VideoStandard).ToString("D2", NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Ms屬性改變委派
        /// </summary>
        /// <param name="d">依賴元素</param>
        /// <param name="e">委派變更項目</param>
        private static void OnMsCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeCode4Control)d).OnMsChanged(e.NewValue);
        }

        /// <summary>
        /// 毫秒
        /// </summary>
        public long Ms
        {
            get
            {
                // Reading Ms returns -1 when any box fails its own IsValid, so callers must treat
                // -1 as empty rather than as a time.
                if (!this.IsValid())
                {
                    return -1;
                }

                // The stored property value, kept so that precision finer than one frame is not
                // lost when nothing visible changed.
                var orignMs = (long)this.GetValue(MsProperty);

                // These parses rely on the IsValid check above having accepted every box.
                var frame = int.Parse(this.timeCodeTextBox4.Text);
                var ms = TimeCodeHelper.FrameToMs(frame, this.VideoStandard);

                // Days stay 0 while the hours box may go up to 99. TimeSpan accepts hours past 23
                // and carries them into days, so 30:00:00 gives 108,000,000 ms.
                var orignTimeSpan = new TimeSpan(
                    0,
                    int.Parse(this.timeCodeTextBox1.Text),
                    int.Parse(this.timeCodeTextBox2.Text),
                    int.Parse(this.timeCodeTextBox3.Text),
                    (int)ms);
                var orignMsValue = orignTimeSpan.TotalMilliseconds;
                // Dividing by 10,000 ticks per millisecond turns the date part into milliseconds,
                // adding back the whole days that 24-hour mode split off.
                var tc5controlbaseDate = this.CurrentDateTime.Ticks / 10000;
                orignMsValue += tc5controlbaseDate;
                var orignFrame = TimeCodeHelper.MsToFrame(orignMsValue, this.VideoStandard);
                var originFrame = TimeCodeHelper.MsToFrame(orignMs, this.VideoStandard);

                // If the rebuilt and stored values land on the same frame, nothing the fields can
                // show has changed, so the stored value is returned with its sub-frame
                // milliseconds. Otherwise the rebuilt value is returned, truncated to a whole
                // millisecond.
                if (orignFrame == originFrame)
                {
                    return orignMs;
                }
                else
                {
                    return (long)orignMsValue;
                }
            }

            // Setting the same value again raises no changed callback, so the boxes are not
            // rewritten; ResetMs calls OnMsChanged directly for that case.
            set { this.SetValue(MsProperty, value); }
        }

        /// <summary>
        /// 建構子
        /// </summary>
        public TimeCode4Control()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// IsReadOnly變更
        /// </summary>
        /// <param name="newValue">最新值</param>
        private void OnIsReadOnlyCallback(object newValue)
        {
            // Outside edit mode nothing changes here. In edit mode, going read-only gives every
            // box and the three extra elements the hand cursor. Going editable resets the cursors,
            // focuses the first box and puts the caret at its start, ready for typing.
            var tempObj = newValue.ToBoolean();
            if (tempObj && this.IsSupportEditMode)
            {
                this.timeCodeTextBox1.Cursor = Cursors.Hand;
                this.timeCodeTextBox11.Cursor = Cursors.Hand;
                this.timeCodeTextBox2.Cursor = Cursors.Hand;
                this.timeCodeTextBox22.Cursor = Cursors.Hand;
                this.timeCodeTextBox3.Cursor = Cursors.Hand;
                this.timeCodeTextBox33.Cursor = Cursors.Hand;
                this.timeCodeTextBox4.Cursor = Cursors.Hand;
            }
            else if (!tempObj && this.IsSupportEditMode)
            {
                this.timeCodeTextBox1.Cursor = null;
                this.timeCodeTextBox11.Cursor = null;
                this.timeCodeTextBox2.Cursor = null;
                this.timeCodeTextBox22.Cursor = null;
                this.timeCodeTextBox3.Cursor = null;
                this.timeCodeTextBox33.Cursor = null;
                this.timeCodeTextBox4.Cursor = null;
                this.timeCodeTextBox1.Focus();
                this.timeCodeTextBox1.SelectionStart = 0;
            }
        }

        /// <summary>
        /// IsReadOnly變更
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">
        /// e.NewValue = Boolean whether it's read only
        /// e.OldValue = Boolean whether it was read only
        /// </param>
        private static void OnIsReadOnlyCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeCode4Control)d).OnIsReadOnlyCallback(e.NewValue);
        }

        /// <summary>
        /// 游標移到尾端後往右按
        /// </summary>
        /// <param name="sender">介面元素</param>
        /// <param name="e">事件回傳物件</param>
        private void TimeCodeTextBox_CursorEndToKeyRight(object sender, TimeCodeCusorMoveEventArgs e)
        {
            // IsConfirm is cleared only for the focus move: the box losing focus raises LostFocus,
            // which bubbles to the control and would otherwise raise Confirm while the user is
            // still typing.
            this.IsConfirm = false;
            TextBox targetTextBox;
            TimeCodeExtensions.SetRigthFocus((TextBox)sender, this.Layout, false, out targetTextBox);
            this.IsConfirm = true;
            if (e.MoveType != TimeCodeMoveType.InputNumKey)
            {
                return;
            }

            // When typing a digit caused the move, that character (carried in e.Tag) starts as a
            // text composition on the next box, so the keystroke that overflowed one field becomes
            // the first digit of the next.
            var tag = e.Tag.ToString();
            if (targetTextBox is TimeCodeTextBox)
            {
                //// 直接激發input的manager，讓下一個textbox接收input進來的數值
                TextCompositionManager.StartComposition(new TextComposition(InputManager.Current, targetTextBox, tag));
            }
        }

        /// <summary>
        /// 游標移到前端後往左按
        /// </summary>
        /// <param name="sender">介面元素</param>
        /// <param name="e">事件回傳物件</param>
        private void TimeCodeTextBox_CursorStartToKeyLeft(object sender, TimeCodeCusorMoveEventArgs e)
        {
            this.IsConfirm = false;
            TextBox targetTextBox;
            TimeCodeExtensions.SetLeftFocus((TextBox)sender, this.Layout, false, out targetTextBox);
            this.IsConfirm = true;
            if (e.MoveType != TimeCodeMoveType.BackKey)
            {
                return;
            }

            // KeyEventArgs needs a presentation source; without an active one no Backspace is
            // replayed.
            if (Keyboard.PrimaryDevice.ActiveSource == null)
            {
                return;
            }

            // A synthetic Backspace PreviewKeyDown is raised on the box to the left, so a
            // Backspace at the start of a field goes on to delete in the previous field.
            var keyExitArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Back) { RoutedEvent = Keyboard.PreviewKeyDownEvent };
            targetTextBox.RaiseEvent(keyExitArgs);
        }

        /// <summary>
        /// 清除TIMECODE屬於目前imecode框的資料
        /// </summary>
        /// <param name="sender">介面元素</param>
        /// <param name="e">事件回傳物件</param>
        private void TimeCodeTextBox_DeleteKeyToClear(object sender, EventArgs e)
        {
            // Writes dashes directly and leaves the Ms property untouched; IsNull checks for
            // exactly these "--" strings.
            this.timeCodeTextBox1.Text = "--";
            this.timeCodeTextBox2.Text = "--";
            this.timeCodeTextBox3.Text = "--";
            this.timeCodeTextBox4.Text = "--";
            this.timeCodeTextBox1.Focus();
            this.timeCodeTextBox1.SelectionStart = 0;
        }

        /// <summary>
        /// 按下Esc時觸發Esc事件
        /// </summary>
        /// <param name="sender">介面元素</param>
        /// <param name="e">事件回傳物件</param>
        private void TimeCodeTextBox_Esc(object sender, EventArgs e)
        {
            // Esc from any box goes to the base, which moves focus to the nearest focusable
            // ancestor and then raises Esc.
            this.OnEsc();
        }

        /// <summary>
        /// 文字改變事件
        /// </summary>
        /// <param name="sender">介面元素</param>
        /// <param name="e">事件回傳物件</param>
        private void TimeCodeTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Any box's text change is forwarded as the control's single TextChanged event.
            this.OnTextChanged();
        }

        /// <summary>
        /// 給第一個timecodetextbox focus
        /// </summary>
        /// <returns>是否focus成功</returns>
        public bool GotFristTcCodeFocus()
        {
            // The caret is placed first so focus lands at the start of the hours field; the result
            // is whatever Focus reports.
            this.timeCodeTextBox1.SelectionStart = 0;
            return this.timeCodeTextBox1.Focus();
        }

        /// <summary>
        /// 重設毫秒
        /// </summary>
        public void ResetMs()
        {
            // Reads the raw stored value instead of the Ms getter and calls OnMsChanged directly.
            // This discards edits in the boxes even though the value is unchanged and setting it
            // would raise no callback.
            var orignMs = (long)this.GetValue(MsProperty);
            this.OnMsChanged(orignMs); // Sync to textbox
        }

        /// <summary>
        /// 更新時間碼
        /// </summary>
        public void UpdateMs()
        {
            // The getter rebuilds the value from the boxes; writing it back fires the changed
            // callback only if the value differs, which then reformats the boxes. Invalid boxes
            // give -1, which is stored and leaves the boxes as they are.
            this.Ms = this.Ms;
        }

        /// <summary>
        /// 清除內容
        /// </summary>
        public void Clear()
        {
            // The boxes are cleared before Ms is set to -1; OnMsChanged ignores negative values,
            // so the cleared text stays.
            this.timeCodeTextBox1.Clear("-");
            this.timeCodeTextBox2.Clear("-");
            this.timeCodeTextBox3.Clear("-");
            this.timeCodeTextBox4.Clear("-");
            this.Ms = -1;
        }

        /// <summary>
        /// 判斷是否可用
        /// </summary>
        /// <returns>是否可用</returns>
        public bool IsValid()
        {
            // All four boxes must pass their own check; && stops at the first box that fails.
            return this.timeCodeTextBox1.IsValid()
                && this.timeCodeTextBox2.IsValid()
                && this.timeCodeTextBox3.IsValid()
                && this.timeCodeTextBox4.IsValid();
        }

        /// <summary>
        /// 判斷Timecode是否全為空
        /// </summary>
        /// <returns>是否全為空</returns>
        public bool IsNull()
        {
            // True only when all four boxes hold exactly "--", as written by the Delete key
            // handler; Ms is not consulted.
            if (this.timeCodeTextBox1.Text == "--"
                && this.timeCodeTextBox2.Text == "--"
                && this.timeCodeTextBox3.Text == "--"
                && this.timeCodeTextBox4.Text == "--")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 按Confirm時刷新一次值
        /// </summary>
        protected override void OnConfirm()
        {
            // The same read-and-write-back as UpdateMs, done before base.OnConfirm so Confirm
            // handlers see the refreshed value.
            if (this.IsAutoChangedValue)
            {
                this.Ms = this.Ms;
            }

            base.OnConfirm();
        }

        /// <summary>
        /// Gets or sets 第一個TimecodTextBox的範圍
        /// </summary>
        public string TimeCodeNumRange1
        {
            get { return this._timeCodeNumRange1; }
            set
            {
                this._timeCodeNumRange1 = value;
                // The string is passed on to the box as it is; this class never parses it.
                TimeCodeExtensions.SetNumRanage(this.timeCodeTextBox1, value);
            }
        }

        /// <summary>
        /// Gets or sets 第二個TimecodTextBox的範圍
        /// </summary>
        public string TimeCodeNumRange2
        {
            get { return this._timeCodeNumRange2; }
            set
            {
                this._timeCodeNumRange2 = value;
                TimeCodeExtensions.SetNumRanage(this.timeCodeTextBox2, value);
            }
        }

        /// <summary>
        /// Gets or sets 第三個TimecodTextBox的範圍
        /// </summary>
        public string TimeCodeNumRange3
        {
            get { return this._timeCodeNumRange3; }
            set
            {
                TimeCodeExtensions.SetNumRanage(this.timeCodeTextBox3, value);
                this._timeCodeNumRange3 = value;
            }
        }

        /// <summary>
        /// Gets or sets 第四個TimecodTextBox的範圍
        /// </summary>
        public string TimeCodeNumRange4
        {
            get { return this._timeCodeNumRange4; }
            set
            {
                this._timeCodeNumRange4 = value;
                TimeCodeExtensions.SetNumRanage(this.timeCodeTextBox4, value);
            }
        }

        /// <summary>
        /// Gets 取得不包含日期的 TimecodeCtrolWithoutDate
        /// </summary>
        public string TimeCodeWithoutDate
        {
            get
            {
                // Box texts joined as shown, e.g. "01:02:03:04", or "--:--:--:--" after the Delete
                // key handler; CurrentDateTime is not included.
                return string.Format("{0}:{1}:{2}:{3}", this.timeCodeTextBox1.Text, this.timeCodeTextBox2.Text, this.timeCodeTextBox3.Text, this.timeCodeTextBox4.Text);
            }
        }

        /// <summary>
        /// Gets or sets 轉換Frame
        /// </summary>
        public long Frame
        {
            get
            {
                // Uses a fixed 40 ms per frame (1000 / 25), independent of VideoStandard: Ms 1,000
                // gives 25, and setting Frame to 50 sets Ms to 2,000. Integer division drops
                // partial frames, so 1,039 ms also gives 25, and -1 passes through as no value.
                var tempMs = this.Ms;
                if (tempMs == -1)
                {
                    return -1;
                }
                else
                {
                    return tempMs / (1000 / 25);
                }
            }

            set
            {
                var tempMs = value * (1000 / 25);
                this.Ms = tempMs;
            }
        }

        protected override bool IsInputFocus
        {
            get
            {
                // True while any of the four boxes reports focus.
                return this.timeCodeTextBox1.IsFocus || this.timeCodeTextBox2.IsFocus || this.timeCodeTextBox3.IsFocus || this.timeCodeTextBox4.IsFocus;
            }
        }
    }
}
