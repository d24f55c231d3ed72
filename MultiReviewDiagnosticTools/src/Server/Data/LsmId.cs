/*
 * Identifies an LSM clip by a number, a camera character stored as a byte, and a machine number.
 * It is parsed from, or written as, text in a long 11-character form or a short 8-character form.
 * Clear sets 0, 255 and 0, which IsNull reports as empty, and every constructor starts from that
 * state before filling the fields.
 */
using LinxCsApi;
using System;

namespace MultiReviewDiagnosticTools.Server.Data {
  public class LsmId : ClipId {
    
    private uint mNumLsm_U32;

    /// <summary>
    /// Holds the character code of the camera letter; 255 marks it unset.
    /// </summary>
    private byte mCamera_U8;

    private uint mNumMachine_U32;


    public const int ShortSize_i = 8;

    public const int LongSize_i = 11;

    public uint NumLsm_U32 {
      get {
        return mNumLsm_U32;
      }
    }

    public uint NumMachine_U32 {
      get {
        return mNumMachine_U32;
      }
    }

    public LsmId() {
      Clear();
    }

    public LsmId(string _Id_s) {
      Clear();

      // A null string, or one too short for the chosen Substring, throws and is caught. Whatever
      // fields were parsed before the throw are kept.
      try {
        int indexOfSlash = _Id_s.IndexOf('/');
        // The slash position picks the layout. A slash at index 4 means the short form, where
        // "123A/05" gives number 123, camera 'A' and machine 5. A slash at index 7 means the long
        // form, where "000123A/005" gives 123, 'A' and 5. A slash anywhere else leaves the cleared
        // values.
        if (indexOfSlash == ShortSize_i / 2) {
          if (uint.TryParse(_Id_s.Substring(0, ShortSize_i / 2 - 1), out mNumLsm_U32) == false) {
            mNumLsm_U32 = 0;
          }
          char camera;
          if (char.TryParse(_Id_s.Substring(ShortSize_i / 2 - 1, 1), out camera)) {
            mCamera_U8 = (byte)(camera);
          } else {
            mCamera_U8 = 255;
          }
          if (uint.TryParse(_Id_s.Substring(ShortSize_i / 2 + 1, 2), out mNumMachine_U32) == false) {
            mNumMachine_U32 = 0;
          }
        } else if (indexOfSlash == LongSize_i / 2 + 2) {
          if (uint.TryParse(_Id_s.Substring(0, LongSize_i / 2 + 1), out mNumLsm_U32) ==false) {
            mNumLsm_U32 = 0;
          }
          char camera;
          if (char.TryParse(_Id_s.Substring(LongSize_i / 2 + 1, 1), out camera)) {
            mCamera_U8 = (byte)(camera);
          } else {
            mCamera_U8 = 255;
          }
          if (uint.TryParse(_Id_s.Substring(LongSize_i / 2 + 3, 3), out mNumMachine_U32) == false) {
            mNumMachine_U32 = 0;
          }
        }
      } catch {

      }
    }

    public LsmId(uint _NumLsm_U32, byte _Camera_U8, uint _NumMachine_U32) {
      Clear();

      mNumLsm_U32 = _NumLsm_U32;
      mCamera_U8 = _Camera_U8;
      mNumMachine_U32 = _NumMachine_U32 ;
    }

    public override object Clone() {
      return new LsmId(mNumLsm_U32, mCamera_U8, mNumMachine_U32);
    }

    public override void Clear() {
      mNumLsm_U32 = 0;
      mCamera_U8 = 255;
      mNumMachine_U32 = 0;
    }

    public static bool operator ==(LsmId _Left_O, LsmId _Right_O) {
      bool bReturn = false;
      if (((object)_Left_O == null) && ((object)_Right_O == null)) {
        bReturn = true;
      } else if (((object)_Left_O == null) || ((object)_Right_O == null)) {
        bReturn = false;
      } else {
        bReturn = (_Left_O.mNumLsm_U32 == _Right_O.mNumLsm_U32) && (_Left_O.mCamera_U8 == _Right_O.mCamera_U8) && (_Left_O.mNumMachine_U32 == _Right_O.mNumMachine_U32);
      }
      return bReturn;
    }

    public static bool operator !=(LsmId _Left_O, LsmId _Right_O) {
      return !(_Left_O == _Right_O);
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }

    public override bool Equals(object obj) {
      return base.Equals(obj);
    }

    public override LinxCsApi.LinxCsApi.LINX_ID ToLinX() {
      LinxCsApi.LinxCsApi.LINX_ID X = new LinxCsApi.LinxCsApi.LINX_ID();
      LinxCsApi.LinxCsApi.LINX_SetIdLsm(mNumLsm_U32, mCamera_U8, mNumMachine_U32, ref X);
      return X;
    }

    public override string ToString() {
      // Long form matching the 11-character parse: number 123, camera 'A' and machine 5 give
      // "000123A/005".
      return mNumLsm_U32.ToString("D6") + (Char)(mCamera_U8) + "/" + mNumMachine_U32.ToString("D3");
    }

    /// <summary>
    /// Short form with a trailing space, 8 characters for small numbers, e.g. "123A/05 "; the
    /// argument only selects this overload.
    /// </summary>
    public string ToString(int _Unused_i) {
      return mNumLsm_U32.ToString("D3") + (Char)(mCamera_U8) + "/" + mNumMachine_U32.ToString("D2") + " ";
    }
    public override bool IsNull() {
      bool bReturn = false;
       
      // True only for the exact cleared triple. A parsed id whose number and machine failed to
      // parse but whose camera is set is not null.
      if ((mNumLsm_U32 == 0) && (mCamera_U8 == 255) && (mNumMachine_U32 == 0)) {
        bReturn = true;
      }
      
      return bReturn;
    }
  }
}
