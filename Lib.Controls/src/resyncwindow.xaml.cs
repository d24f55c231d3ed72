/*
 * A modal progress window that runs a list of IResyncItem jobs on a background task while the
 * dialog is shown. ShowDialog starts the task and then blocks in the base dialog; the task runs
 * the items in order and updates the bar, text and buttons through Dispatcher.Invoke helpers,
 * because those controls belong to the UI thread. Cancel sets a flag that is checked between
 * items, and an exception stops the run, shows its message and makes OK close with the cancel
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Lib.Controls.Primitives;

namespace Lib.Controls
{
    /// <summary>
    /// ResyncWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ResyncWindow : WindowResultBase
    {
        /// <summary>
        /// Turned into a list once in the constructor, so repeated Count calls and the later loop
        /// do not enumerate a lazy source again.
        /// </summary>
        private readonly IEnumerable<IResyncItem> _resyncItems;

        /// <summary>
        /// Set by Cancel on the UI thread and read by the background task before each item; the
        /// running item always finishes.
        /// </summary>
        private bool _isCanceled;
        private bool _isFailed;
        private readonly string _doneMessage;


        public ResyncWindow(string processMessage, string doneMessage, IEnumerable<IResyncItem> resyncItems)
        {
            InitializeComponent();

            var iResyncItems = resyncItems == null ? null : resyncItems as IList<IResyncItem> ?? resyncItems.ToList();
            _resyncItems = iResyncItems;
            _doneMessage = doneMessage;

            // With zero or one item the bar is indeterminate and Cancel is hidden; with three
            // items the maximum is 3 and Cancel shows.
            ResyncProgress.IsIndeterminate = _resyncItems == null || !(iResyncItems.Count() > 1);
            SetProgressBarMaximumValue(_resyncItems == null ? 0 : iResyncItems.Count());
            SetProgressBarValue(0);
            SetTextMessage(processMessage);

            CancelButton.Visibility = _resyncItems != null && iResyncItems.Count() > 1 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            _isCanceled = true;
            SetTextMessage("Cancelling, please wait for current server synchronisation to finish");
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            // After a failed item, OK closes with the cancel result.
            if (_isFailed)
                CancelToCloseWindow();
            else
                OkToCloseWindow();
        }

        public new bool ShowDialog()
        {
            _isCanceled = false;
            _isFailed = false;

            // The task starts before base.ShowDialog blocks; its Invoke calls wait for the UI
            // thread, which the modal loop keeps running.
            System.Threading.Tasks.Task.Factory.StartNew(
                () =>
                {
                    if (_resyncItems != null)
                    {
                        var index = 0;
                        SetProgressBarMaximumValue(_resyncItems.Count());
                        SetProgressBarValue(0);
                        // During the run OK is disabled and Cancel is enabled;
                        // SetButtonState(true) reverses both.
                        SetButtonState(false);

                        try
                        {
                            foreach (var resyncItem in _resyncItems.TakeWhile(resyncItem => !_isCanceled))
                            {
                                // The index is raised before Execute, so the first item shows as 1
                                // of its total, e.g. "message 1/3".
                                SetProgressBarValue(++index);
                                SetTextMessage(string.Format("{0} {1}/{2}", resyncItem.GetMessage(), index, _resyncItems.Count()));
                                resyncItem.Execute();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Remaining items are skipped; OK is enabled and the exception text
                            // replaces the progress message.
                            _isFailed = true;
                            SetProgressBarVisibility(false);
                            SetButtonState(true);
                            SetTextMessage(ex.Message);
                            return;
                        }

                        SetProgressBarVisibility(false);
                        SetButtonState(true);
                    }

                    if (_isCanceled)
                    {
                        Dispatcher.Invoke(CancelToCloseWindow);
                    }

                    SetTextMessage(_doneMessage);
                });

            return base.ShowDialog();
        }

        private void SetTextMessage(string message)
        {
            Dispatcher.Invoke(() => { MessageTextBox.Text = message; });
        }

        private void SetProgressBarVisibility(bool visible)
        {
            Dispatcher.Invoke(() => { ResyncProgress.Visibility = visible ? Visibility.Visible : Visibility.Collapsed; });
        }

        private void SetProgressBarMaximumValue(int maximumValue)
        {
            Dispatcher.Invoke(() => { ResyncProgress.Maximum = maximumValue; });
        }

        private void SetProgressBarValue(int value)
        {
            Dispatcher.Invoke(() => { ResyncProgress.Value = value; });
        }

        private void SetButtonState(bool okEnabled)
        {
            Dispatcher.Invoke(
                () =>
                {
                    OkButton.IsEnabled = okEnabled;
                    CancelButton.IsEnabled = !okEnabled;
                });
        }
    }
}
