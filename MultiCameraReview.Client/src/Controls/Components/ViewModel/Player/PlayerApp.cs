namespace MultiCameraReview.Controls.Components.ViewModel.Player
{
    /// <summary>
    /// The software player application of the client: the name its player is created under.
    /// </summary>
    public class PlayerApp : IPlayerApp
    {
        public static IPlayerApp Instance { get; set; }

        public string PlayerName
        {
            get { return "MultiReview Player"; }
        }
    }
}
