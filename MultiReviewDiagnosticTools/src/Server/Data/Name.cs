/*
 * Holds one display name. Text passed to the constructor is right-padded with spaces to at least
 * 24 characters, and longer text is kept whole. Without text, the name is a fixed placeholder.
 */
using System;

namespace MultiReviewDiagnosticTools.Server.Data
{
    /*********************************************************
     * CLASS for NAME
     ********************************************************/
    public class Name : ICloneable
    {
        public string mName_s;

        public string Name_s
        {
            get { return mName_s; }
        }

        /*
         * NAME FUNCTIONS
         */

        public Name()
        {
            Clear();
        }

        public Name(string _NameString_s)
        {
            Clear();
            // "AB" becomes "AB" followed by 22 spaces. A null argument throws here.
            mName_s = _NameString_s.PadRight(24);
        }

        public object Clone()
        {
            // Passing the padded text through the constructor again leaves it unchanged.
            return new Name(mName_s);
        }

        public void Clear()
        {
            mName_s = "Invalid Name";
        }

        public override string ToString()
        {
            return Name_s;
        }
    }
}
