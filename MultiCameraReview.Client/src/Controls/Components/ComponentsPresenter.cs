namespace MultiCameraReview.Controls.Components
{
    /// <summary>
    /// Holds the play state the player components share.
    /// </summary>
    public class ComponentsPresenter : IComponentsPresenter
    {
        private PlayerState _currentState = PlayerState.None;

        public static IComponentsPresenter DefaultIntance { get; set; }

        public PlayerState GetCurrentState()
        {
            return _currentState;
        }

        public void SetCurrentState(PlayerState state)
        {
            _currentState = state;
        }
    }
}
