using MultiCameraReview.Controls.Components.PreviewPlayer;

namespace Torbetor.LiveTools.Media.Controls.Factories
{
    public class MediaPlayerFactory : IMediaPlayerFactory
    {
        public IMultireviewMediaPlayer CreatePlayer(string name)
        {
            return new MultireviewMediaPlayer(name);
        }
    }
}
