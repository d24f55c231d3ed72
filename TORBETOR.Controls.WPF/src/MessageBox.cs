using System.Windows;

namespace TORBETOR.Controls
{
    /// <summary>
    /// Message box of the TORBETOR controls, called as TORBETOR.Controls.MessageBox.Show(text, caption, button, image).
    /// </summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon);
        }
    }
}
