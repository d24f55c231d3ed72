/*
 * Messenger payload carrying a PlayerConfiguration; the constructor sets it and a public setter
 * allows replacing it.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    public class LayOutChangedChannelMesage : MessageBase
    {
        public LayOutChangedChannelMesage(PlayerConfiguration mCameras)
        {
            Config = mCameras;
        }

        public PlayerConfiguration Config { get; set; }
    }
}
