using GalaSoft.MvvmLight.Messaging;
using MultiCameraReview.Common.Message;
using MultiCameraReview.Controls.Components;

namespace MultiCameraReview.Controls.Commands
{
    /// <summary>
    /// Receives the player commands (ComwrapperMessage) and gives them to the software player
    /// while it has them.
    /// </summary>
    public class MCRCommands : IMCRCommands
    {
        public MCRCommands()
        {
            Messenger.Default.Register<ComwrapperMessage>(this, message => Execute(message));
        }

        public bool Execute(ComwrapperMessage message)
        {
            var softwarePlayerManager = SoftwarePlayerManager.Instance;
            return softwarePlayerManager != null && softwarePlayerManager.IsActive && softwarePlayerManager.Execute(message);
        }
    }
}
