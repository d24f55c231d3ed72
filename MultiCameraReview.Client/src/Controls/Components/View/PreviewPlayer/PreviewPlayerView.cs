using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using MultiCameraReview.Controls.Components.PreviewPlayer;

namespace MultiCameraReview.Controls.Components.View.PreviewPlayer
{
    /// <summary>
    /// The preview player's view: what the player has open and where it stands.
    /// </summary>
    public class PreviewPlayerView : UserControl
    {
        public PreviewPlayerView(IMultireviewMediaPlayer player)
        {
            DataContext = player;
            Background = Brushes.Black;
            var status = new TextBlock
            {
                Foreground = Brushes.White,
                Margin = new Thickness(8),
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Bottom
            };
            status.SetBinding(TextBlock.TextProperty, new Binding("Status"));
            Content = status;
        }
    }
}
