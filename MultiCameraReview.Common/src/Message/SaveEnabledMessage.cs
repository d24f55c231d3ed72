/*
 * MvvmLight message carrying one flag, IsEnable, which defaults to true and cannot change after
 * construction.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Save enabled Message
    /// </summary>
    public class SaveEnabledMessage : MessageBase
    {
        public SaveEnabledMessage(bool isEnable = true)
        {
            IsEnable = isEnable;
        }

        public bool IsEnable { get; private set; }
    }
}
