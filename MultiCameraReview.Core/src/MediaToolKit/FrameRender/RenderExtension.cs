/*
 * Defines three WPF attached properties that any DependencyObject can carry: a debug-info flag, a
 * slow-motion setting and recorder information. The static Get/Set pairs follow the Get/Set plus
 * registered-name pattern that XAML needs to read and write attached properties.
 */
using System.Windows;
using MultiCameraReview.Core.MediaToolKit.LayerManager;

namespace MultiCameraReview.Core.MediaToolKit.FrameRender
{
    public class RenderExtension
    {
        /// <summary>
        /// Defaults to false, so debug info stays off until it is set on an element.
        /// </summary>
        public static readonly DependencyProperty ShowDebugInfoProperty =
            DependencyProperty.RegisterAttached("ShowDebugInfo",
                typeof (bool), typeof (RenderExtension), new PropertyMetadata(default(bool)));

        /// <summary>
        /// Elements report SuperSlowMotions.None until a value is set.
        /// </summary>
        public static readonly DependencyProperty SuperSlowMotionsProperty =
            DependencyProperty.RegisterAttached("SuperSlowMotions", typeof (SuperSlowMotions), typeof (RenderExtension),
                new PropertyMetadata(SuperSlowMotions.None));

        public static readonly DependencyProperty RecorderInfoProperty =
            DependencyProperty.RegisterAttached("RecorderInfo", typeof(RecorderInfo), typeof(RenderExtension),
                 new PropertyMetadata(default(RecorderInfo)));

        public static bool GetShowDebugInfo(DependencyObject obj)
        {
            return (bool) obj.GetValue(ShowDebugInfoProperty);
        }

        public static void SetShowDebugInfo(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowDebugInfoProperty, value);
        }

        /// <summary>
        /// The cast relies on the registered type, since SetValue rejects values that are not a
        /// RecorderInfo.
        /// </summary>
        public static RecorderInfo GetRecorderInfo(DependencyObject obj)
        {
            return (RecorderInfo)obj.GetValue(RecorderInfoProperty);
        }

        public static void SetRecorderInfo(DependencyObject obj, RecorderInfo value)
        {
            obj.SetValue(RecorderInfoProperty, value);
        }

        public static SuperSlowMotions GetSuperSlowMotions(DependencyObject obj)
        {
            return (SuperSlowMotions) obj.GetValue(SuperSlowMotionsProperty);
        }

        public static void SetSuperSlowMotions(DependencyObject obj, SuperSlowMotions value)
        {
            obj.SetValue(SuperSlowMotionsProperty, value);
        }
    }
}
