using MultiCameraReview.DataModel.Channels;

namespace MultiCameraReview.DataModel.Message.Channels
{
    public class RecorderStateChangedMessage
    {
        public RecorderStateChangedMessage(RecorderState recorderState)
        {
            RecorderState = recorderState;
        }

        public RecorderState RecorderState { get; private set; }
    }
}
