/*
 * Shows a modal, always-on-top message dialog whose buttons, title, icon and texts are set up in
 * the constructor. A caller may pass a background action to ShowDialog: OK stays disabled while it
 * runs on a pool thread, and the completion callback marshals back to the UI thread to hide the
 * progress bar and either re-enable OK or show the error text. Every button and close override
 * records a result in _result and then calls the hiding Close, which runs the caller's close
 * action before closing the window.
 */
namespace Lib.Controls
{
    using System;
    using System.Windows;
    using Lib.Common;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// MessageBoxWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MessageBoxWindow : WindowResultBase
    {
        /// <summary>
        /// Set by ShowDialog(Action, Action) and invoked once per call to the hiding Close, just
        /// before the window really closes.
        /// </summary>
        private Action _closeAction;

        /// <summary>
        /// Shown in place of the message after the background action succeeds, but only when it is
        /// not null, empty or whitespace.
        /// </summary>
        private readonly String _endActionText;
        
        /// <summary>
        /// Starts as Cancel, so a window closed without any button or override setting another
        /// value reports Cancel.
        /// </summary>
        private MessageBoxResultEx _result = MessageBoxResultEx.Cancel;

        public MessageBoxWindow(Window ownerWindow, String messageBoxText, MessageBoxButtonEx button, MessageBoxImageEx icon, String okText, String noText, String cancelText, String endActionText = "", Boolean showProgressBar = false)
        {
            this.InitializeComponent();

            this.Owner = ownerWindow;
            if (ownerWindow != null)
            {
                this.Icon = ownerWindow.Icon;
            }
            // The window stays above other windows even when the owner is null.
            this.Topmost = true;

            this.SetMessageText(messageBoxText);
            this.SetOkCancelButton(button);
            this.SetTitleAndIcon(icon);
            this.SetDefaultButtonText(okText, noText, cancelText);

            this.ProgressBar.Visibility = showProgressBar ? Visibility.Visible : Visibility.Collapsed;
            this._endActionText = endActionText;
        }

        /// <summary>
        /// Returns only after the modal window closes, so the value is whichever result the last
        /// button or override recorded.
        /// </summary>
        public MessageBoxResultEx ShowDialog(Action action, Action cloaseAction)
        {
            this._closeAction = cloaseAction;
            if (action != null)
            {
                // Disabled before the action starts so OK cannot be pressed until the callback
                // re-enables it on success.
                this.SetOkButtonState(false);
                // Delegate.BeginInvoke runs the action on a thread-pool thread and passes the
                // action itself as AsyncState so the callback can call EndInvoke on it.
                action.BeginInvoke(this.MessageBoxActionCallback, action);
            }
            this.ShowDialog();
            return this._result;
        }

        private void MessageBoxActionCallback(IAsyncResult result)
        {
            Exception error = null;
            try
            {
                ((Action)result.AsyncState).EndInvoke(result);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            // The callback is not on the UI thread, so control updates are queued to the window's
            // dispatcher.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ProgressBar.Visibility = Visibility.Collapsed;
                if (error != null)
                {
                    // The action failed, so OK stays disabled and the error is shown instead.
                    this.SetMessageText(error.Message);
                    return;
                }
                this.SetOkButtonState(true);
                if (!String.IsNullOrWhiteSpace(this._endActionText))
                {
                    this.SetMessageText(this._endActionText);
                }
                return;
            }));
        }

        /// <summary>
        /// Hides Window.Close, so only calls made through a MessageBoxWindow reference run the
        /// close action; calls through a base-type reference skip it.
        /// </summary>
        public new void Close()
        {
            try
            {
                if (this._closeAction != null)
                {
                    this._closeAction();
                }
                return;
            }
            catch (Exception ex)
            {
                // An exception from the close action is rethrown later on the application
                // dispatcher, wrapped in a new Exception carrying its full text, rather than
                // escaping Close.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    throw new Exception(ex.ToString());
                }));
                return;
            }
            finally
            {
                // Runs whether the close action succeeds, throws or is null, so the window always
                // closes.
                base.Close();
            }
        }

        protected override void OkToCloseWindow()
        {
            this._result = MessageBoxResultEx.Ok;
            this.Close();
        }

        protected override void CancelToCloseWindow()
        {
            this._result = MessageBoxResultEx.Cancel;
            this.Close();
        }

        /// <summary>
        /// 메세지 수정
        /// </summary>
        private void SetMessageText(String messageBoxText)
        {
            this.tblMessageText.Text = messageBoxText;
        }

        /// <summary>
        /// OK, CANCEL 버튼 설정
        /// </summary>
        private void SetOkCancelButton(MessageBoxButtonEx button)
        {
            switch (button)
            {
                // Ok and Yes show the same single button; the wording comes from okText.
                case MessageBoxButtonEx.Ok:
                case MessageBoxButtonEx.Yes:
                    this.btnOk.Visibility = Visibility.Visible;
                    this.btnCancel.Visibility = Visibility.Collapsed;
                    this.btnNo.Visibility = Visibility.Collapsed;
                    break;

                case MessageBoxButtonEx.OkCancel:
                    this.btnOk.Visibility = Visibility.Visible;
                    this.btnCancel.Visibility = Visibility.Visible;
                    this.btnNo.Visibility = Visibility.Collapsed;
                    break;

                case MessageBoxButtonEx.OkNoCancel:
                    this.btnOk.Visibility = Visibility.Visible;
                    this.btnCancel.Visibility = Visibility.Visible;
                    this.btnNo.Visibility = Visibility.Visible;
                    break;

                // YesNo reuses btnOk for Yes, so a Yes answer is reported as Ok. Button values not
                // listed here leave the visibilities set in the markup.
                case MessageBoxButtonEx.YesNo:
                    this.btnOk.Visibility = Visibility.Visible;
                    this.btnCancel.Visibility = Visibility.Collapsed;
                    this.btnNo.Visibility = Visibility.Visible;
                    break;
            }
        }

        private void SetOkButtonState(Boolean enabled)
        {
            this.btnOk.IsEnabled = enabled;
        }

        /// <summary>
        /// Title, Icon 설정
        /// </summary>
        private void SetTitleAndIcon(MessageBoxImageEx icon)
        {
            // Any icon value other than Warning or Error falls back to Information; for example
            // Error gives the title "Error" and the image Error.png.
            String iconName = "Information";

            switch (icon)
            {
                case MessageBoxImageEx.Warning:
                    iconName = "Warning";
                    break;
                case MessageBoxImageEx.Error:
                    iconName = "Error";
                    break;
            }

            this.Title = iconName;
            // Pack URI for an image resource compiled into another assembly, named after the
            // chosen icon.
            Uri imageFilePath = new Uri(String.Format(@"pack://application:,,,/MultiCameraReview.Controls;component/Themes\Images\" + iconName + ".png"));

            this.imgIcon.Source = new BitmapImage(imageFilePath);
        }

        private void SetDefaultButtonText(String okText, String noText, String cancelText)
        {
            this.btnOk.Content = okText;
            this.btnNo.Content = noText;
            this.btnCancel.Content = cancelText;
        }

        /// <summary>
        /// 버튼 이벤트
        /// </summary>
        private void ButtonCancel_Click(System.Object sender, RoutedEventArgs e)
        {
            // The Cancel button records the same result as the initial default.
            this._result = MessageBoxResultEx.Cancel;
            this.Close();
        }

        private void ButtonNo_Click(System.Object sender, RoutedEventArgs e)
        {
            this._result = MessageBoxResultEx.No;
            this.Close();
        }

        private void ButtonOk_Click(System.Object sender, RoutedEventArgs e)
        {
            this._result = MessageBoxResultEx.Ok;
            this.Close();
        }
    }
}
