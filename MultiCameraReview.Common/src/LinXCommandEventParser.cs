/*
 * Turns native command and database callbacks into managed updates of server, clip and playlist
 * state, then republishes each callback as a CommandEvent_S. The public ParseEvent copies the two
 * optional native structs into one CommandEvent_S, and the private ParseEvent picks a handler by
 * event kind. Database handlers walk the native arrays of clip or playlist records, decode their
 * byte fields into strings and pass the results to ServerManager. Command handlers only act on
 * failure, logging it and in two cases removing the item the command concerned. The CmdEvent
 * subscribers are called last, after the handler has run.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Lib.Base;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.DataModel;
using ObroRen;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// Receives callbacks forwarded by LinXEventParser, which catches and logs any exception thrown
    /// here.
    /// </summary>
    internal class LinXCommandEventParser : ParserBase
    {
        // 控制命令回调
        public void ParseEvent(LAL_EVENT dwEvent, int pdbInfo, int pcmdInfo)
        {
            // The struct starts with default fields, so a zero pointer leaves the matching info
            // field at its default value.
            var cmdEvent = new CommandEvent_S();
            // A zero pointer means the native side sent no database info with this event.
            if (pdbInfo != 0)
            {
                cmdEvent.stdbEventInfo =
                    (LAL_DATABASE_EVENT_INFO)Marshal.PtrToStructure((System.IntPtr)pdbInfo, typeof(LAL_DATABASE_EVENT_INFO));
            }

            // A zero pointer means the native side sent no command info with this event.
            if (pcmdInfo != 0)
            {
                cmdEvent.stcmdEventInfo =
                    (LAL_COMMAND_EVENT_INFO)Marshal.PtrToStructure((System.IntPtr)pcmdInfo, typeof(LAL_COMMAND_EVENT_INFO));
            }

            cmdEvent.emEvent = dwEvent;
            // Dispatch runs before subscribers are told, so ServerManager calls are already made
            // when CmdEvent fires. If dispatch throws, the next line is skipped and subscribers
            // never see the event.
            ParseEvent(cmdEvent);
            OnCmdEvent(cmdEvent);
        }

        /// <summary>
        /// Database events read stdbEventInfo and management events read stcmdEventInfo. Cases that
        /// only break take no action here, but the event still reaches CmdEvent subscribers.
        /// </summary>
        private void ParseEvent(CommandEvent_S stEvent)
        {
            switch (stEvent.emEvent)
            {
                case LAL_EVENT.LAL_EVENT_CHANNEL_STATUS:
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_GETSERVERCONFIG:
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_SETSERVERCONFIG:
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_STOPCLIPCREATION:
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_CREATECLIP:
                    ParseEventManagementCreateClip(stEvent.stcmdEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_REMOVECLIP:
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_EDITCLIP:
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_PUSHCLIP:
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_CREATEPLAYLIST:
                    ParseEventManagementCreatePlayList(stEvent.stcmdEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_EDITPLAYLISTHEADER:
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_PLAYLIST_ADDELEMENT:
                    ParseEventManagementAddPlayListElement();
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_PLAYLIST_EDITELEMENT:
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_DELETEPLAYLIST:
                    ParseEventManagementDeletePlayList(stEvent.stcmdEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_GETSERVERLTCINPUT:
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_GETPLAYLISTTAG:
                    break;
                case LAL_EVENT.LAL_EVENT_MANAGEMENT_PLAYLIST_DELETEELEMENT:
                    ParseEventManagementDeletePlayListElement(stEvent.stcmdEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_DATABASE_GETCLIPDB:
                    ParseEventDataBaseGetClipDB(stEvent.stdbEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_DATABASE_GETPLAYLISTDB:
                    ParseEventDataBaseGetPlayListDB(stEvent.stdbEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_DATABASE_EVENT_CLIP_ADD:
                    ParseEventDataBaseAddClip(stEvent.stdbEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_DATABASE_EVENT_CLIP_REMOVE:
                    ParseEventDataBaseRemoveClip(stEvent.stdbEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_DATABASE_EVENT_CLIP_REMOVEALL:
                    ParseEventDataBaseRemoveAllClip(stEvent.stdbEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_DATABASE_EVENT_CLIP_UPDATE:
                    ParseEventDataBaseUpdateClip(stEvent.stdbEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_DATABASE_EVENT_PLAYLIST_CREATE:
                    ParseEventDataBaseCreatePlayList(stEvent.stdbEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_DATABASE_EVENT_PLAYLIST_ADD_ELEMENT:
                    ParseEventDataBaseAddPlayListElement(stEvent.stdbEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_DATABASE_EVENT_PLAYLIST_EDIT_ELEMENT:
                    ParseEventDataBaseEditPlayListElement();
                    break;
                case LAL_EVENT.LAL_EVENT_DATABASE_EVENT_PLAYLIST_DELETE:
                    ParseEventDataBaseDeletePlayList(stEvent.stdbEventInfo);
                    break;
                case LAL_EVENT.LAL_EVENT_DATABASE_EVENT_PLAYLIST_REMOVE_ELEMENT:
                    ParseEventDataBaseDeletePlayListElement();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Loads a server's full clip list and then signals that the clip database is ready.
        /// </summary>
        private void ParseEventDataBaseGetClipDB(LAL_DATABASE_EVENT_INFO stdbEventInfo)
        {
            
            uint serverId = stdbEventInfo.dwServerID;
            var clipCount = stdbEventInfo.dwClipNum;
            LogWriter.Write(TraceEventType.Information, "LinXCommandEventParser::ParseEventDataBaseGetClipDB Server:{0}, Clip:{1}", serverId, clipCount);
            // The server is looked up once and reused, so its clips are added directly on the
            // object rather than through ServerManager.AddClip.
            var server = ServerManager.GetServer(serverId);
            if (server == null)
            {
                LogWriter.Write(TraceEventType.Error, "LinXCommandEventParser::ParseEventDataBaseGetClipDB server not found {0}.", serverId);
                // An unknown server gets no clips, no ready notice and no TcOut refresh, though
                // subscribers still receive the event.
                return;
            }
            for (var i = 0; i < clipCount; i++)
            {
                // pClipInfo points at dwClipNum structs stored back to back. With a struct size
                // of, say, 100 bytes, index 3 is read from pClipInfo + 300.
                var metaData = (LAL_CLIP_METADATA) Marshal.PtrToStructure(
                    stdbEventInfo.pClipInfo + i * Marshal.SizeOf(typeof(LAL_CLIP_METADATA)),
                    typeof(LAL_CLIP_METADATA));
                // Each byte field is decoded from index 0 for the count GetOverIndex returns, not
                // for the whole array length.
                var umidSource = EncodingHelper.DefaultEncoding.GetString(metaData.umidSource, 0,
                    metaData.umidSource.GetOverIndex());
                var lsmid = EncodingHelper.DefaultEncoding.GetString(metaData.LSMID, 0, metaData.LSMID.GetOverIndex());
                var umid = EncodingHelper.DefaultEncoding.GetString(metaData.umid, 0, metaData.umid.GetOverIndex());
                var name = EncodingHelper.DefaultEncoding.GetString(metaData.name, 0, metaData.name.GetOverIndex());
                // The position and destination channel both come from the decoded LSMID string,
                // not from separate fields of the struct.
                uint lsmPos = (uint) lsmid.GetPosFromLsmid();
                byte desCh = lsmid.GetDesChFromLsmid();


                var clip = new ClipMetaData(metaData.netNumber, name, umidSource, umid, lsmid, lsmPos, desCh, metaData.tcIn, metaData.@in,
                    metaData.outOffset, metaData.superlsmChannel, metaData.shortInOffset, metaData.shortOutOffset, metaData.keywordArray.SetKeywords(), (LAL_ARCHIVE_STATUS)metaData.statusXfile);
                server.AddClip(clip);
            }

            // The ready notice goes out even for an empty list; only the refresh needs clips.
            server.NotifyClipDbReady();
            if (clipCount > 0)
            {
                // The refresh runs on a thread-pool task that is not awaited. The callback returns
                // at once, and an exception in the task never reaches the callback's try/catch.
                Task.Factory.StartNew(()=> ServerManager.RefreshTcOut(serverId));
            }
            
        }

        /// <summary>
        /// 获得播放列表数据库信息的回调。
        /// </summary>
        /// <param name="stdbEventInfo"></param>
        private void ParseEventDataBaseGetPlayListDB(LAL_DATABASE_EVENT_INFO stdbEventInfo)
        {
            // Loads a server's full playlist list, then marks the server's playlists loaded and
            // signals readiness.
            LogWriter.Write(TraceEventType.Information, "LinXCommandEventParser::ParseEventDataBaseGetPlayListDB Server:{0}, Playlist:{1}", stdbEventInfo.dwServerID, stdbEventInfo.dwPlaylistNum);
            for (var i = 0; i < stdbEventInfo.dwPlaylistNum; i++)
            {
                // pPlaylistInfo points at dwPlaylistNum structs stored back to back, read with the
                // same stride arithmetic as the clip arrays.
                var palylist = (LAL_DATABASE_PLAYLISTINFO) Marshal.PtrToStructure(
                    stdbEventInfo.pPlaylistInfo + i * Marshal.SizeOf(typeof(LAL_DATABASE_PLAYLISTINFO)),
                    typeof(LAL_DATABASE_PLAYLISTINFO));
                ServerManager.AddPlayList(stdbEventInfo.dwServerID, palylist);
            }

            // The loaded flag is set before the ready notice, so it is already in place when
            // NotifyPlaylistDbReady runs.
            ServerManager.SetServerPlstLoaded(stdbEventInfo.dwServerID);
            ServerManager.GetServer(stdbEventInfo.dwServerID).NotifyPlaylistDbReady();
        }

        /// <summary>
        /// Handles clips added on the server. Each record is decoded like a full-database load but
        /// goes through ServerManager, which also receives the raw native struct.
        /// </summary>
        private void ParseEventDataBaseAddClip(LAL_DATABASE_EVENT_INFO stdbEventInfo)
        {
            LogWriter.Write(TraceEventType.Information, "LinXCommandEventParser::ParseEventDataBaseAddClip Server:{0}, Clip:{1}", stdbEventInfo.dwServerID, stdbEventInfo.dwClipNum);
            for (var i = 0; i < stdbEventInfo.dwClipNum; i++)
            {
                var metaData = (LAL_CLIP_METADATA) Marshal.PtrToStructure(
                    stdbEventInfo.pClipInfo + i * Marshal.SizeOf(typeof(LAL_CLIP_METADATA)),
                    typeof(LAL_CLIP_METADATA));
                var umidSource = EncodingHelper.DefaultEncoding.GetString(metaData.umidSource, 0,
                    metaData.umidSource.GetOverIndex());
                var lsmid = EncodingHelper.DefaultEncoding.GetString(metaData.LSMID, 0, metaData.LSMID.GetOverIndex());
                var umid = EncodingHelper.DefaultEncoding.GetString(metaData.umid, 0, metaData.umid.GetOverIndex());

                var name = EncodingHelper.DefaultEncoding.GetString(metaData.name, 0, metaData.name.GetOverIndex());
                uint lsmPos = (uint) lsmid.GetPosFromLsmid();
                byte desCh = lsmid.GetDesChFromLsmid();
                var clip = new ClipMetaData(metaData.netNumber, name, umidSource, umid, lsmid, lsmPos, desCh, metaData.tcIn, metaData.@in,
                    metaData.outOffset, metaData.superlsmChannel, metaData.shortInOffset, metaData.shortOutOffset, metaData.keywordArray.SetKeywords(), (LAL_ARCHIVE_STATUS)metaData.statusXfile);
                ServerManager.AddClip(stdbEventInfo.dwServerID, clip, metaData);
            }
            // A TcOut refresh is started only when at least one clip arrived, and it is started
            // after all of them have been added.
            if(stdbEventInfo.dwClipNum > 0)
                Task.Factory.StartNew(() => ServerManager.RefreshTcOut(stdbEventInfo.dwServerID));
        }

        /// <summary>
        /// Builds a complete ClipMetaData for each removed record and leaves it to
        /// ServerManager.RemoveClip to find the matching stored clip. Unlike the add and update
        /// handlers, this one writes no log line.
        /// </summary>
        private void ParseEventDataBaseRemoveClip(LAL_DATABASE_EVENT_INFO stdbEventInfo)
        {
            for (var i = 0; i < stdbEventInfo.dwClipNum; i++)
            {
                var metaData = (LAL_CLIP_METADATA) Marshal.PtrToStructure(
                    stdbEventInfo.pClipInfo + i * Marshal.SizeOf(typeof(LAL_CLIP_METADATA)),
                    typeof(LAL_CLIP_METADATA));
                var umidSource = EncodingHelper.DefaultEncoding.GetString(metaData.umidSource, 0,
                    metaData.umidSource.GetOverIndex());
                var lsmid = EncodingHelper.DefaultEncoding.GetString(metaData.LSMID, 0, metaData.LSMID.GetOverIndex());
                var umid = EncodingHelper.DefaultEncoding.GetString(metaData.umid, 0, metaData.umid.GetOverIndex());

                var name = EncodingHelper.DefaultEncoding.GetString(metaData.name, 0, metaData.name.GetOverIndex());
                uint lsmPos = (uint) lsmid.GetPosFromLsmid();
                byte desCh = lsmid.GetDesChFromLsmid();
                var clip = new ClipMetaData(metaData.netNumber, name, umidSource, umid, lsmid, lsmPos, desCh, metaData.tcIn, metaData.@in,
                    metaData.outOffset, metaData.superlsmChannel, metaData.shortInOffset, metaData.shortOutOffset, metaData.keywordArray.SetKeywords(), (LAL_ARCHIVE_STATUS)metaData.statusXfile);
                ServerManager.RemoveClip(stdbEventInfo.dwServerID, clip);
            }
        }

        /// <summary>
        /// Handles clips changed on the server, decoding each record the same way and handing it to
        /// ServerManager.UpdateClip. No TcOut refresh follows.
        /// </summary>
        private void ParseEventDataBaseUpdateClip(LAL_DATABASE_EVENT_INFO stdbEventInfo)
        {
            LogWriter.Write(TraceEventType.Information, "LinXCommandEventParser::ParseEventDataBaseUpdateClip Server:{0}, Clip:{1}", stdbEventInfo.dwServerID, stdbEventInfo.dwClipNum);
            for (var i = 0; i < stdbEventInfo.dwClipNum; i++)
            {
                var metaData = (LAL_CLIP_METADATA) Marshal.PtrToStructure(
                    stdbEventInfo.pClipInfo + i * Marshal.SizeOf(typeof(LAL_CLIP_METADATA)),
                    typeof(LAL_CLIP_METADATA));
                var umidSource = EncodingHelper.DefaultEncoding.GetString(metaData.umidSource, 0,
                    metaData.umidSource.GetOverIndex());
                var lsmid = EncodingHelper.DefaultEncoding.GetString(metaData.LSMID, 0, metaData.LSMID.GetOverIndex());
                var umid = EncodingHelper.DefaultEncoding.GetString(metaData.umid, 0, metaData.umid.GetOverIndex());
                var name = EncodingHelper.DefaultEncoding.GetString(metaData.name, 0, metaData.name.GetOverIndex());
                uint lsmPos = (uint) lsmid.GetPosFromLsmid();
                byte desCh = lsmid.GetDesChFromLsmid();
                var clip = new ClipMetaData(metaData.netNumber, name, umidSource, umid, lsmid, lsmPos, desCh, metaData.tcIn, metaData.@in,
                    metaData.outOffset, metaData.superlsmChannel, metaData.shortInOffset, metaData.shortOutOffset, metaData.keywordArray.SetKeywords(), (LAL_ARCHIVE_STATUS)metaData.statusXfile);
                ServerManager.UpdateClip(stdbEventInfo.dwServerID, clip);
            }
        }

        /// <summary>
        /// Adds each newly created playlist, without the loaded flag or ready notice that the
        /// full-database load sets.
        /// </summary>
        private void ParseEventDataBaseCreatePlayList(LAL_DATABASE_EVENT_INFO stdbEventInfo)
        {
            for (var i = 0; i < stdbEventInfo.dwPlaylistNum; i++)
            {
                var palylist = (LAL_DATABASE_PLAYLISTINFO) Marshal.PtrToStructure(
                    stdbEventInfo.pPlaylistInfo + i * Marshal.SizeOf(typeof(LAL_DATABASE_PLAYLISTINFO)),
                    typeof(LAL_DATABASE_PLAYLISTINFO));
                ServerManager.AddPlayList(stdbEventInfo.dwServerID, palylist);
            }
        }

        /// <summary>
        /// Reads only the first playlist struct, whatever dwPlaylistNum says. Only its header
        /// position is used, wrapped in a PlayListInfo marked Unchanged and passed to the
        /// AddPlayList overload that takes that type.
        /// </summary>
        private void ParseEventDataBaseAddPlayListElement(LAL_DATABASE_EVENT_INFO stdbEventInfo)
        {
            var palylist =
                (LAL_DATABASE_PLAYLISTINFO) Marshal.PtrToStructure(stdbEventInfo.pPlaylistInfo,
                    typeof(LAL_DATABASE_PLAYLISTINFO));
            ////更新PLST
            ServerManager.AddPlayList(stdbEventInfo.dwServerID,
                new PlayListInfo(palylist.playlistHeader.lsmPos, LAL_ARCHIVE_STATUS.Unchanged));
        }

        private void ParseEventDataBaseEditPlayListElement()
        {
        }

        /// <summary>
        /// Reads only the first playlist struct and removes the playlist stored at its header
        /// position.
        /// </summary>
        private void ParseEventDataBaseDeletePlayList(LAL_DATABASE_EVENT_INFO stdbEventInfo)
        {
            var palylist =
                (LAL_DATABASE_PLAYLISTINFO) Marshal.PtrToStructure(stdbEventInfo.pPlaylistInfo,
                    typeof(LAL_DATABASE_PLAYLISTINFO));
            LogWriter.Write(TraceEventType.Information, "LinXCommandEventParser::ParseEventDataBaseDeletePlayList Server:{0}, Pos:{1}", stdbEventInfo.dwServerID, palylist.playlistHeader.lsmPos);
            ServerManager.RemovePlayList(stdbEventInfo.dwServerID, palylist.playlistHeader.lsmPos);
        }

        private void ParseEventDataBaseDeletePlayListElement()
        {
        }
        /// <summary>
        /// Clears both the clips and the playlists of the server in one call. The clip count and
        /// pointers of the event are not read.
        /// </summary>
        private void ParseEventDataBaseRemoveAllClip(LAL_DATABASE_EVENT_INFO stdbEventInfo)
        {
            LogWriter.Write(TraceEventType.Information, "LinXCommandEventParser::ParseEventDataBaseRemoveAllClip Server:{0}", stdbEventInfo.dwServerID);
            ServerManager.RemoveAllClipAndPlst(stdbEventInfo.dwServerID);
        }
        #region 命令回调

        // 控制命令回调
        private void ParseEventManagementCreateClip(LAL_COMMAND_EVENT_INFO stcmdEventInfo)
        {
            // The whole clipLsmID array is decoded, trailing zero characters are trimmed, and then
            // trailing whitespace. The position and channel are derived even on success, though
            // only the failure branch uses them.
            var lsmIdName = EncodingHelper.DefaultEncoding.GetString(stcmdEventInfo.cmdInfo.clipLsmID).TrimEndZero().TrimEnd();
            uint lsmPos = (uint)lsmIdName.GetPosFromLsmid();
            byte desCh = lsmIdName.GetDesChFromLsmid();

            // A successful create needs no action here, since the clip itself arrives through the
            // database clip-add event.
            if (!stcmdEventInfo.Sucss())
            {
                stcmdEventInfo.TraceErrorCommandInfo("ParseEventManagementCreateClip");
                // On failure the clip at the derived position and channel is removed from
                // ServerManager.
                ServerManager.RemoveClip(stcmdEventInfo.dwServerID, lsmPos, desCh);
            }
        }

        private void ParseEventManagementCreatePlayList(LAL_COMMAND_EVENT_INFO stcmdEventInfo)
        {
            if (!stcmdEventInfo.Sucss())
            {
                stcmdEventInfo.TraceErrorCommandInfo("ParseEventManagementCreatePlayList");
                // On failure the playlist is removed by the position carried in the command info,
                // not by one parsed from a string.
                ServerManager.RemovePlayList(stcmdEventInfo.dwServerID, stcmdEventInfo.cmdInfo.playlistLSMPos);
            }
        }

        private void ParseEventManagementAddPlayListElement()
        {
        }

        private void ParseEventManagementDeletePlayList(LAL_COMMAND_EVENT_INFO stcmdEventInfo)
        {
            // A failed delete is only logged; no playlist state is restored.
            if (!stcmdEventInfo.Sucss())
            {
                stcmdEventInfo.TraceErrorCommandInfo("ParseEventManagementDeletePlayList");
            }
        }

        private void ParseEventManagementDeletePlayListElement(LAL_COMMAND_EVENT_INFO stcmdEventInfo)
        {
            // A failed element delete is only logged; no playlist state changes.
            if (!stcmdEventInfo.Sucss())
            {
                stcmdEventInfo.TraceErrorCommandInfo("ParseEventManagementDeletePlayListElement");
            }
        }

        #endregion

        #region event

        /// <summary>
        /// Raised once for every callback whose dispatch completes, with both info structs as they
        /// were marshalled.
        /// </summary>
        public event System.Action<CommandEvent_S> CmdEvent;

        private void OnCmdEvent(CommandEvent_S stEventInfo)
        {
            // Copying the delegate first keeps a handler removed between the null check and the
            // call from causing a null reference.
            var handler = CmdEvent;
            handler?.Invoke(stEventInfo);
        }
        #endregion
    }
}
