/*
 * Runs an indeterminate wait animation in which ItemCount small elements built from ItemTemplate
 * slide in from the left, pause near the middle and run off to the right, then the cycle repeats
 * after a one-second pause. The elements are created once, when the template is applied, on the
 * template's canvas. Each load builds one storyboard per element; the last storyboard's Completed
 * starts a System.Timers timer whose Elapsed handler marshals back to the UI thread to restart all
 * of them. Escape can cancel through CancelAction and the Remove event, and unloading stops the
 * storyboards and disposes the timer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Diagnostics.CodeAnalysis;
using System.Timers;

namespace Lib.Controls.Primitives
{
    [TemplatePart(Name = TP_CanvasLayout_PART, Type = typeof(Canvas))]
    public class WaitProgressBar : ContentControl, IDisposable
    {
        private const string TP_CanvasLayout_PART = "CanvasLayout";

        /// <summary>
        /// Layout constants in device-independent units; ItemStartLeft of -100 keeps items off the
        /// left edge before their animation moves them.
        /// </summary>
        private const double ItemWidth = 5;
        private const double ItemHeight = 5;
        private const double ItemMargin = 20;
        private const double ItemTop = 2.5;
        private const double ItemStartLeft = -100;
        /// <summary>
        /// Each multiplier scales a stagger delay in CreateStory; at 0.8 the 100 ms start step
        /// becomes 80 ms per item.
        /// </summary>
        private const double SpeedStart = 0.8;
        private const double SpeedMiddle = 0.8;
        private const double SpeedEnd = 0.8;

        private bool _disposed;
        /// <summary>
        /// ItemCount defaults to 5 and sets how many elements BuildItems creates and how many
        /// storyboards Loaded and Timer_Elapsed start.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(WaitProgressBar));         public static readonly DependencyProperty ItemCountProperty = DependencyProperty.Register("ItemCount", typeof(int), typeof(WaitProgressBar), new PropertyMetadata(5));

        static WaitProgressBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WaitProgressBar), new FrameworkPropertyMetadata(typeof(WaitProgressBar)));
        }

        private List<Storyboard> _storyboards = new List<Storyboard>();
        /// <summary>
        /// The one-second interval is the pause between the end of one animation cycle and the
        /// start of the next.
        /// </summary>
        private Timer _timer = new Timer(1000);
        public WaitProgressBar()
        {
            Loaded += WaitProgressBar_Loaded;

            _timer.Elapsed += Timer_Elapsed;
            Unloaded += WaitProgressBar_Unloaded;
            SizeChanged += WaitProgressBar_SizeChanged;

        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }
        public int ItemCount
        {
            get { return (int)GetValue(ItemCountProperty); }
            set { SetValue(ItemCountProperty, value); }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {

            // Escape runs CancelAction before Remove is raised, and marking the key handled stops
            // it from reaching other handlers.
            if (IsEscCancel && e.Key == Key.Escape)
            {
                if (CancelAction != null)
                    CancelAction();
                OnRemove();
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }
        public override void OnApplyTemplate()
        {
            SetCanvasLayout();
            base.OnApplyTemplate();
        }
        private void SetCanvasLayout()
        {
            if (CanvasLayout == null)
            {
                CanvasLayout = (Canvas)Template.FindName(TP_CanvasLayout_PART, this);
                BuildItems(CanvasLayout);
            }
        }
        private void BuildItems(Canvas canvs)
        {
            // Throws when no ItemTemplate is set, since the elements are built from it; each
            // loaded element must be a FrameworkElement.
            if (ItemTemplate == null)
            {
                throw new ApplicationException("ItemTemplate is null.");
            }
            for (int i = 0; i < ItemCount; i++)
            {
                var item = (FrameworkElement)ItemTemplate.LoadContent();
                item.Width = ItemWidth;
                item.Height = ItemHeight;
                Canvas.SetLeft(item, ItemStartLeft);
                Canvas.SetTop(item, ItemTop);
                canvs.Children.Add(item);
            }
        }
        private void CreateStory(FrameworkElement item)
        {
            // index counts down from ItemCount, so earlier items get a larger index and stop
            // further right; FillBehavior.Stop makes Canvas.Left return to -100 after each run.
            int index = ItemCount - _storyboards.Count;
            var storyborad = new Storyboard()
            {
                FillBehavior = FillBehavior.Stop
            };
            DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
            Storyboard.SetTargetProperty(animation, new PropertyPath("(Canvas.Left)"));
            Storyboard.SetTarget(animation, item);

            // For ItemCount 5 and canvas width W, the first item (count 0, index 5) moves at 0 ms
            // from -100 to W/2+40 by 500 ms, holds until 2500 ms and reaches W at 2820 ms; the
            // last (count 4, index 1) moves at 320 ms to W/2-40 by 1140 ms and reaches W at 3204
            // ms, so it finishes last.
            var frame1 = new EasingDoubleKeyFrame(ItemStartLeft, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(_storyboards.Count * 100 * SpeedStart)));
            var frame2 = new EasingDoubleKeyFrame(CanvasLayout.ActualWidth / 2 + ItemMargin * index - 60, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(_storyboards.Count * 200 * SpeedMiddle + 500)));
            var frame3 = new EasingDoubleKeyFrame(CanvasLayout.ActualWidth / 2 + ItemMargin * index - 60, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(_storyboards.Count * 200 * SpeedMiddle + 500 + 2000)));
            var frame4 = new EasingDoubleKeyFrame(CanvasLayout.ActualWidth, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(_storyboards.Count * 200 * SpeedMiddle + 500 + 2000 + 80 * index * SpeedEnd)));
            animation.KeyFrames.Add(frame1);
            animation.KeyFrames.Add(frame2);
            animation.KeyFrames.Add(frame3);
            animation.KeyFrames.Add(frame4);

            storyborad.Children.Add(animation);
            _storyboards.Add(storyborad);
        }

        private void WaitProgressBar_Loaded(object sender, RoutedEventArgs e)
        {
            this.ApplyTemplate();
            // Focus is taken so Escape key presses reach OnKeyDown.
            this.Focus();

            // Unloaded nulls the list and timer, so a second load recreates them here.
            if (_storyboards == null)
                _storyboards = new List<Storyboard>();
            if (_timer == null)
            {
                _timer = new Timer(1000);
                _timer.Elapsed += Timer_Elapsed;
            }
            // Removing before adding keeps exactly one Unloaded subscription, since the handler
            // unsubscribes itself.
            Unloaded -= WaitProgressBar_Unloaded;
            Unloaded += WaitProgressBar_Unloaded;

            // Positions use the canvas's ActualWidth at load time, so later resizes do not move
            // the pause point until the next load.
            foreach (FrameworkElement item in CanvasLayout.Children)
            {
                CreateStory(item);
            }
            for (int i = 0; i < ItemCount; i++)
            {
                // Only the last storyboard signals the end of the cycle because, as traced in
                // CreateStory, it is the one that ends last.
                if (i == ItemCount - 1)
                    _storyboards[i].Completed += EndStoryboard_Completed;
                _storyboards[i].Begin();
            }
        }

        private void EndStoryboard_Completed(object sender, EventArgs e)
        {
            if (_timer != null)
                _timer.Start();
        }
        /// <summary>
        /// Elapsed fires on a thread-pool thread, so the restart is posted to the Dispatcher; the
        /// null check skips it when Unloaded has already cleared the storyboards.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _timer.Stop();
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_storyboards == null) return;
                for (int i = 0; i < ItemCount; i++)
                {
                    _storyboards[i].Begin();
                }
            }));
        }
        private void WaitProgressBar_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded -= WaitProgressBar_Unloaded;
            if (_storyboards.Count > 0)
            {
                foreach (var story in _storyboards)
                {
                    story.Stop();
                }
                _storyboards.Clear();
                // Setting the list to null lets a pending restart posted by Timer_Elapsed detect
                // the unload and do nothing.
                _storyboards = null;
            }
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Close();
                _timer.Dispose();
                _timer = null;
            }

            CancelAction = null;
        }

        private void WaitProgressBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Clipping to the control's bounds hides items while they sit at -100 or run past the
            // right edge.
            Clip = new RectangleGeometry(new Rect(0, 0, e.NewSize.Width, e.NewSize.Height));
        }

        private Canvas CanvasLayout
        {
            set;
            get;
        }

        public Action CancelAction
        {
            get;
            set;
        }

        public bool IsEscCancel
        {
            get;
            set;
        }
        public event EventHandler Remove;
        private void OnRemove()
        {
            var tvRemove = Remove;
            if (tvRemove != null)
                tvRemove(this, new EventArgs());
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the timer is released, and the flag makes repeated calls do nothing.
            if (!_disposed)
            {
                if (_timer != null)
                    _timer.Dispose();
                _disposed = true;
            }
        }
    }

}
