/*
 * Shows a modal message box with a cancel button and up to three choice buttons, and reports which
 * one closed it as an integer. The constructor fills in the text, title and icon and hides choice
 * buttons without text. ShowDialog(Action, Action) runs an optional action before showing and
 * keeps a close action that Close runs first. Cancel yields 0, OkToCloseWindow 1, a choice button
 * the integer in its Tag, and -1 remains if nothing set a result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Lib.Controls
{
    /// <summary>
    /// MessageBoxChoiceWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MessageBoxChoiceWindow : WindowResultBase
    {
        /// <summary>
        /// Set by ShowDialog(Action, Action) and run by Close before the window itself closes.
        /// </summary>
        private Action closeAction;

        public MessageBoxChoiceWindow(Window ownerWindow, string messageBoxText, MessageBoxImageEx icon, string cancelText, string choice1Text, string choice2Text = null, string choice3Text = null)
        {
            InitializeComponent();

            this.Owner = ownerWindow;
            if (ownerWindow != null)
            {
                this.Icon = ownerWindow.Icon;
            }
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Topmost = true;

            this.SetMessageText(messageBoxText);
            this.SetTitleAndIcon(icon);
            this.SetDefaultButtonText(cancelText, choice1Text, choice2Text, choice3Text);
        }

        /// <summary>
        /// Stays -1 unless a button handler, OkToCloseWindow or CancelToCloseWindow sets it before
        /// closing.
        /// </summary>
        private int _result = -1;

        /// <summary>
        /// Stores the close action and runs the optional action before the window appears, then
        /// blocks in the modal ShowDialog and returns _result.
        /// </summary>
        public int ShowDialog(Action action, Action cloaseAction)
        {
            this.closeAction = cloaseAction;

            if (action != null)
            {
                action();
            }

            this.ShowDialog();

            return _result;
        }

        /// <summary>
        /// Hides Window.Close rather than overriding it, so only calls made through this type run
        /// closeAction. An exception from that action is rethrown later on the dispatcher, wrapped
        /// with its text, while finally still closes the window.
        /// </summary>
        public new void Close()
        {
            try
            {
                if (this.closeAction != null)
                {
                    this.closeAction();
                }
            }
            catch (Exception e)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    throw new Exception(e.ToString());
                }));
            }
            finally
            {
                base.Close();
            }
        }

        protected override void OkToCloseWindow()
        {
            this._result = 1;
            this.Close();
        }

        protected override void CancelToCloseWindow()
        {
            this._result = 0;
            this.Close();
        }

        private void SetMessageText(string messageBoxText)
        {
            tblMessageText.Text = messageBoxText;
        }

        private void SetTitleAndIcon(MessageBoxImageEx icon)
        {
            string name = null;

            switch (icon)
            {
                case MessageBoxImageEx.Warning:
                    name = "Warning";
                    break;
                case MessageBoxImageEx.Question:
                    name = "Information";
                    break;
                case MessageBoxImageEx.Error:
                    name = "Error";
                    break;
                default:
                    name = "Information";
                    break;
            }

            this.Title = name;

            // Builds a pack URI to a PNG named after the title, so each name chosen above needs a
            // matching image resource.
            var imgSource = new Uri(string.Format("pack://application:,,,/MultiCameraReview.Controls;component/Themes\\Images\\" + name + ".png"));
            imgIcon.Source = new BitmapImage(imgSource);
        }

        private void SetDefaultButtonText(string cancelText, string choice1Text, string choice2Text, string choice3Text)
        {
            btnCancel.Content = cancelText;

            // Null or empty choice text collapses that button; the cancel button is always shown.
            if (string.IsNullOrEmpty(choice1Text))
                this.btnChoice1.Visibility = Visibility.Collapsed;
            else
                btnChoice1.Content = choice1Text;

            if (string.IsNullOrEmpty(choice2Text))
                this.btnChoice2.Visibility = Visibility.Collapsed;
            else
                btnChoice2.Content = choice2Text;

            if (string.IsNullOrEmpty(choice3Text))
                this.btnChoice3.Visibility = Visibility.Collapsed;
            else
                btnChoice3.Content = choice3Text;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            _result = 0;
            Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            // Each choice button's Tag must hold an integer string, which becomes the dialog
            // result; otherwise int.Parse throws before the window closes.
            _result = int.Parse(button.Tag.ToString());
            Close();
        }
    }
}
