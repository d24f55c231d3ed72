/*
 * Event data carrying a clip's thumbnail, either as raw bytes or as a WPF BitmapImage.
 */
using System;
using System.Windows.Media.Imaging;

namespace QUAVOVEX.MsgInterface
{
    public class ThumbEventArgs : EventArgs
    {
        /// <summary>
        /// Each constructor fills only one of Data and Image; the other stays null, so handlers
        /// must check which is set.
        /// </summary>
        public ThumbEventArgs(string clipId, uint serverId, byte[] data)
        {
            ClipId = clipId;
            ServerId = serverId;
            Data = data;
        }

        public ThumbEventArgs(string clipId, uint serverId, BitmapImage image)
        {
            ClipId = clipId;
            ServerId = serverId;
            Image = image;
        }

        public string ClipId { get; private set; }
        public uint ServerId { get; private set; }
        public byte[] Data { get; private set; }

        public BitmapImage Image { get; private set; }
    }
}
