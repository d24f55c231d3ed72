/*
 * Event-argument classes that carry the data for the notifications declared on IOperation. Most
 * derive from ServerIdEventArgs, so the notification names its server, and the playlist-scoped
 * ones derive from PlaylistIdEventArgs, which adds a playlist id. Each class sets its values once
 * in the constructor behind private setters. Lists and objects are stored as the caller's
 * references, so later changes to a passed list show through the property.
 */
using System;
using System.Collections.Generic;
using Lib.Base;

namespace QUAVOVEX.MsgInterface
{
    /// <summary>
    /// Carries a list of server ids rather than one, so unlike most classes here it derives
    /// straight from EventArgs.
    /// </summary>
    public class ServerInfoEventArgs : EventArgs
    {
        public List<uint> ServerIds { get; private set; }

        public ServerInfoEventArgs(List<uint> serverIds)
        {
            ServerIds = serverIds;
        }
    }

    /// <summary>
    /// Argument for IOperation.ClipsGeted: the server id plus the clips reported for it.
    /// </summary>
    public class ClipsGetedEventArgs : ServerIdEventArgs
    {
        public List<ClipInfo> Clips { get; private set; }

        public ClipsGetedEventArgs(uint serverId, List<ClipInfo> clips)
            : base(serverId)
        {
            Clips = clips;
        }
    }

    public class ClipIdEventArgs : ServerIdEventArgs
    {
        public string ClipId { get; private set; }

        public ClipIdEventArgs(uint serverId, string clipId)
            : base(serverId)
        {
            ClipId = clipId;
        }
    }

    public class PlaylistGetedEventArgs : ServerIdEventArgs
    {
        public List<PlaylistInfo> Playlists { get; private set; }

        public PlaylistGetedEventArgs(uint serverId, List<PlaylistInfo> playlists)
            : base(serverId)
        {
            Playlists = playlists;
        }
    }

    public class PlaylistIdEventArgs : ServerIdEventArgs
    {
        public string PlaylistId { get; private set; }

        public PlaylistIdEventArgs(uint serverId, string playlistId)
            : base(serverId)
        {
            PlaylistId = playlistId;
        }
    }

    /// <summary>
    /// Holds a "now" and a "pre" set of playlist values next to the inherited PlaylistId. Position,
    /// PageNo and Index arrive as separate arguments and are stored as given; nothing here derives
    /// one from another, unlike PlaylistInfo, whose PageNo and Index are computed from Position.
    /// </summary>
    public class PlaylistHeaderEventArgs : PlaylistIdEventArgs
    {
        public string NowPlaylistId { get; private set; }
        public int NowPlaylistPosition { get; private set; }
        public int NowPlaylistPageNo { get; private set; }
        public int NowPlaylistIndex { get; private set; }
        public string NowPlaylistName { get; private set; }
        public string PrePlaylistId { get; private set; }
        public int PrePlaylistPosition { get; private set; }
        public int PrePlaylistPageNo { get; private set; }
        public int PrePlaylistIndex { get; private set; }

        public PlaylistHeaderEventArgs(uint serverId, 
            string playlistId, 
            string nowPlaylistId, 
            int nowPlaylistPosition, 
            int nowPlaylistPageNo, 
            int nowPlaylistIndex,
            string nowPlaylistName, 
            string prePlaylistId, 
            int prePlaylistPosition, 
            int prePlaylistPageNo, 
            int prePlaylistIndex)
            : base(serverId, playlistId)
        {
            NowPlaylistId = nowPlaylistId;
            NowPlaylistPosition = nowPlaylistPosition;
            NowPlaylistPageNo = nowPlaylistPageNo;
            NowPlaylistIndex = nowPlaylistIndex;
            NowPlaylistName = nowPlaylistName;
            PrePlaylistId = prePlaylistId;
            PrePlaylistPosition = prePlaylistPosition;
            PrePlaylistPageNo = prePlaylistPageNo;
            PrePlaylistIndex = prePlaylistIndex;
        }
    }

    public class PlaylistItemEventArgs : PlaylistIdEventArgs
    {
        public PlaylistItemInfo PlaylistItem { get; private set; }

        public PlaylistItemEventArgs(uint serverId, string playlistId, PlaylistItemInfo item)
            : base(serverId, playlistId)
        {
            PlaylistItem = item;
        }
    }

    /// <summary>
    /// Names a playlist item by its zero-based position in the playlist instead of carrying the
    /// item itself; IOperation.PlaylistItemRemoved uses it.
    /// </summary>
    public class PlaylistItemIdEventArgs : PlaylistIdEventArgs
    {
        public int ItemIndex { get; private set; }

        public PlaylistItemIdEventArgs(uint serverId, string playlistId, int itemIndex)
            : base(serverId, playlistId)
        {
            ItemIndex = itemIndex;
        }
    }

    public class PlaylistTagEventArgs : PlaylistIdEventArgs
    {
        public PlaylistTag Tag { get; private set; }

        public PlaylistTagEventArgs(uint serverId, string playlistId, PlaylistTag tag)
            : base(serverId, playlistId)
        {
            Tag = tag;
        }
    }

    /// <summary>
    /// Base for the server-scoped arguments; also used directly for ServerRemoved and the
    /// database-ready events on IOperation.
    /// </summary>
    public class ServerIdEventArgs : EventArgs
    {
        public uint ServerId { get; private set; }

        public ServerIdEventArgs(uint serverId)
        {
            ServerId = serverId;
        }
    }

    /// <summary>
    /// The LTc information travels as a plain string; this class does no parsing.
    /// </summary>
    public class ServerLTcEventArgs : ServerIdEventArgs
    {
        public string LTcInfo { get; private set; }

        public ServerLTcEventArgs(uint serverId, string lTcInfo)
            : base(serverId)
        {
            LTcInfo = lTcInfo;
        }
    }

    /// <summary>
    /// Carries no server id, because it reports a local address choice; used by
    /// IOperation.LocalIpSelected.
    /// </summary>
    public class IpEventArgs:EventArgs
    {
        public string SelectedIp { get; private set; }

        public IpEventArgs(string selectedIp)
        {
            SelectedIp = selectedIp;
        }
        
    }
}
