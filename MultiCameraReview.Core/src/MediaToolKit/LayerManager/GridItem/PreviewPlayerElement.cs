/*
 * Shows key frames for the preview window. Unlike its base, it ignores Enabled, never forwards
 * frames and never sets LastRecorderIdentity. It also swallows mouse presses and double clicks,
 * and can redraw its stored buffer on request.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Win32API;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.GridItem
{
    public class PreviewPlayerElement : FramePlayerElement
    {
	
        public static readonly DependencyProperty RecorderNameProperty = DependencyProperty.Register(
            "RecorderName", typeof (string), typeof (PreviewPlayerElement));
		
        static PreviewPlayerElement()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PreviewPlayerElement), new FrameworkPropertyMetadata(typeof(PreviewPlayerElement)));
        }

        /// <summary>
        /// Every message is marked handled, whether or not a frame was applied.
        /// </summary>
        protected override IntPtr MessageHandler(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (InvokeWindowMessage)
            {
                if (msg == (int)WindowMessage.KeyFrameMessage)
                {
                    try
                    {
                        SetBackBuffer(wParam,(int)lParam);
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandler.ThrowException(ex, ExceptionType.Normal);
                    }
                }
            }

            handled = true;
            return IntPtr.Zero;
        }

        /// <summary>
        /// Leaves counters and LastRecorderIdentity untouched, and clears the frame only if
        /// handling was on.
        /// </summary>
        protected override void OnRecoderIndentityPropertyChangedFeedBack(RecorderIdentity recorderIdentity)
        {
            if (recorderIdentity == null)
            {
                if (InvokeWindowMessage)
                {
                    InvokeWindowMessage = false;
                    ClearKeyFrame();
                }
            }
            else
            {
                InvokeWindowMessage = true;
            }
        }

        /// <summary>
        /// Marking the event handled stops mouse presses from bubbling to parent elements.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            e.Handled = true;
            return;
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            e.Handled = true;
            return;
        }

        /// <summary>
        /// Re-submits the stored BackBuffer pointer and size, so a frame must already have been
        /// stored.
        /// </summary>
        public void ShowLastKnowFrame()
        {
            SetBackBuffer(BackBuffer.Buffer,BackBuffer.BufferSize);
        }

        public string RecorderName { get { return (string)GetValue(RecorderNameProperty); } set { SetValue(RecorderNameProperty, value); } }
    }
}
