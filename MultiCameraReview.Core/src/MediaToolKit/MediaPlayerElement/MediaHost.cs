using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Messaging;
using MultiCameraReview.Core.MediaToolKit.FrameRender.ImageRender;
using MultiCameraReview.DataModel.Message;

namespace MultiCameraReview.Core.MediaToolKit.MediaPlayerElement
{
    /// <summary>
    /// Control that owns a message-only window (Handle): the player posts key frames to it as
    /// window messages, MessageHandler hands them on, and the frame set by SetBackBuffer is drawn
    /// over the whole control.
    /// </summary>
    public abstract class MediaHost : Control
    {
        private static readonly IntPtr HwndMessage = new IntPtr(-3);
        private HwndSource _hwndSource;
        private ImageSource _keyFrame;

        protected MediaHost()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        public IntPtr Handle { get; private set; }

        public VideoCache BackBuffer { get; private set; }

        protected abstract IntPtr MessageHandler(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled);

        protected abstract void InvokeRecorderStatusMessage(RecorderStatusMessage obj);

        protected abstract void UpdateFramesCount();

        protected abstract void UpdateUsedMemory(int buffertSize);

        protected abstract void CompositionTarget_Rendering(object sender, EventArgs e);

        /// <summary>
        /// Keeps the buffer (an encoded key frame) and draws it.
        /// </summary>
        protected unsafe void SetBackBuffer(IntPtr buffer, int bufferSize)
        {
            BackBuffer = new VideoCache(buffer, bufferSize);
            UpdateUsedMemory(bufferSize);
            UpdateFramesCount();
            using (var stream = new UnmanagedMemoryStream((byte*)buffer, bufferSize))
            {
                var decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                _keyFrame = decoder.Frames[0];
            }
            InvalidateVisual();
        }

        protected void ClearKeyFrame()
        {
            _keyFrame = null;
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (_keyFrame != null)
            {
                drawingContext.DrawImage(_keyFrame, new Rect(0, 0, ActualWidth, ActualHeight));
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_hwndSource == null)
            {
                _hwndSource = new HwndSource(new HwndSourceParameters(GetType().Name) { ParentWindow = HwndMessage, WindowStyle = 0 });
                _hwndSource.AddHook(MessageHandler);
                Handle = _hwndSource.Handle;
            }
            Messenger.Default.Register<RecorderStatusMessage>(this, InvokeRecorderStatusMessage);
            CompositionTarget.Rendering += CompositionTarget_Rendering;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
            Messenger.Default.Unregister<RecorderStatusMessage>(this);
        }
    }
}
