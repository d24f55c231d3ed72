using MultiCameraReview.Controls.Components.View.PreviewPlayer;
using Torbetor.LiveTools.Media.Controls.Factories;

namespace MultiCameraReview.Controls.Components.PreviewPlayer
{
    /// <summary>
    /// Gives the software player manager its window and its player, from the media factories.
    /// </summary>
    public class MultireviewMediaPlayerFactory : IMultireviewMediaPlayerFactory
    {
        private readonly IMediaPlayerFactory _mediaPlayerFactory;
        private readonly IMediaPlayerWindowFactory _mediaPlayerWindowFactory;

        public MultireviewMediaPlayerFactory(IMediaPlayerFactory mediaPlayerFactory, IMediaPlayerWindowFactory mediaPlayerWindowFactory)
        {
            _mediaPlayerFactory = mediaPlayerFactory;
            _mediaPlayerWindowFactory = mediaPlayerWindowFactory;
        }

        public IMultireviewMediaPlayerWindow CreateWindow()
        {
            return _mediaPlayerWindowFactory.CreateWindow();
        }

        public IMultireviewMediaPlayer CreatePlayer(string name)
        {
            return _mediaPlayerFactory.CreatePlayer(name);
        }
    }
}
