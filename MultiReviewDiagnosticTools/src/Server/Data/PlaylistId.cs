/*
 * Identifies a playlist by a playlist number and a machine number. These are parsed from
 * fixed-position text or from an LSM-type LinX id, and written back as text or a LinX id. Clear
 * sets both numbers to 0, which is also the fallback for each number that fails to parse.
 */
using System;
using LinxCsApi;
namespace MultiReviewDiagnosticTools.Server.Data {
  public class PlaylistId : RecordId {

    private uint mNumPlaylist_U32;

    private uint mNumMachine_U32;

    public uint NumPlaylist_U32 {
      get {
        return mNumPlaylist_U32;
      }
    }

    public uint NumMachine_U32 {
      get {
        return mNumMachine_U32;
      }
    }

    public PlaylistId() {
      Clear();
    }

    public PlaylistId(uint _NumPlaylist_U32, uint _NumMachine_U32) {
      Clear();
      mNumPlaylist_U32 = _NumPlaylist_U32;
      mNumMachine_U32 = _NumMachine_U32;
    }

    public PlaylistId(string _Id_s) {
      Clear();
      try {
        // Expects the bare layout "000123/005": six digits, one unchecked separator character,
        // then three digits, giving 123 and 5. Text with the "Playlist " prefix that ToString adds
        // does not parse back. Input that is too short, or null, throws and is caught, keeping any
        // number already parsed.
        if (uint.TryParse(_Id_s.Substring(0, 6), out mNumPlaylist_U32) == false) {
          mNumPlaylist_U32 = 0;
        }
        if (uint.TryParse(_Id_s.Substring(7, 3), out mNumMachine_U32) == false) {
          mNumMachine_U32 = 0;
        }

      } catch {
      }
    }
    public override object Clone() {
      return new PlaylistId(NumPlaylist_U32, NumMachine_U32) ;
    }

    public override void Clear() {
      mNumPlaylist_U32 = 0;
      mNumMachine_U32 = 0;
    }

    public static bool operator ==(PlaylistId _Left_O, PlaylistId _Right_O) {
      bool bReturn = false;
      if (((object)_Left_O == null) && ((object)_Right_O == null)) {
        bReturn = true;
      } else if (((object)_Left_O == null) || ((object)_Right_O == null)) {
        bReturn = false;
      } else {
        bReturn = (_Left_O.mNumPlaylist_U32 == _Right_O.mNumPlaylist_U32) && (_Left_O.mNumMachine_U32 == _Right_O.mNumMachine_U32);
      }
      return bReturn;
    }

    public static bool operator !=(PlaylistId _Left_O, PlaylistId _Right_O) {
      return !(_Left_O == _Right_O);
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }

    public override bool Equals(object obj) {
      return base.Equals(obj);
    }

    public override string ToString() {
      return "Playlist " + NumPlaylist_U32.ToString("D6") + "/" + NumMachine_U32.ToString("D3");
    }

    public LinxCsApi.LinxCsApi.LINX_ID ToLinX() {
      LinxCsApi.LinxCsApi.LINX_ID X = new LinxCsApi.LinxCsApi.LINX_ID();
      // Encoded as an LSM id from the playlist number with a fixed camera byte and machine 0, so
      // the machine number is not carried over.
      LinxCsApi.LinxCsApi.LINX_SetIdLsm(mNumPlaylist_U32, (byte)32, 0, ref X);
      return X;
    }

    public PlaylistId(LinxCsApi.LinxCsApi.LINX_ID _LinXId_X) {
      Clear();
      // Other id types leave both numbers at 0. For LSM ids, the LinX id's text is read at the
      // same offsets as in the string constructor.
      if (_LinXId_X.IdType_E == LinxCsApi.LinxCsApi.LINX_ID_TYPE.LINX_ID_TYPE_LSM) {
        try {
          if (uint.TryParse(_LinXId_X.ToString().Substring(0, 6), out mNumPlaylist_U32) == false) {
            mNumPlaylist_U32 = 0;
          }
          if (uint.TryParse(_LinXId_X.ToString().Substring(7, 3), out mNumMachine_U32) == false) {
            mNumMachine_U32 = 0;
          }

        } catch {

        }
      }

    }
 
  }
}
