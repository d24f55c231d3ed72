using MultiCameraReview.Core.MediaToolKit.Native;

namespace MultiCameraReview.Core.Win32API
{
    public enum WindowMessage
    {
        KeyFrameMessage = PlayerMessage.KeyFrame,
    }
}
