using System;

namespace MultiReviewDiagnosticTools.Server.Data
{

    ////////////////////////////////////////////////////////////////////////////////
    // Declarations for classes and structures
    ////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Represent an abstract record
    /// </summary>
    public abstract class Record : ICloneable, IComparable<Record>
    {
        /// <summary>
        /// Record id
        /// </summary>
        protected RecordId mId_O;

        /// Abstract function to clone a record
        public abstract object Clone();

        /// <summary>
        /// Accessor for member mId_O
        /// </summary>
        internal RecordId DoNotUseId_O
        {
            // A null value is ignored and a copy of the id is stored, so the record keeps its own
            // id.
            set { if (value != null) this.mId_O = (RecordId)value.Clone(); }
            // This getter returns a copy and throws if the id is null, for example after this base
            // Clear alone.
            get { return (RecordId)this.mId_O.Clone(); }
        }

        /// <summary>
        /// Clears a Record object
        /// </summary>
        public virtual void Clear()
        {
            // Derived classes must set a new id after calling this, or comparisons and id getters
            // will fail.
            this.mId_O = null;
        }

        /// <summary>
        /// Compare two objects
        /// </summary>
        /// <param name="_Record_O">Definition parameters to compare object</param>
        /// <returns>
        /// Comparaison code
        /// </returns>
        public int CompareTo(Record _Record_O)
        {
            // Records are ordered by the text form of their ids; a null argument throws rather
            // than sorting first.
            return this.mId_O.CompareTo(_Record_O.DoNotUseId_O);
        }

    } // Record
} // namespace MultiReviewDiagnosticTools.Server.Data
