/*
 * Displays key frames for one recorder channel that arrive as window messages, and reports frame
 * and memory statistics about once per second. The buffer pointer arrives in wParam and its size
 * in lParam, and both go to SetBackBuffer. When the shared PreviewPlayerProxy shows this element's
 * recorder, the same message is also forwarded to the preview window. Assigning RecorderIndentity
 * turns frame handling on and records the identity used for status matching and statistics;
 * clearing it clears the frame and counters. Recorder status messages toggle Enabled, which both
 * the message handler and the render callback consult.
 */
using System;
using System.Diagnostics;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.MediaToolKit.MediaPlayerElement;
using MultiCameraReview.Core.Win32API;
using MultiCameraReview.DataModel.Message;
using MultiCameraReview.DataModel.Message.Monitoring;
using MultiCameraReview.DataModel.Monitoring;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.GridItem
{
    public class FramePlayerElement : MediaHost
    {
        /// <summary>
        /// Starts at -1 and ResetCounter puts it back to -1. UpdateFramesCount adds one per frame,
        /// and a published interval resets it to 0 while the element is enabled.
        /// </summary>
        private int _frameCount = -1;
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public static readonly DependencyProperty RecorderIndentityProperty = DependencyProperty.Register(
            "RecorderIndentity", typeof(RecorderIdentity), typeof(FramePlayerElement),
            new PropertyMetadata(null, OnRecoderIndentityPropertyChangedFeedBack));

        public bool Enabled { get; set; }

        /// <summary>
        /// Applies a status only when both server and channel match the last assigned identity;
        /// other recorders' messages are ignored.
        /// </summary>
        protected override void InvokeRecorderStatusMessage(RecorderStatusMessage obj)
        {
            if (LastRecorderIdentity != null &&
                LastRecorderIdentity.ServerId == obj.ServerId && LastRecorderIdentity.ChannalId == obj.ChannelId)
            {
                Enabled = obj.Status;
                return;
            }
        }

        protected override IntPtr MessageHandler(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // While disabled, the message is left unhandled and the current statistics are
            // published on every message.
            if (!Enabled)
            {
                OnRecorderStatisticsInfoChanged();
                return IntPtr.Zero;
            }

            handled = true;
            if (msg == (int) WindowMessage.KeyFrameMessage)
            {
                if (InvokeWindowMessage)
                {
                    try
                    {
                        SetBackBuffer(wParam, (int) lParam);
                        // Forwarding happens after the local buffer is set, and only when the
                        // preview's recorder equals this element's RecorderIndentity.
                        if (PreviewPlayerProxy.RecorderInfo != null &&
                            RecorderIndentity == PreviewPlayerProxy.RecorderInfo.RecorderIdentity)
                        {
                            NativeMethods.SendMessage(PreviewPlayerProxy.Handle, WindowMessage.KeyFrameMessage, wParam,
                                lParam);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures while setting or forwarding the buffer go to the shared
                        // exception handler rather than escaping the window procedure.
                        ExceptionHandler.ThrowException(ex, ExceptionType.Normal);
                    }
                }
            }

            return IntPtr.Zero;
        }

        protected override void UpdateFramesCount()
        {
            _frameCount++;
        }

        protected override void UpdateUsedMemory(int buffertSize)
        {
            // Stores the latest buffer size, not a running total. A size of 0 makes the next
            // render callback reset the counters and publish.
            _memory = buffertSize;
        }

        private int _memory;

        double _lastTime;
        double _lowestFrameTime;

        private void ResetCounter()
        {
            _memory = 0;
            _frameCount = -1;
        }

        protected override void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (_memory == 0)
            {
                ResetCounter();
                OnRecorderStatisticsInfoChanged();
                return;
            }

            // Measures milliseconds since the last publish. The fps value is computed only as a
            // guard: zero elapsed gives infinity or NaN, and anything under 1000 ms returns early.
            // For example, 1500 ms with 45 frames passes the guard and publishes the count 45, not
            // the rate of 30.
            double milliSecondsTotal = _stopwatch.ElapsedMilliseconds - _lastTime;
            _lowestFrameTime = Math.Min(_lowestFrameTime, milliSecondsTotal);
            var fps = (_frameCount * 1000d) / milliSecondsTotal;
            if (double.IsPositiveInfinity(fps) || double.IsNegativeInfinity(fps) ||
                double.IsNaN(fps) || milliSecondsTotal < 1000)
            {
                return;
            }

            _lastTime = _stopwatch.ElapsedMilliseconds;

            OnRecorderStatisticsInfoChanged();
            // Enabled elements start the next interval at 0. Disabled ones also drop memory to 0,
            // so the next callback publishes the reset values.
            if (Enabled)
                _frameCount = 0;
            else
                ResetCounter();
        }

        public RecorderIdentity LastRecorderIdentity { get; set; }

        public RecorderIdentity RecorderIndentity
        {
            get { return (RecorderIdentity) GetValue(RecorderIndentityProperty); }
            set { SetValue(RecorderIndentityProperty, value); }
        }

        private static void OnRecoderIndentityPropertyChangedFeedBack(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            ((FramePlayerElement) d).OnRecoderIndentityPropertyChangedFeedBack(e.NewValue as RecorderIdentity);
        }

        protected virtual void OnRecoderIndentityPropertyChangedFeedBack(RecorderIdentity recorderIdentity)
        {
            // Clearing the identity stops frame handling and publishes reset counters.
            // LastRecorderIdentity is kept, so that last report still carries the previous server
            // and channel.
            if (recorderIdentity == null)
            {
                if (InvokeWindowMessage)
                    InvokeWindowMessage = false;

                ClearKeyFrame();
                ResetCounter();
                OnRecorderStatisticsInfoChanged();
            }
            else
            {
                InvokeWindowMessage = true;
                LastRecorderIdentity = recorderIdentity;
            }
        }

        public bool PreviewEnabled
        {
            get { return (bool) GetValue(PreviewEnabledProperty); }
            set { SetValue(PreviewEnabledProperty, value); }
        }

        /// <summary>
        /// Volatile because it is written on identity changes and read in the window-message
        /// handler, so every read sees the latest write.
        /// </summary>
        protected volatile bool InvokeWindowMessage;

        private static readonly DependencyProperty PreviewEnabledProperty = DependencyProperty.Register(
            "PreviewEnabled", typeof(bool), typeof(FramePlayerElement), new PropertyMetadata(true));

        private void OnRecorderStatisticsInfoChanged()
        {
            // Nothing is sent until a recorder identity has been assigned at least once.
            if (LastRecorderIdentity != null)
                Messenger.Default.Send(new RecorderInfoStatisticsMessage
                {
                    ChangedMonitoringInfo = new RecorderInfoStatistics(LastRecorderIdentity.ServerId,
                        LastRecorderIdentity.ChannalId, _frameCount, _memory, (int) Handle)
                });
        }


        /// <summary>
        /// Makes theme style lookup use this type as the default style key.
        /// </summary>
        static FramePlayerElement()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FramePlayerElement),
                new FrameworkPropertyMetadata(typeof(FramePlayerElement)));
        }
    }
}
