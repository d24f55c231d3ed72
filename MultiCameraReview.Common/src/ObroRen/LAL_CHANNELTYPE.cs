namespace ObroRen
{
	/// <summary>
	/// LAL enum named only by the XmlInclude list of ExportConfigurationNode; none of its values is
	/// used, and the serializer needs at least one.
	/// </summary>
	public enum LAL_CHANNELTYPE
	{
		LAL_CHANNELTYPE_NONE = 0,
	}
}
