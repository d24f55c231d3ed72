/*
 * Holds a clip id as exactly Size_i (8) characters, padded with spaces or cut to fit. "Invalid"
 * padded to 8 is the cleared value that IsNull detects.
 */
using System;
using LinxCsApi;
namespace MultiReviewDiagnosticTools.Server.Data {
  public class UmId : ClipId {

    private string mId_s;

    public const int Size_i = 8;

    public UmId() {
      Clear();
    }

    public UmId(string _Id_s) {
      Clear();
      // Example: "AB12" becomes "AB12" plus four spaces, and "ABCDEFGHIJ" becomes "ABCDEFGH"; a
      // null input throws on Length.
      if (_Id_s.Length > Size_i) {
        mId_s = _Id_s.Substring(0, Size_i);
      } else {
        mId_s = _Id_s.PadRight(Size_i, ' ');
      }
    }

    public override object Clone() {
      return new UmId(mId_s);
    }

    public override void Clear() {
      mId_s = "Invalid".PadRight(Size_i,' ');
    }

    public static bool operator ==(UmId _Left_O, UmId _Right_O) {
      bool bReturn = false;
      if (((object)_Left_O == null) && ((object)_Right_O == null)) {
        bReturn = true;
      } else if (((object)_Left_O == null) || ((object)_Right_O == null)) {
        bReturn = false;
      } else {
        // Ordinal comparison of the padded text, so trailing spaces count and case matters.
        bReturn = _Left_O.mId_s == _Right_O.mId_s;
      }
      return bReturn;
    }

    public static bool operator !=(UmId _Left_O, UmId _Right_O) {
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
      // The id text goes through Utilities.FromString with length Size_i before being handed to
      // the LinX setter.
      LinxCsApi.LinxCsApi.LINX_SetIdUmID(Utilities.FromString(mId_s, Size_i), ref X);
      return X;
    }

    public override string ToString() {

      return mId_s;
    }

    public override bool IsNull() {
      bool bReturn = false;

      // An input of "Invalid" itself pads to the same text, so it also reads as null.
      if ((mId_s == "") || (mId_s == "Invalid".PadRight(Size_i))) {
        bReturn = true;
      }

      return bReturn;
    }
 
  }
}
