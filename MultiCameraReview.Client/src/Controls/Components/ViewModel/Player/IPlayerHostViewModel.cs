namespace MultiCameraReview.Controls.Components.ViewModel.Player
{
    public interface IPlayerHostViewModel
    {
        bool IsSoftwarePlayerActive { get; set; }
    }
}
