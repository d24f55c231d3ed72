using System.Windows;
using System.Windows.Controls;

namespace MultiCameraReview.Controls.Components.View.PreviewPlayer
{
    /// <summary>
    /// Window of the preview player; closing it only hides it so the player can show again.
    /// </summary>
    public class MediaPlayerWindow : Window, IMultireviewMediaPlayerWindow
    {
        public MediaPlayerWindow()
        {
            Title = "MultiReview Player";
            Width = 640;
            Height = 400;
            Closing += (sender, e) =>
            {
                e.Cancel = true;
                Hide();
            };
        }

        public void Show(UserControl content)
        {
            Content = content;
            Show();
            Activate();
        }
    }
}
