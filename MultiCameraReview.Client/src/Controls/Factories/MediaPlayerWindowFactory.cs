using MultiCameraReview.Controls.Components.View.PreviewPlayer;

namespace Torbetor.LiveTools.Media.Controls.Factories
{
    public class MediaPlayerWindowFactory : IMediaPlayerWindowFactory
    {
        public IMultireviewMediaPlayerWindow CreateWindow()
        {
            return new MediaPlayerWindow();
        }
    }
}
