using System.Diagnostics;
using System.Windows;
using MultiCameraReview.Common.Extensions;
using MultiCameraReview.Core.Helper;

namespace MultiCameraReview.Controls.Components
{
    /// <summary>
    /// Shows the client's error boxes, one at a time per kind of box.
    /// </summary>
    public static class MessageBoxWrapper
    {
        private const string Caption = "MultiReview";

        public static void SendToErrorBox(string message, MessageBoxGuids messageBoxGuid)
        {
            LogWriter.Write(TraceEventType.Error, "MessageBoxWrapper::SendToErrorBox {0}", message);
            if (MessageBoxContainer.CheckMessageBoxIsOpened(messageBoxGuid, 0))
            {
                return;
            }
            MessageBoxContainer.OpenMessageBox(messageBoxGuid, 0);
            try
            {
                MessageBox.Show(message, Caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                MessageBoxContainer.CloseMessageBox(messageBoxGuid, 0);
            }
        }
    }
}
