/*
 * A fixed-width digit field in which each position holds one digit or a '-' placeholder, and
 * typing overwrites in place instead of inserting. Typed input selects the character at the caret
 * so it is replaced, then OnTextChanged moves the caret on. At the last position it raises
 * CursorEndToKeyRight so a subscriber can move to a neighbouring field, and wraps to the start
 * when nobody listens. Backspace turns digits back into '-' and raises CursorStartToKeyLeft at the
 * start. Delete and Escape are passed on as events, and paste is blocked. Clear, IsValid and
 * IsNull work on the placeholder text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Lib.Controls.Primitives;

namespace Lib.Controls
{
    public class TimeCodeTextBox : InputNumberValidatorTextBox
    {
        /// <summary>
        /// オブジェクト初期化
        /// </summary>
        public TimeCodeTextBox()
        {
            // These handlers keep IsFocus in step with keyboard focus.
            this.GotFocus += this.TimeCodeTextBox_GotFocus;
            this.LostFocus += this.TimeCodeTextBox_LostFocus;
        }

        /// <summary>
        /// コントロールの初期化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.IsNeedZero = true;
            // With undo off, Ctrl+Z cannot restore text that Backspace or Clear replaced.
            this.IsUndoEnabled = false;

            //  貼り付け不可
            this.ContextMenu = null;
            // Binding Ctrl+V to NotACommand takes the gesture from the built-in Paste command;
            // with the context menu removed, no paste route is left.
            this.InputBindings.Add(new KeyBinding(ApplicationCommands.NotACommand,
                                                  new KeyGesture(Key.V, ModifierKeys.Control)));

            // The field starts as all placeholders, one per character of MaximizeValue.
            base.Text = CalcNumValue("-");
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // The caret is past the last character, so nothing is inserted; the typed text travels
            // in the InputNumKey event args so a subscriber can use it. With no subscriber the
            // keystroke is simply dropped.
            if (this.SelectionStart == this.MaxLength)
            {
                this.RaiseCursorEndToKeyRight(new TimeCodeCusorMoveEventArgs(TimeCodeMoveType.InputNumKey, e.Text));
                e.Handled = true;
            }
            else
            {
                // Selecting the one character at the caret makes the typed character replace it,
                // so the length never changes.
                this.Select(this.SelectionStart, 1);
                base.OnPreviewTextInput(e);
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // Caret rules per change: after a '-' was written the caret stays on it; after the
            // last position it leaves or wraps; otherwise it steps right. Example with MaxLength
            // 2: typing at offset 0 moves the caret to 1, and typing at offset 1 raises the end
            // event or returns to 0.
            foreach (var change in e.Changes)
            {
                if (this.Text.Substring(change.Offset, 1) == "-")
                {
                    //始めのカーソル位置はそのままとする。
                    this.SelectionStart = change.Offset;
                }
                //終了直前時の場合
                else if (change.Offset == this.MaxLength - 1)
                {
                    if (!this.RaiseCursorEndToKeyRight())
                    {
                        this.SelectionStart = 0;
                    }
                }
                else
                {
                    this.SelectionStart = change.Offset + 1;
                }
            }
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Moving with the left button held does not reach the base, so dragging cannot widen the
        /// selection.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                return;
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// In read-only mode clicks are swallowed and the caret cannot be placed.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (this.IsReadOnly)
            {
                e.Handled = true;
                return;
            }

            base.OnPreviewMouseLeftButtonDown(e);
        }

        /// <summary>
        /// キーボードが押し込まれた時の処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Backspace takes two presses per digit. With "12" and the caret at 2, the first
                // press gives "1-". The second sees '-' and only moves the caret to 1. The third
                // gives "--".
                case Key.Back:
                    // BackSpace
                    if (this.SelectionStart > 0)
                    {
                        var chars = this.Text.ToCharArray();
                        if (chars[this.SelectionStart - 1] == '-')
                        {
                            //次のカーソル位置
                            this.SelectionStart--;
                        }
                        else
                        {
                            //チェンジする
                            chars[this.SelectionStart - 1] = '-';
                            this.Text = new string(chars);

                            //カーソル位置は変わらない。
                        }
                    }
                    else
                    {
                        // At position 0 there is nothing to erase, so a neighbouring field is told
                        // instead.
                        this.RaiseCursorStartToKeyLeft(new TimeCodeCusorMoveEventArgs(TimeCodeMoveType.BackKey));
                    }
                    e.Handled = true;
                    break;

                case Key.Space:
                    // Space skips a position without changing it; from the second-to-last position
                    // onward it leaves the field or wraps to 0.
                    if (this.SelectionStart >= this.MaxLength - 1)
                    {
                        if (!this.RaiseCursorEndToKeyRight())
                        {
                            this.SelectionStart = 0;
                        }
                    }
                    else
                    {
                        this.SelectionStart++;
                    }
                    e.Handled = true;
                    break;

                // Delete leaves the text alone; what it clears is up to the DeleteKeyToClear
                // subscriber.
                case Key.Delete:
                    // Delete
                    this.OnDeleteKeyToClear(EventArgs.Empty);
                    e.Handled = true;
                    break;

                case Key.Up:
                    //一時的にUpキーを使えなくする。
                    e.Handled = true;
                    break;

                case Key.Down:
                    e.Handled = true;
                    break;

                case Key.Escape:
                    // Esc
                    e.Handled = true;
                    this.OnEsc(EventArgs.Empty);
                    break;

                case Key.Left:
                    // 左カーソル
                    if (this.SelectionStart == 0)
                    {
                        // Left is not marked handled here. The event is queued on the dispatcher
                        // so the key's default handling finishes before the subscriber moves
                        // focus.
                        this.Dispatcher.BeginInvoke((Action)(() => this.RaiseCursorStartToKeyLeft()));
                    }
                    break;

                case Key.Right:
                    // 右カーソル
                    if (this.SelectionStart == this.MaxLength)
                    {
                        this.Dispatcher.BeginInvoke((Action)(() => this.RaiseCursorEndToKeyRight()));
                    }
                    break;
            }

            // Keys handled above never reach the base class's key handling.
            if (e.Handled)
            {
                return;
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// 最大値の桁数分だけ指定の文字を並べた文字列を作成します
        /// </summary>
        /// <param name="clearText"></param>
        /// <returns></returns>
        private string CalcNumValue(string clearText)
        {
            // The width is the character count of MaximizeValue in invariant form. For 59 it is 2,
            // so "-" becomes "--".
            var code = String.Empty;
            //最大値の桁数
            var max = this.MaximizeValue.ToString(CultureInfo.InvariantCulture).Length;

            for (var i = 0; i < max; i++)
            {
                code += clearText;
            }
            return code;
        }

        #region FocusEvents

        private void TimeCodeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.IsFocus = false;
        }

        private void TimeCodeTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            this.IsFocus = true;
        }

        #endregion

        //Operator

        /// <summary>
        /// 入力内容のクリア
        /// </summary>
        /// <param name="clearText">デフォルトの値</param>
        public void Clear(string clearText = "-")
        {
            this.Text = CalcNumValue(clearText);
        }

        /// <summary>
        /// テキスト欄のチェック
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            //値が不明(-)が入っている場合
            return this.Text.IndexOf("-", StringComparison.Ordinal) == -1;
        }

        /// <summary>
        /// テキスト欄のチェック
        /// </summary>
        /// <returns></returns>
        public bool IsNull()
        {
            // This is true only when the text is exactly two placeholders.
            return this.Text == "--";
        }

        /// <summary>
        /// 末尾から右へ移動する時に発生します
        /// </summary>
        public event EventHandler<TimeCodeCusorMoveEventArgs> CursorEndToKeyRight;

        /// <summary>
        /// 末尾から右へ移動するイベントを発生させるメソッド
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <returns>発生したかどうかのフラグ</returns>
        private bool RaiseCursorEndToKeyRight(TimeCodeCusorMoveEventArgs eventArgs = null)
        {
            // The return value tells callers whether anyone listened, so they can wrap the caret
            // themselves when nobody did. Select(0,0) then resets the caret to the start and
            // clears the selection for when focus returns.
            var state = false;
            var handler = this.CursorEndToKeyRight;
            if (handler != null)
            {
                handler(this, eventArgs ?? new TimeCodeCusorMoveEventArgs(TimeCodeMoveType.None));
                state = true;
                this.Select(0, 0);
            }
            return state;
        }

        public event EventHandler<TimeCodeCusorMoveEventArgs> CursorStartToKeyLeft;

        /// <summary>
        /// Like the end event, but it reports nothing back. With no subscriber the caret stays
        /// where it is.
        /// </summary>
        private void RaiseCursorStartToKeyLeft(TimeCodeCusorMoveEventArgs eventArgs = null)
        {
            var handler = this.CursorStartToKeyLeft;
            if (handler != null)
            {
                handler(this, eventArgs ?? new TimeCodeCusorMoveEventArgs(TimeCodeMoveType.None));
                this.Select(0, 0);
            }
        }

        public event EventHandler DeleteKeyToClear;

        private void OnDeleteKeyToClear(EventArgs e)
        {
            var handler = this.DeleteKeyToClear;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler Esc;

        private void OnEsc(EventArgs e)
        {
            var handler = this.Esc;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Set only by the GotFocus and LostFocus handlers.
        /// </summary>
        public bool IsFocus { get; private set; }
    }
}
