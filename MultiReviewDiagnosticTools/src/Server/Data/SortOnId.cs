using System;
using System.Collections.Generic;

namespace MultiReviewDiagnosticTools.Server.Data
{
    /// <summary>
    /// Class to sort on Id
    /// </summary>
    public class SortOnId : IComparer<Record>
    {
        /// <summary>
        /// Compare two object
        /// <param name="_Record1_O">Defines the first record to compare</param>
        /// <param name="_Record2_O">Defines the second record to compare</param>
        /// </summary>
        /// <returns>
        /// Comparaison value
        /// </returns>
        public Int32 Compare(Record _Record1_O, Record _Record2_O)
        {
            Int32 Result_S32 = 0;
            // Null records sort before any record, and two nulls are equal.
            if (_Record1_O == null)
            {
                Result_S32 = (_Record2_O == null) ? 0 : -1;
                return Result_S32;
            }

            if (_Record2_O == null)
            {
                Result_S32 = 1;
                return Result_S32;
            }

            // Ordering uses the culture-sensitive string comparison of the ids' text, so numeric
            // ids sort as text, for example "10" before "9".
            Result_S32 = _Record1_O.DoNotUseId_O.ToString().CompareTo(_Record2_O.DoNotUseId_O.ToString());
            return Result_S32;
        }
    }
}
