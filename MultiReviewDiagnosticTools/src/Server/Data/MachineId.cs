/*
 * Wraps a machine user number and converts it to text or a LinX machine id. uint.MaxValue is the
 * cleared state that IsNull checks.
 */
using LinxCsApi;
using System;

namespace MultiReviewDiagnosticTools.Server.Data {
  public class MachineId : RecordId {

    private uint mUserNum_U32;

    public uint UserNum_U32 {
      get {
        return mUserNum_U32;
      }
    }

    public MachineId() {
      Clear();
    }

    public MachineId(string _MachineId_s) {
      Clear();
      // The text conversion is left to Utilities.GetU32FromString, whose result replaces the
      // cleared value.
      mUserNum_U32 = Utilities.GetU32FromString(_MachineId_s);
    }

    public MachineId(uint _UserNum_U32) {
      Clear();
      mUserNum_U32 = _UserNum_U32;
    }

    public override object Clone() {
      return new MachineId(mUserNum_U32) ;
    }

    public override void Clear() {
      mUserNum_U32 = uint.MaxValue;
    }

    /// <summary>
    /// Compares only the user number, so two cleared ids are equal.
    /// </summary>
    public static bool operator ==(MachineId _Left_O, MachineId _Right_O) {
      bool bReturn = false;
      if (((object)_Left_O == null) && ((object)_Right_O == null)) {
        bReturn = true;
      } else if (((object)_Left_O == null) || ((object)_Right_O == null)) {
        bReturn = false;
      } else {
        bReturn = (_Left_O.mUserNum_U32 == _Right_O.mUserNum_U32);
      }
      return bReturn;
    }

    public static bool operator !=(MachineId _Left_O, MachineId _Right_O) {
      return !(_Left_O == _Right_O);
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }

    public override bool Equals(object obj) {
      return base.Equals(obj);
    }

    public bool IsNull() {
      return UserNum_U32 == uint.MaxValue;
    }

    public override string ToString() {
      // Example: user number 7 gives "Mach 07"; the cleared value prints as "Mach 4294967295".
      return "Mach " + UserNum_U32.ToString("D2");
    }

    public LinxCsApi.LinxCsApi.LINX_ID ToLinX() {
      LinxCsApi.LinxCsApi.LINX_ID X = new LinxCsApi.LinxCsApi.LINX_ID();
      // Passes the raw number to the LinX machine-id setter, including uint.MaxValue when cleared.
      LinxCsApi.LinxCsApi.LINX_SetMchId(mUserNum_U32, ref X);
      return X;
    }

  }
}
