/*
 * Identifies an element of a playlist by its PlaylistId and a position. The PlaylistId is copied
 * through Clone on the way in and out, so callers get their own instance and not the stored one.
 * The cleared state is a default PlaylistId with position uint.MaxValue.
 */
using System;
using LinxCsApi;
namespace MultiReviewDiagnosticTools.Server.Data {
  public class ElemId : RecordId {

    private PlaylistId mPlaylistId_O;

    private uint mPosition_U32;

    public PlaylistId PlaylistId_O {
      get {
        return (PlaylistId)this.mPlaylistId_O.Clone();
      }
    }

    public uint Position_U32 {
      get {
        return mPosition_U32;
      }
    }

    public ElemId() {
      Clear();
    }

    public ElemId(PlaylistId _PlaylistId_O, uint _Position_U32) {
      Clear();
      mPlaylistId_O = (PlaylistId)_PlaylistId_O.Clone();
      mPosition_U32 = _Position_U32;
    }

    public ElemId(string _Id_s) {
      Clear();
    }

    public override object Clone() {
      return new ElemId(mPlaylistId_O, mPosition_U32); 
    }

    public override void Clear() {
      mPlaylistId_O = new PlaylistId();
      // uint.MaxValue marks a position that was never set.
      mPosition_U32 = uint.MaxValue;
    }

    public static bool operator ==(ElemId _Left_O, ElemId _Right_O) {
      bool bReturn = false;
      if (((object)_Left_O == null) && ((object)_Right_O == null)) {
        bReturn = true;
      } else if (((object)_Left_O == null) || ((object)_Right_O == null)) {
        bReturn = false;
      } else {
        // Playlist ids are compared with PlaylistId's own == (playlist and machine numbers), then
        // the positions are compared.
        bReturn = (_Left_O.mPlaylistId_O == _Right_O.mPlaylistId_O) && (_Left_O.mPosition_U32 == _Right_O.mPosition_U32);
      }
      return bReturn;
    }

    public static bool operator !=(ElemId _Left_O, ElemId _Right_O) {
      return !(_Left_O == _Right_O);
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }

    public override bool Equals(object obj) {
      return base.Equals(obj);
    }

    public override string ToString() {
      // Example: playlist 5 at position 12 gives "Pls 005 Pos 012"; the machine number is not
      // shown.
      return "Pls " + mPlaylistId_O.NumPlaylist_U32.ToString("D3") + " Pos " + Position_U32.ToString("D3");
    }

    public LinxCsApi.LinxCsApi.LINX_ID ToLinX() {
      LinxCsApi.LinxCsApi.LINX_ID X = new LinxCsApi.LinxCsApi.LINX_ID();
      // Only the position is passed to the LinX playlist-element setter.
      LinxCsApi.LinxCsApi.LINX_SetPlaylistElementId(mPosition_U32, ref X);
      return X;
    }
  }
}
