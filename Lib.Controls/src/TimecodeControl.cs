/*
 * Base for timecode input controls. It holds the read-only, edit-mode, video standard, refresh and
 * highlight settings as dependency properties, and raises Enter, Esc, Confirm and Edit as Direct
 * routed events plus a plain TextChanged event. Enter comes from preview key down, Confirm from
 * LostFocus while IsConfirm is true, and Edit from a left click in edit mode, which also clears
 * IsReadOnly. Derived controls call OnEsc and OnTextChanged from their own inputs, override
 * OnConfirm to refresh their value first, and clear IsConfirm around internal focus moves.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Lib.Base;
using Lib.Common;
using Lib.Common.Enum;

namespace Lib.Controls
{
    /// <summary>
    /// 屬於TimeCode介面的共同自訂元件
    /// </summary>
    public class TimeCodeControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 只讀屬性
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TimeCodeControl), new PropertyMetadata(false, OnIsReadOnlyCallback));

        /// <summary>
        /// 是否支援編輯
        /// </summary>
        public static readonly DependencyProperty IsSupportEditModeProperty = DependencyProperty.Register("IsSupportEditMode", typeof(bool), typeof(TimeCodeControl), new PropertyMetadata(false));

        /// <summary>
        /// 視頻規格
        /// </summary>
        public static readonly DependencyProperty VideoStandardProperty = DependencyProperty.Register("VideoStandard", typeof(VideoStandard), typeof(TimeCodeControl), new PropertyMetadata(VideoStandard.Dvd_Ntsc));

        /// <summary>
        /// 值是否於失去焦點時被刷新
        /// </summary>
        public static readonly DependencyProperty IsAutoChangedValueProperty = DependencyProperty.Register("IsAutoChangedValue", typeof(bool), typeof(TimeCodeControl), new PropertyMetadata(false));

        /// <summary>
        /// 輸入錯誤是否使框框紅色
        /// </summary>
        public static readonly DependencyProperty IsHighlightForErrorProperty = DependencyProperty.Register("IsHighlightForError", typeof(bool), typeof(TimeCodeControl), new PropertyMetadata(false));

        /// <summary>
        /// Starts true, so losing focus confirms by default; derived controls set it false only
        /// while they move focus between their own inputs.
        /// </summary>
        private bool _isConfirm = true;

        /// <summary>
        /// Is ReadOnly Callback委派
        /// </summary>
        /// <param name="newValue">是否唯讀</param>
        private void OnIsReadOnlyCallback(object newValue)
        {
            // Read-only removes keyboard focus from the control itself. In edit mode the hand
            // cursor shows it can be clicked to edit, and going editable restores the arrow.
            if (newValue.ToBoolean())
            {
                this.Focusable = false;
                if (this.IsSupportEditMode)
                {
                    this.Cursor = Cursors.Hand;
                }
            }
            else
            {
                this.Focusable = true;
                if (this.IsSupportEditMode)
                {
                    this.Cursor = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// Is ReadOnly Callback委派
        /// </summary>
        /// <param name="d">屬性擁有的物件</param>
        /// <param name="e">異動物件</param>
        private static void OnIsReadOnlyCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeCodeControl)d).OnIsReadOnlyCallback(e.NewValue);
        }

        /// <summary>
        /// 碼表Enter事件
        /// </summary>
        public static readonly RoutedEvent EnterEvent = EventManager.RegisterRoutedEvent("Enter", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(TimeCodeControl));

        /// <summary>
        /// 碼表Esc事件
        /// </summary>
        public static readonly RoutedEvent EscEvent = EventManager.RegisterRoutedEvent("Esc", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(TimeCodeControl));

        /// <summary>
        /// 碼表Confirm事件
        /// </summary>
        public static readonly RoutedEvent ConfirmEvent = EventManager.RegisterRoutedEvent("Confirm", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(TimeCodeControl));

        /// <summary>
        /// 碼表Edit事件
        /// </summary>
        public static readonly RoutedEvent EditEvent = EventManager.RegisterRoutedEvent("Edit", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(TimeCodeControl));

        /// <summary>
        /// 建構式
        /// </summary>
        public TimeCodeControl()
            : base()
        {
            // LostFocus bubbles, so this handler also runs when focus leaves any child element,
            // not only the control itself.
            this.Focusable = true;
            this.LostFocus += this.TimeCodeControl_LostFocus;
        }

        /// <summary>
        /// TimeCodeControl_LostFocus
        /// </summary>
        /// <param name="sender">介面元素</param>
        /// <param name="e">事件回傳物件</param>
        private void TimeCodeControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // Derived controls clear IsConfirm during internal focus moves, so only a real exit
            // from the control confirms.
            if (this.IsConfirm)
            {
                this.OnConfirm();
            }
        }

        /// <summary>
        /// 當Confirm事件發生時
        /// </summary>
        protected virtual void OnConfirm()
        {
            this.RaiseEvent(new RoutedEventArgs(ConfirmEvent, this));
        }

        /// <summary>
        /// 當Enter事件發生時
        /// </summary>
        protected virtual void OnEnter()
        {
            this.RaiseEvent(new RoutedEventArgs(EnterEvent, this));
        }

        /// <summary>
        /// 當Esc事件發生時
        /// </summary>
        protected virtual void OnEsc()
        {
            // 將焦點放置父控制項
            for (DependencyObject parent = this.Parent; parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                // The walk starts at the logical Parent and then follows visual parents; the first
                // focusable UIElement takes focus, so keyboard focus leaves the inputs before Esc
                // is raised.
                UIElement elementParent = parent as UIElement;
                if (elementParent != null && elementParent.Focusable)
                {
                    elementParent.Focus();
                    break;
                }
            }

            this.RaiseEvent(new RoutedEventArgs(EscEvent, this));
        }

        /// <summary>
        /// 預覽按下按鍵
        /// </summary>
        /// <param name="e">事件回傳物件</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Enter is raised before base handling, and e is not marked handled, so the key still
            // reaches the inner inputs afterwards.
            if (e.Key == Key.Enter)
            {
                this.OnEnter();
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// 預覽滑鼠按鈕為左鍵時
        /// </summary>
        /// <param name="e">事件回傳物件</param>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (this.IsSupportEditMode)
            {
                // Clearing IsReadOnly runs the read-only callbacks first (focusable again, plus
                // any derived handling) only if it was true. Edit is raised on every click in edit
                // mode, even when the control is already editable.
                this.IsReadOnly = false;
                this.RaiseEvent(new RoutedEventArgs(EditEvent, this));
            }

            base.OnPreviewMouseLeftButtonDown(e);
        }

        /// <summary>
        /// 文字改變事件委派
        /// </summary>
        protected virtual void OnTextChanged()
        {
            // A plain CLR event raised with EventArgs.Empty; with no subscriber nothing happens.
            if (this.TextChanged != null)
            {
                this.TextChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 當Enter事件發生時
        /// </summary>
        public event RoutedEventHandler Enter
        {
            add { this.AddHandler(EnterEvent, value); }
            remove { this.RemoveHandler(EnterEvent, value); }
        }

        /// <summary>
        /// 當Esc事件發生時
        /// </summary>
        public event RoutedEventHandler Esc
        {
            add { this.AddHandler(EscEvent, value); }
            remove { this.RemoveHandler(EscEvent, value); }
        }

        /// <summary>
        /// 當Confirm事件發生時
        /// </summary>
        public event RoutedEventHandler Confirm
        {
            add { this.AddHandler(ConfirmEvent, value); }
            remove { this.RemoveHandler(ConfirmEvent, value); }
        }

        /// <summary>
        /// 當Edit事件發生時
        /// </summary>
        public event RoutedEventHandler Edit
        {
            add { this.AddHandler(EditEvent, value); }
            remove { this.RemoveHandler(EditEvent, value); }
        }

        /// <summary>
        /// 文字改變事件
        /// </summary>
        public event EventHandler TextChanged;

        /// <summary>
        /// Gets or sets a value indicating whether 是否只讀
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)this.GetValue(IsReadOnlyProperty); }
            set { this.SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether 是否支援編輯模式
        /// </summary>
        public bool IsSupportEditMode
        {
            get { return (bool)this.GetValue(IsSupportEditModeProperty); }
            set { this.SetValue(IsSupportEditModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets 狀態確認
        /// </summary>
        protected bool IsConfirm
        {
            get { return this._isConfirm; }
            set { this._isConfirm = value; }
        }

        /// <summary>
        /// Gets 控制項是否focus
        /// </summary>
        protected virtual bool IsInputFocus
        {
            // Defaults to false; derived controls override it to report whether one of their inner
            // inputs has focus.
            get { return false; }
        }

        /// <summary>
        /// Gets or sets 視頻規格
        /// </summary>
        public VideoStandard VideoStandard
        {
            get { return (VideoStandard)this.GetValue(VideoStandardProperty); }
            set { this.SetValue(VideoStandardProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether 失去焦點時被刷新
        /// </summary>
        public bool IsAutoChangedValue
        {
            get { return (bool)this.GetValue(IsAutoChangedValueProperty); }
            set { this.SetValue(IsAutoChangedValueProperty, value); }
        }

        /// <summary>
        /// 錯誤輸入是否highlight
        /// </summary>
        public bool IsHighlightForError
        {
            get { return (bool)this.GetValue(IsHighlightForErrorProperty); }
            set { this.SetValue(IsHighlightForErrorProperty, value); }
        }
    }
}
