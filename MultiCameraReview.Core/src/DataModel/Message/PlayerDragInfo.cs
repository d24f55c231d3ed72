using System.Windows;
using MultiCameraReview.Core.MediaToolKit;

namespace MultiCameraReview.DataModel.Message
{
    /// <summary>
    /// What is dropped on a player tile: the channels, the kind of drag and its effect (Move with no
    /// channels clears the tile).
    /// </summary>
    public class PlayerDragInfo
    {
        public DragChannelInfo[] DragChannels { get; set; }

        public DragDropTypes DragDropTypes { get; set; }

        public DragDropEffects Effects { get; set; }
    }
}
