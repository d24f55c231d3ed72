using MultiCameraReview.Common.Message;

namespace MultiCameraReview.Controls.Commands
{
    public interface IMCRCommands
    {
        /// <summary>
        /// Runs a panel, keyboard or shuttle command; false when nothing took it.
        /// </summary>
        bool Execute(ComwrapperMessage message);
    }
}
