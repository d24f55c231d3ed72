/*
 * Abstract base for clip ids (LsmId, UmId and VarId here), each of which must convert to a LinX id
 * and report whether it holds its cleared value.
 */
using System;
using LinxCsApi;
namespace MultiReviewDiagnosticTools.Server.Data {
  public abstract class ClipId : RecordId{
    public abstract LinxCsApi.LinxCsApi.LINX_ID ToLinX();

    public abstract bool IsNull();

    /// <summary>
    /// Operators are chosen by compile-time type. Two ids held as ClipId are compared by their
    /// ToString text, even across subclasses, and not by the field comparison in a subclass
    /// operator.
    /// </summary>
    public static bool operator ==(ClipId _Left_O, ClipId _Right_O) {
      bool bReturn = false;
      if (((object)_Left_O == null) && ((object)_Right_O == null)) {
        bReturn = true;
      } else if (((object)_Left_O == null) || ((object)_Right_O == null)) {
        bReturn = false;
      } else {
        bReturn = _Left_O.ToString() == _Right_O.ToString();
      }
      return bReturn;
    }

    public static bool operator !=(ClipId _Left_O, ClipId _Right_O) {
      return !(_Left_O == _Right_O);
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }

    public override bool Equals(object obj) {
      return base.Equals(obj);
    }
  }


}
