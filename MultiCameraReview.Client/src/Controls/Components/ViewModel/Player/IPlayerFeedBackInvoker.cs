using MultiCameraReview.Common.Message;
using MultiCameraReview.Core.MediaToolKit.LayerManager;

namespace MultiCameraReview.Controls.Components.ViewModel.Player
{
    public interface IPlayerFeedBackInvoker
    {
        void SelectInMosaicLoadedRecorder(RecorderInfo recorderInfo, PageType pageType);
    }
}
