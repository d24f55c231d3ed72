using MultiCameraReview.Controls.Components.PreviewPlayer;

namespace Torbetor.LiveTools.Media.Controls.Factories
{
    public interface IMediaPlayerFactory
    {
        IMultireviewMediaPlayer CreatePlayer(string name);
    }
}
