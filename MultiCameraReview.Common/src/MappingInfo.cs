namespace MultiCameraReview.Common
{
    using MultiCameraReview.Core.MediaToolKit.LayerManager;
    using MultiCameraReview.DataModel.Message;

    /// <summary>
    /// A recorder dropped (or cleared) on a player tile.
    /// </summary>
    public class MappingInfo
    {
        public MappingInfo(int index, RecorderInfo recorderInfo, PlayerDragInfo playerDragInfo)
        {
            Index = index;
            RecorderInfo = recorderInfo;
            PlayerDragInfo = playerDragInfo;
        }

        public int Index { get; private set; }

        public RecorderInfo RecorderInfo { get; private set; }

        public PlayerDragInfo PlayerDragInfo { get; private set; }
    }
}
