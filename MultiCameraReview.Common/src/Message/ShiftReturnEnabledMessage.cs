using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    /// <summary>
    /// Shift Return cache value is enabled Message
    /// </summary>
    public class ShiftReturnEnabledMessage : MessageBase
    {
        /// <summary>
        /// Defaults to using the cached Shift+Return value when constructed without arguments.
        /// </summary>
        public ShiftReturnEnabledMessage(bool isUseCacheValue = true)
        {
            IsUseCacheValue = isUseCacheValue;
        }

        public bool IsUseCacheValue { get; private set; }
    }
}
