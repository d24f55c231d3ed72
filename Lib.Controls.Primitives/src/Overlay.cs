/*
 * Draws a dimming layer that fades in when it loads and fades out before it closes, and is hosted
 * by an OverlayAdorner. Loading applies the template, which caches the RectForOverlay rectangle,
 * and then animates the rectangle's opacity from 0 to 0.9 over 100 ms. StartCloseAnimation runs
 * the reverse fade and, once that completes, clears IsOpenOverlay on the DataContext, which
 * removes the hosting adorner. Without the rectangle it clears the property at once. Unloading
 * stops and removes both storyboards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Lib.Controls.Primitives
{
    [TemplatePart(Name = "RectForOverlay", Type = typeof(Rectangle))]
    public class Overlay : ContentControl
    {
        public static readonly DependencyProperty LayerFillProperty;

        static Overlay()
        {
            LayerFillProperty =
                DependencyProperty.Register("LayerFill", typeof(Brush), typeof(Overlay), new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7F000000"))));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(Overlay), new FrameworkPropertyMetadata(typeof(Overlay)));
        }

        private Storyboard _loadStoryboard;
        private Storyboard _unloadStoryboard;

        private const string TpRectPart = "RectForOverlay";

        private Rectangle Rect { get; set; }

        public Brush LayerFill
        {
            get { return (Brush) GetValue(LayerFillProperty); }
            set { SetValue(LayerFillProperty, value); }
        }

        public Overlay()
        {
            Loaded += Overlay_Loaded;
            Unloaded += Overlay_Unloaded;
        }

        public override void OnApplyTemplate()
        {
            SetRect();
            base.OnApplyTemplate();
        }

        public void StartCloseAnimation()
        {
            if (Rect != null)
            {
                UnLoadStoryboard();
                return;
            }

            Close();
        }

        private void SetRect()
        {
            if (Rect == null)
            {
                // The part is looked up only once per instance; a template without RectForOverlay
                // leaves Rect null, which turns off both fades.
                Rect = (Rectangle) Template.FindName(TpRectPart, this);
            }
        }

        private void Overlay_Loaded(object sender, RoutedEventArgs e)
        {
            // Forcing the template here makes Rect available before the fade-in starts, even if
            // the template has not been applied yet.
            ApplyTemplate();

            if (Rect != null)
                LoadStoryboard();
        }

        private void Overlay_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_loadStoryboard != null)
            {
                _loadStoryboard.Stop();
                // Remove clears the animated Opacity value as well as stopping playback.
                _loadStoryboard.Remove();
            }

            if (_unloadStoryboard != null)
            {
                _unloadStoryboard.Stop();
                _unloadStoryboard.Remove();
            }
        }

        private void LoadStoryboard()
        {
            _loadStoryboard = new Storyboard();

            var animation = new DoubleAnimationUsingKeyFrames();

            animation.KeyFrames.Add(new EasingDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0))));
            animation.KeyFrames.Add(new EasingDoubleKeyFrame(0.9, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(100))));
            Storyboard.SetTargetProperty(animation, new PropertyPath("Opacity"));
            Storyboard.SetTarget(animation, Rect);

            _loadStoryboard.Children.Add(animation);
            _loadStoryboard.Begin();
        }

        private void UnLoadStoryboard()
        {
            _unloadStoryboard = new Storyboard();

            var animation = new DoubleAnimationUsingKeyFrames();
            animation.KeyFrames.Add(new EasingDoubleKeyFrame(0.9, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0))));
            animation.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(100))));
            Storyboard.SetTargetProperty(animation, new PropertyPath("Opacity"));
            Storyboard.SetTarget(animation, Rect);

            _unloadStoryboard.Children.Add(animation);
            // Close runs only after the fade finishes, so the rectangle has reached opacity 0
            // before the adorner goes away.
            _unloadStoryboard.Completed += (d, e) =>
            {
                Close();
            };
            _unloadStoryboard.Begin();
        }

        private void Close()
        {
            // DataContext is the adorned element set by OverlayAdorner; setting its IsOpenOverlay
            // to false triggers that adorner's removal.
            OverlayAdorner.SetIsOpenOverlay(DataContext as DependencyObject, false);
        }
    }
}
