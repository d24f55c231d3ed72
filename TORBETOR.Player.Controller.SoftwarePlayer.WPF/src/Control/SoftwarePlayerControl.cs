using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TORBETOR.Player.WPF;
using TORBETOR.SoftwarePlayer.Api;

namespace TORBETOR.SoftwarePlayer.Control.WPF
{
    /// <summary>
    /// Video surface of the software player: on each timecode it shows the frame that ReadSample()
    /// gives (4 bytes a pixel, at the size the last SizeChanged gave).
    /// </summary>
    public class SoftwarePlayerControl : Image
    {
        private readonly ISoftwarePlayerData data;
        private WriteableBitmap bitmap;

        public SoftwarePlayerControl(ISoftwarePlayerCommands commands, ISoftwarePlayerData data, ISoftwarePlayerCommandsCallbackHelper helper)
        {
            this.data = data;
            Stretch = Stretch.Uniform;
            helper.SizeChanged += (sender, e) => Dispatcher.BeginInvoke(new Action(() =>
            {
                bitmap = new WriteableBitmap(e.Width, e.Height, 96, 96, PixelFormats.Bgr32, null);
                Source = bitmap;
            }));
            helper.TimecodeChanged += (sender, e) => Dispatcher.BeginInvoke(new Action(ShowFrame));
        }

        private void ShowFrame()
        {
            byte[] frame = data.ReadSample();
            if (bitmap == null || frame == null || frame.Length < bitmap.PixelWidth * bitmap.PixelHeight * 4)
                return;
            bitmap.WritePixels(new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight), frame, bitmap.PixelWidth * 4, 0);
        }
    }
}
