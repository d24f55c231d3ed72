using MultiCameraReview.Controls.Components.View.PreviewPlayer;

namespace MultiCameraReview.Controls.Components.PreviewPlayer
{
    public interface IMultireviewMediaPlayerFactory
    {
        IMultireviewMediaPlayerWindow CreateWindow();

        IMultireviewMediaPlayer CreatePlayer(string name);
    }
}
