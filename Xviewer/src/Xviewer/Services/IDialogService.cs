namespace Xviewer
{
    using System;
    using System.Windows;

    /// <summary>
    /// Message boxes for the view models (implemented by Services.DialogService).
    /// </summary>
    public interface IDialogService
    {
        MessageBoxResult Show(String bodyMsg, String titleMsg, MessageBoxImage msgBoxImg, MessageBoxButton msgBoxButtom);
    }
}
