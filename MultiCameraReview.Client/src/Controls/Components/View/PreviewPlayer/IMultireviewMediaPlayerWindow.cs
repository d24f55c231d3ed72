using System.Windows.Controls;

namespace MultiCameraReview.Controls.Components.View.PreviewPlayer
{
    /// <summary>
    /// The window the preview player shows in.
    /// </summary>
    public interface IMultireviewMediaPlayerWindow
    {
        bool IsVisible { get; }

        void Show(UserControl content);
    }
}
