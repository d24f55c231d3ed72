namespace Xviewer.Services
{
    using System;
    using System.Windows;

    using TORBETOR.Controls;

    using GalaSoft.MvvmLight;
    using Xviewer;

    /// <summary>
    /// Routes message boxes through TORBETOR.Controls.MessageBox so view models show them via
    /// IDialogService without depending on the control library.
    /// </summary>
    public class DialogService : IDialogService
    {
        public MessageBoxResult Show(String bodyMsg, String titleMsg, MessageBoxImage msgBoxImg, MessageBoxButton msgBoxButtom)
        {
            // The library takes buttons before image, the reverse of this method's parameters.
            return TORBETOR.Controls.MessageBox.Show(bodyMsg, titleMsg, msgBoxButtom, msgBoxImg);
        }
    }
}
