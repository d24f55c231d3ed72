namespace MultiCameraReview.Common
{
    /// <summary>
    /// The stop state entity.
    /// </summary>
    public class StopStateEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StopStateEntity"/> class.
        /// </summary>
        /// <param name="clipUmid">
        /// The clipUmid.
        /// </param>
        /// <param name="clipLSIMD">
        /// The clip lsimd.
        /// </param>
        /// <param name="state">
        /// The state.
        /// </param>
        /// <param name="stoyBoardGuid">
        /// The stoy board guid.
        /// </param>
        /// <param name="storyBoardServerName">
        /// The story board server name.
        /// </param>
        public StopStateEntity(string clipUmid, string clipLSIMD, StopStates state, string stoyBoardGuid, string storyBoardServerName )
        {
            // Built with a state only; FailedReson and FireSource stay at their defaults until
            // UpDateState is called.
            this.ClipUMID = clipUmid;
            this.State = state;
            this.StoryBoardGuid = stoyBoardGuid;
            this.ClipLSMID = clipLSIMD;
            this.ServerName = storyBoardServerName;
        }

        /// <summary>
        /// Gets the ClipUMID.
        /// </summary>
        public string ClipUMID { get; private set; }

        /// <summary>
        /// Gets the ClipLSMID.
        /// </summary>
        public string ClipLSMID { get; private set; }

        /// <summary>
        /// Gets the State.
        /// </summary>
        public StopStates State { get; private set; }

        /// <summary>
        /// Gets the FailedReson.
        /// </summary>
        public string FailedReson { get; private set; }

        /// <summary>
        /// Gets the FireSource.
        /// </summary>
        public StopFailedSources FireSource { get; private set; }
        /// <summary>
        /// Gets the ServerName.
        /// </summary>
        public string ServerName { get; private set; }
        /// <summary>
        /// Gets the StoryBoardGuid.
        /// </summary>
        public string StoryBoardGuid { get; private set; }

        /// <summary>
        /// The UpDateState.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        /// <param name="stopFailedSource">
        /// The stop failed source.
        /// </param>
        /// <param name="reson">
        /// The reson.
        /// </param>
        public void UpDateState(StopStates state, StopFailedSources stopFailedSource, string reson)
        {
            // Overwrites all three values together, so a success update clears any earlier failure
            // reason only if the caller passes null.
            this.State = state;
            this.FailedReson = reson;
            this.FireSource = stopFailedSource;
        }
    }
}
