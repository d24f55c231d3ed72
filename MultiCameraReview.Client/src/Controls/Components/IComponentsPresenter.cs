namespace MultiCameraReview.Controls.Components
{
    public interface IComponentsPresenter
    {
        PlayerState GetCurrentState();

        void SetCurrentState(PlayerState state);
    }
}
