namespace Xviewer
{
    using System.Windows;
    using Xviewer.ViewModels;

    /// <summary>
    /// Windows and file dialogs of the viewer, as the view models use them (implemented by WindowManager).
    /// </summary>
    public interface IWindowManager
    {
        Window NotFullScreenWindow { get; set; }

        bool SwitchScreenMode(ViewModel mainViewModel, IFullNavigationViewModel navigationViewModel);

        void ShowAboutView();

        void LocationChanged();

        void LocationChangedWithCom();

        string OpenFileDialog();

        string SaveFileDialog(string suggestedFilename);
    }
}
