namespace ObroRen
{
	/// <summary>
	/// The LAL COM object (LinX access library): the calls LinXManager makes on it and the three
	/// callbacks it raises. The program creates the object and hands it to LinXManager.SetLalObject.
	/// </summary>
	public interface QUAVOVEX_LALComInterface
	{
		void LALStartWork(LAL_enPluginType pluginType, string logPath, out uint result);

		void LALStopWork(LAL_enPluginType pluginType);

		void LALDiscoverAllServer(out LAL_SERVERINFO_LIST pServerInfo, bool bRefresh);

		void LALGetBoardType(byte[] pIpAddress_MTPC, out uint result);

		void LALConnectToServer(ref LAL_INITIALIZE_PARAM pInitializeParam, out LAL_SERVERPARAM pParam, out uint result);

		void LALDisconnectToServer(uint dwServerID, out uint result);

		void LALGetChannelInfo(uint dwServerID, out LAL_CHANNELINFO pChannelInfo, out uint result);

		void LALGetClipDatabase(ref LAL_COMMAND_DATABASE pCommand);

		void LALGetPlaylistDatabase(ref LAL_COMMAND_DATABASE pCommand);

		void LALReSynSpecialPlaylist(ref LAL_COMMAND_DATABASE_RESYN_SPECIALPLAYLIST pCommand);

		void LALCreateClip(ref LAL_COMMAND_MANAGEMENT_CLIP_CREATE pCommand);

		void LALEditClip(ref LAL_COMMAND_MANAGEMENT_CLIP_EDIT pCommand);

		void LALStopClipCreation(ref LAL_COMMAND_MANAGEMENT_CLIP_STOPCREATION pCommand);

		void LALDeleteClip(ref LAL_COMMAND_MANAGEMENT_CLIP_REMOVE pCommand);

		void LALCreatePlaylist(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_CREATE pCommand);

		void LALDeletePlaylist(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVE pCommand);

		void LALRemoveElementInPlaylist(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVEELEMENT pCommand);

		void LALEditPlaylistElement(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITELEMENT pCommand);

		void LALEditPlaylistHeader(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITHEADER pCommand);

		void LALAddElementToPlaylist(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_ADDELEMENT pCommand);

		void LALPreloadClipLSMT(ref LAL_COMMAND_CONTROL_PRELOAD_CLIP pCommand);

		void LALPreloadPlayListLSMT(ref LAL_COMMAND_CONTROL_PRELOAD_PLAYLIST pCommand);

		void LALTCAndTCOperation(ref LAL_TIMECODE pTimecodeArgX, LAL_TIMECODE_OPERATION operation, ref LAL_TIMECODE pTimecodeInX, out ulong result);

		void LALTCAndFieldOperation(ref LAL_TIMECODE pTimecodeInX, LAL_TIMECODE_OPERATION operation, uint field, out LAL_TIMECODE pOutTimecode);

		void LALGetKeywordFilename(uint dwServerID, out LAL_PARAMETER_KEYWORD_FILENAME pInformationArray);

		void LALGetClipEditByNetwork(uint dwServerID, out LAL_CLIP_EDIT_BY_NETWORK pInformationArray);

		event _INBS_LALComInterfaceEvents_LAL_ServerEventCBEventHandler LAL_ServerEventCB;

		event _INBS_LALComInterfaceEvents_LAL_ChanneEventCBEventHandler LAL_ChanneEventCB;

		event _INBS_LALComInterfaceEvents_LAL_CommandEventCBEventHandler LAL_CommandEventCB;
	}
}
