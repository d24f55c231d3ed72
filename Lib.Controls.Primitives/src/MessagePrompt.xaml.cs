/*
 * Shows a templated prompt that fades in when loaded and, unless its DataContext is marked for
 * manual removal, fades out and closes itself five seconds later. Closing does not remove the
 * control itself; it clears the MessagePromptAdorner open flag on the DataContext. The Loaded
 * handler starts the fade-in and the close timer, and the Unloaded handler stops the timer and
 * both storyboards and drops the timer so a later load builds a new one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Lib.Controls.Primitives
{
    [TemplatePart(Name = TP_BdForMsgPrompt_PART, Type = typeof(Border))]
    public class MessagePrompt : Control
    {
        private const string TP_BdForMsgPrompt_PART = "BdForMsgPrompt";

        /// <summary>
        /// Delay in milliseconds before the automatic close starts, so the fade-out begins five
        /// seconds after loading.
        /// </summary>
        private const double MonitorTime = 5000.0;

        static MessagePrompt()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MessagePrompt), new FrameworkPropertyMetadata(typeof(MessagePrompt)));
        }

        private DispatcherTimer _monitorCloseTimer = new DispatcherTimer();

        private Storyboard _loadStoryboard;
        private Storyboard _unloadStoryboard;

        public MessagePrompt()
        {
            Unloaded += MessagePrompt_Unloaded;
            Loaded += MessagePrompt_Loaded;
        }
        public override void OnApplyTemplate()
        {
            SetBdForMsgPrompt();
            base.OnApplyTemplate();
        }
        private void SetBdForMsgPrompt()
        {
            // The border is looked up only once; later template applications keep the first border
            // found.
            if (BdForMsgPrompt == null)
                BdForMsgPrompt = (Border)Template.FindName(TP_BdForMsgPrompt_PART, this);
        }

        private void StartMonitorToClose()
        {
            if (_monitorCloseTimer == null)
                _monitorCloseTimer = new DispatcherTimer();
            _monitorCloseTimer.Interval = TimeSpan.FromMilliseconds(MonitorTime);
            // The tick stops the timer first so the close runs once; with no border there is
            // nothing to fade, so the prompt closes at once.
            _monitorCloseTimer.Tick += (s, e) =>
            {
                _monitorCloseTimer.Stop();
                if (BdForMsgPrompt != null)
                {
                    UnLoadStoryboard();
                }
                else
                {
                    Close();
                }
            };
            _monitorCloseTimer.Start();
        }
        private void Close()
        {
            // The close works through the adorner's attached flag on the DataContext; the cast
            // yields null when the DataContext is not a DependencyObject.
            MessagePromptAdorner.SetIsOpenMessagePrompt(DataContext as DependencyObject, false);
        }

        private void LoadStoryboard()
        {
            // Fades the border's opacity from 0 to 1 over 200 ms; the storyboard is kept in a
            // field so Unloaded can stop and remove it.
            _loadStoryboard = new Storyboard();
            DoubleAnimationUsingKeyFrames DAKFFadeIn = new DoubleAnimationUsingKeyFrames();
            DAKFFadeIn.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0))));
            DAKFFadeIn.KeyFrames.Add(new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(200))));
            Storyboard.SetTargetProperty(DAKFFadeIn, new PropertyPath("Opacity"));
            Storyboard.SetTarget(DAKFFadeIn, BdForMsgPrompt);
            _loadStoryboard.Children.Add(DAKFFadeIn);
            _loadStoryboard.Begin();
        }
        private void UnLoadStoryboard()
        {
            _unloadStoryboard = new Storyboard();
            DoubleAnimationUsingKeyFrames DAKFFadeIn = new DoubleAnimationUsingKeyFrames();
            DAKFFadeIn.KeyFrames.Add(new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0))));
            DAKFFadeIn.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(200))));
            Storyboard.SetTargetProperty(DAKFFadeIn, new PropertyPath("Opacity"));
            Storyboard.SetTarget(DAKFFadeIn, BdForMsgPrompt);
            _unloadStoryboard.Children.Add(DAKFFadeIn);
            // Close runs only when the 200 ms fade to opacity 0 has finished, so the prompt stays
            // visible until it is fully transparent.
            _unloadStoryboard.Completed += (s, e) => { Close(); };
            _unloadStoryboard.Begin();
        }

        private void MessagePrompt_Loaded(object sender, RoutedEventArgs e)
        {
            // Forces the template to be applied so BdForMsgPrompt is found before the fade-in and
            // the timer tick check it.
            this.ApplyTemplate();
            if (BdForMsgPrompt != null)
            {
                LoadStoryboard();
            }
            // When the DataContext's manual-remove flag is set, no timer starts and the prompt
            // stays until the flag is changed elsewhere.
            if (!MessagePromptAdorner.GetIsManualRemove(this.DataContext as DependencyObject))
            {
                StartMonitorToClose();
            }


        }

        private void MessagePrompt_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_monitorCloseTimer != null)
            {
                _monitorCloseTimer.Stop();
                // Nulling the timer makes StartMonitorToClose create a fresh one if the control is
                // loaded again.
                _monitorCloseTimer = null;
            }
            if (_loadStoryboard != null)
            {
                _loadStoryboard.Stop();
                _loadStoryboard.Remove();
            }
            if (_unloadStoryboard != null)
            {
                _unloadStoryboard.Stop();
                _unloadStoryboard.Remove();
            }

        }

        private Border BdForMsgPrompt
        {
            get;
            set;
        }
    }
}
