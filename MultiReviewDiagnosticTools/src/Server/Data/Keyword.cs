/*
 * Holds a keyword as fixed-width text of Size_i (12) characters, padded with spaces or cut to fit.
 */
namespace MultiReviewDiagnosticTools.Server.Data {
  
  
  public class Keyword : System.ICloneable {
    
    private string mKeyword_s;
    
    public const int Size_i = 12;
    
    public string Keyword_s {
      get {
        return this.mKeyword_s;
      }
    }
    
    public Keyword() {
      this.Clear();
    }
    
    public Keyword(string _Keyword_s) {
      // Example: "abc" becomes "abc" plus nine spaces, and a 15-character input keeps its first
      // 12. A null input throws on Length.
      if ((_Keyword_s.Length < Keyword.Size_i)) {
        this.mKeyword_s = _Keyword_s.PadRight(Keyword.Size_i, ' ');
      }
      else {
        this.mKeyword_s = _Keyword_s.Substring(0, Keyword.Size_i);
      }
    }
    
    public object Clone() {
      return new Keyword(this.mKeyword_s);
    }
    
    public void Clear() {
      this.mKeyword_s = "Invalid Keyw";
    }
    
    public override string ToString() {
      return this.Keyword_s;
    }
  }
}
