namespace ObroRen
{
	/// <summary>
	/// LAL enum named only by the XmlInclude list of ExportConfigurationNode; no member is used.
	/// </summary>
	public enum LAL_PLAYMODE
	{
	}
}
