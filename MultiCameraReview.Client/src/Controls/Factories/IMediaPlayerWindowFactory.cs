using MultiCameraReview.Controls.Components.View.PreviewPlayer;

namespace Torbetor.LiveTools.Media.Controls.Factories
{
    public interface IMediaPlayerWindowFactory
    {
        IMultireviewMediaPlayerWindow CreateWindow();
    }
}
