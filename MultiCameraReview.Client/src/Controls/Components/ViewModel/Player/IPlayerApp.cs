namespace MultiCameraReview.Controls.Components.ViewModel.Player
{
    public interface IPlayerApp
    {
        string PlayerName { get; }
    }
}
