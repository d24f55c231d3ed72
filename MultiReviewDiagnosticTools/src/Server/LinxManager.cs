/*
 * Wraps the LinxCsApi library calls for setup, server discovery and shutdown. Initialyze must run
 * first with a local IPv4 address. DiscoverServer then turns each discovered server entry into a
 * Server and registers it with ServerManager.Instance.
 */
using System;

namespace MultiReviewDiagnosticTools.Server
{
	class LinxManager
	{
		bool mInitialized_B;

		public void Initialyze(byte[] _pLocalIpAddress_U8)
		{
			uint		   IStatus_U32 = 0;
			LinxCsApi.LinxCsApi.LINX_INITIALIZE_PARAM Params_X = new LinxCsApi.LinxCsApi.LINX_INITIALIZE_PARAM(0);
			Params_X.ActivateEventCallback_B = true;

			for ( int i = 0; i < 4; i++ )
			{
				// Copies only the first four bytes, so the argument needs at least four entries or
				// indexing throws.
				Params_X.pLocalMtpcIpAddress_U8[i] = _pLocalIpAddress_U8[i];
			}
			IStatus_U32 = LinxCsApi.LinxCsApi.LINX_Initialize(ref Params_X);
			mInitialized_B = (IStatus_U32 == 0);
		}

		public uint DiscoverServer()
		{
			uint						  i      , L           , IStatus_U32 ;
			LinxCsApi.LinxCsApi.LINX_SERVERINFO[] pServerList_X = new LinxCsApi.LinxCsApi.LINX_SERVERINFO [255];


			L             = ( uint )pServerList_X.Length;
			// L goes in as the buffer capacity (255) and comes back by reference as the number of
			// entries filled, which bounds the loop below.
			IStatus_U32   = LinxCsApi.LinxCsApi.LINX_DiscoverServer(ref L, ref pServerList_X);
			for ( i = 0; i < L; i++ )
			{
				addServer(pServerList_X[i]);
			}

			return IStatus_U32;
		}

		public void Shutdown()
		{
			LinxCsApi.LinxCsApi.LINX_Shutdown();
		}

		private void addServer(LinxCsApi.LinxCsApi.LINX_SERVERINFO info)
		{
            // Entries with serial number 0 are skipped and never registered.
            if (info.SerialNumber_U32 == 0)
				return;
			byte[] interfaceIpServer = info.pIpAddress_X[0].pIpAddress_U8;
			byte[] mTPCIpServer = info.pIpAddress_X[1].pIpAddress_U8;
			// server info
            string serverName = "";
            // A null name becomes an empty string, so Server never receives null.
            if(info.pName_c != null)
                serverName = info.pName_c.Trim();
			// Création du serveur
			Server server = new Server( info.SerialNumber_U32, (int)info.NumMachineLocal_U32, interfaceIpServer, mTPCIpServer, serverName);

			ServerManager.Instance.AddServer(server);
		}
	}
}
