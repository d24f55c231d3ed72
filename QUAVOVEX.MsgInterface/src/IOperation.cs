/*
 * Contract for a disposable service that queries and edits clips, playlists, channels and server
 * state, identified by numeric server id. The void Get methods hand back no data themselves; the
 * interface pairs them with events such as ClipsGeted, PlaylistsGeted and ServerLTcGeted, whose
 * arguments carry that kind of data. The Task-returning methods deliver their results directly and
 * take an optional cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Lib.Base;

namespace QUAVOVEX.MsgInterface
{
    public interface IOperation : IDisposable
    {
        void Init();
        void GetClips(uint serverId);
        void GetPlaylists(uint serverId);
        void GetServerInfos();
        string GetSelectedLocalIp();
        void GetServerLTc(uint serverId);
        bool OpenPhysicalChannel(uint serverId);
        bool ClosePhysicalChannel(uint serverId);
        /// <summary>
        /// The token is nullable with a default of null, so callers may omit it entirely.
        /// </summary>
        Task<PlaylistTag> GetPlaylistTagAsync(uint serverId, string playlistId, CancellationToken? token = null);
        /// <summary>
        /// Returns a bool result; the clip's name, short in/out points, archive state and five
        /// keyword strings are all supplied in one call.
        /// </summary>
        Task<bool> EditClipAsync(uint serverId, string clipId, string clipName, int shortIn, int shortOut,
            ArchiveStatus archiveStatus, string keyword1, string keyword2, string keyword3, string keyword4,
            string keyword5, CancellationToken? token=null);

        Task<List<ChannelInfo>> GetChannelInfosAsync(uint serverId, CancellationToken? token = null);
        /// <summary>
        /// Single-object notifications use the generic EventArgsT wrapper; the rest use the
        /// argument classes defined alongside this interface.
        /// </summary>
        event EventHandler<EventArgsT<ServerInfo>> ServerAddedOrUpdated;
        event EventHandler<ServerIdEventArgs> ServerRemoved;
        event EventHandler<ServerIdEventArgs> ClipDatabaseIsReady;
        event EventHandler<ServerIdEventArgs> PlaylistDatabaseIsReady;
        event EventHandler<ClipsGetedEventArgs> ClipsGeted;
        event EventHandler<EventArgsT<ClipInfo>> ClipAdded;
        event EventHandler<EventArgsT<ClipInfo>> ClipUpdated;
        event EventHandler<ClipIdEventArgs> ClipRemoved;
        event EventHandler<PlaylistGetedEventArgs> PlaylistsGeted;
        event EventHandler<EventArgsT<PlaylistInfo>> PlaylistAdded;
        event EventHandler<EventArgsT<PlaylistInfo>> PlaylistUpdated;
        event EventHandler<PlaylistHeaderEventArgs> PlaylistHeaderUpdated;
        event EventHandler<PlaylistIdEventArgs> PlaylistRemoved;
        event EventHandler<PlaylistItemEventArgs> PlaylistItemAdded;
        event EventHandler<PlaylistItemEventArgs> PlaylistItemUpdated;
        event EventHandler<PlaylistItemIdEventArgs> PlaylistItemRemoved;
        event EventHandler<PlaylistTagEventArgs> PlaylistTagGeted;
        event EventHandler<ServerLTcEventArgs> ServerLTcGeted;
        event EventHandler<IpEventArgs> LocalIpSelected;
    }

}
