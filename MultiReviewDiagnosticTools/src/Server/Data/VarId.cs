/*
 * Holds a clip id text of up to MaxSize_i (80) characters together with a machine number. It
 * converts to text of the form "<id> <machine>" or to a LinX id.
 */
using System;
using LinxCsApi;
namespace MultiReviewDiagnosticTools.Server.Data {
  public class VarId : ClipId {
    
    private string mId_s;

    private uint mNumMachine_U32;

    public const int MaxSize_i = 80;

    public VarId() {
      Clear();
    }

    public VarId(string _Id_s) {
      Clear();

      // A trailing space-separated token that parses as a uint becomes the machine number and is
      // removed along with the space before it: "clip A 12" gives id "clip A" and machine 12. A
      // lone token, or a non-numeric last token, keeps the whole text with machine 0, so "42"
      // stays as id "42". This reverses ToString for ids of at most 80 characters.
      string[] tmp = _Id_s.Split(' ');


      string lastString = tmp[tmp.Length - 1];
      if ( (uint.TryParse(lastString, out mNumMachine_U32) == true) && (tmp.Length > 1) ) {
        mId_s = _Id_s.Substring(0, _Id_s.Length - lastString.Length - 1);
      } else {
        mId_s = _Id_s;
        mNumMachine_U32 = 0;
      }

      // Truncation happens after the machine token is split off, so it never cuts into the number.
      if (mId_s.Length > MaxSize_i) {
        mId_s = mId_s.Substring(0, MaxSize_i);
      }
    }

    public VarId(string _Id_s, uint _NumMachine_U32) {

      Clear();

      mId_s = _Id_s;
      mNumMachine_U32 = _NumMachine_U32;

      if (mId_s.Length > MaxSize_i) {
        mId_s = mId_s.Substring(0, MaxSize_i);
      }
    }

    public override object Clone() {
      return new VarId(mId_s, mNumMachine_U32);
    }

    public override void Clear() {
      mId_s = "Invalid".PadRight(MaxSize_i, ' '); 
      mNumMachine_U32 = 0;
    }

    public static bool operator ==(VarId _Left_O, VarId _Right_O) {
      bool bReturn = false;
      if (((object)_Left_O == null) && ((object)_Right_O == null)) {
        bReturn = true;
      } else if (((object)_Left_O == null) || ((object)_Right_O == null)) {
        bReturn = false;
      } else {
        bReturn = (_Left_O.mId_s == _Right_O.mId_s) && (_Left_O.mNumMachine_U32 == _Right_O.mNumMachine_U32);
      }
      return bReturn;
    }

    public static bool operator !=(VarId _Left_O, VarId _Right_O) {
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

      byte[] u8TmpData = Utilities.FromString(mId_s, mId_s.Length);

      // LinX receives at most 32 bytes of the id text, however long the stored id is.
      LinxCsApi.LinxCsApi.LINX_SetIdVar((uint)Math.Min(32, u8TmpData.Length), u8TmpData, mNumMachine_U32, ref X);
      return X;
    }

    public override string ToString() {
      
      return mId_s + " " + mNumMachine_U32.ToString();
    }

    public override bool IsNull() {
      bool bReturn = false;

      if ((mId_s == "") || (mId_s == "Invalid".PadRight(MaxSize_i))) {
        bReturn = true;
      }

      return bReturn;
    }

 
  }
}
