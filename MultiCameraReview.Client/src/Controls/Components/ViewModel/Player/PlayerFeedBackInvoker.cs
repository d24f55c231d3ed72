using MultiCameraReview.Common.Message;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.MediaToolKit;
using MultiCameraReview.Core.MediaToolKit.LayerManager;

namespace MultiCameraReview.Controls.Components.ViewModel.Player
{
    /// <summary>
    /// Tells the mosaic what the preview player has loaded: the page to show and the recorder to select.
    /// </summary>
    public class PlayerFeedBackInvoker : IPlayerFeedBackInvoker
    {
        public static IPlayerFeedBackInvoker Instance { get; set; }

        public void SelectInMosaicLoadedRecorder(RecorderInfo recorderInfo, PageType pageType)
        {
            MessageSender.SendMessage(new SelectPageMessage(pageType, WrapperType.Mosaic));
            MessageSender.SendMessage(new ViewRecorderMessage(recorderInfo));
        }
    }
}
