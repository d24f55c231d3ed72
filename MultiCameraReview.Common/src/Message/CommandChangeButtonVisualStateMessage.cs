/*
 * Messenger payload wrapping one CommandChangeButtonVisualState, so a button type and its
 * highlight flag travel together as a single message.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    public class CommandChangeButtonVisualStateMessage : MessageBase
    {
		public CommandChangeButtonVisualStateMessage(
            CommandChangeButtonVisualState buttonVisualState)
        {
            ButtonVisualState = buttonVisualState;
        }

        public CommandChangeButtonVisualState ButtonVisualState { get; private set; }
    }

}
