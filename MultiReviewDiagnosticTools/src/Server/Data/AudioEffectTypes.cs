namespace MultiReviewDiagnosticTools.Server.Data
{
	/// <summary>
	/// Invalid marks the cleared state.
	/// </summary>
	public enum AudioEffectTypes
	{
		Invalid = -1
	}
}
