using System;
using LinxCsApi;
namespace MultiReviewDiagnosticTools.Server.Data {
  public class IpAddress : ICloneable {
    
    /// <summary>
    /// Holds four bytes once a constructor has run, in the same left-to-right order as the dotted
    /// text.
    /// </summary>
    private byte[] mpAddress_U8;

    public IpAddress() {
      Clear();
    }

    public IpAddress(string _Address_s) {
      Clear();
      try {
        // Each of the first four parts goes through byte.TryParse, so a bad or out-of-range part
        // such as "300" becomes 0 and any parts past the fourth are ignored: "10.0.x.1" gives
        // 10.0.0.1. Fewer than four parts, or a null string, throws inside the try, and the catch
        // resets all bytes to 255.
        string[] strTmp = _Address_s.Split('.');
        for (int i = 0; i < 4; ++i) {
          byte.TryParse(strTmp[i], out mpAddress_U8[i]);
        }
      } catch {
        for (int i = 0; i < 4; ++i) {
          mpAddress_U8[i] = 255;
        }
      }
    }

    public IpAddress(byte _B0_U8, byte _B1_U8, byte _B2_U8, byte _B3_U8) {
      Clear();
      mpAddress_U8[0] = _B0_U8;
      mpAddress_U8[1] = _B1_U8;
      mpAddress_U8[2] = _B2_U8;
      mpAddress_U8[3] = _B3_U8;
    }

    public object Clone() {
      return new IpAddress(mpAddress_U8[0], mpAddress_U8[1], mpAddress_U8[2], mpAddress_U8[3]);
    }

    public void Clear() {
      mpAddress_U8 = new byte[] { 255, 255, 255, 255 };
    }

    public static bool operator ==(IpAddress _LeftIp_X, IpAddress _RightIp_X)  {
      bool bReturn = false;
      if (((object)_LeftIp_X == null) && ((object)_RightIp_X == null)) {
        bReturn = true;
      } else if (((object)_LeftIp_X == null) || ((object)_RightIp_X == null)) {
        bReturn = false;
      } else {
        // Two null arrays count as equal; otherwise the arrays must match in length and in every
        // byte.
        if ((_LeftIp_X.mpAddress_U8 == null) && (_RightIp_X.mpAddress_U8 == null)) {
          bReturn = true;
        }
        if ((_LeftIp_X.mpAddress_U8 != null) && (_RightIp_X.mpAddress_U8 != null)
           && (_LeftIp_X.mpAddress_U8.Length == _RightIp_X.mpAddress_U8.Length)) {
          bReturn = true;
          for (int i = 0; (i < _LeftIp_X.mpAddress_U8.Length) && bReturn; ++i) {
            if (_LeftIp_X.mpAddress_U8[i] != _RightIp_X.mpAddress_U8[i]) {
              bReturn = false;
            }
          }
        }
      }
      return bReturn;
    }
    public static bool operator !=(IpAddress _LeftIp_X, IpAddress _RightIp_X)  {
      return !(_LeftIp_X == _RightIp_X);
    }
    public override int GetHashCode() {
      return base.GetHashCode();
    }
    public override bool Equals(object obj)  {
      return base.Equals(obj);
    }

    public bool IsNull() {
      // Also true for an array shorter than four bytes, so the byte checks never index past the
      // end.
      return ( (mpAddress_U8 == null) || (mpAddress_U8.Length < 4) || ((mpAddress_U8[0] == 255) && (mpAddress_U8[1] == 255) && (mpAddress_U8[2] == 255) && (mpAddress_U8[3] == 255)));
    }

    public override string ToString() {

      return mpAddress_U8[0].ToString() + "." + mpAddress_U8[1].ToString() + "." + mpAddress_U8[2].ToString() + "." + mpAddress_U8[3].ToString();
    }

    public LinxCsApi.LinxCsApi.LINX_IPADDRESS ToLinX() {
      LinxCsApi.LinxCsApi.LINX_IPADDRESS X = new LinxCsApi.LinxCsApi.LINX_IPADDRESS();
      X.pIpAddress_U8 = new byte[4];
      for (int i = 0; i < 4; ++i) {
        X.pIpAddress_U8[i] = mpAddress_U8[i];
      }
      // The port is always set to 0; only the address bytes are carried.
      X.IpPort_U16 = 0;
      return X;
    }

    public byte[] ToBytes() {
      byte[] p = new byte[4];
      for (int i = 0; i < 4; ++i) {
        p[i] = mpAddress_U8[i];
      }
      return p;
    }

    public IpAddress(LinxCsApi.LinxCsApi.LINX_IPADDRESS _LinXAddress_X) {
      Clear();
      // A missing or short LinX byte array leaves the address at 255.255.255.255.
      if ((_LinXAddress_X.pIpAddress_U8 != null) && (_LinXAddress_X.pIpAddress_U8.Length >= 4)) {
        for (int i = 0; i < 4; ++i) {
          mpAddress_U8[i] = _LinXAddress_X.pIpAddress_U8[i];
        }
      }
    }
   
  }
}
