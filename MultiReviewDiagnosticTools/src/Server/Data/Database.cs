using System.Collections.Generic;

namespace MultiReviewDiagnosticTools.Server.Data
{
    /// <summary>
    /// Represents the database as list of records
    /// Only one instance of a record per given identifier is
    /// stored
    /// </summary>
    public class Database
    {

        /// <summary>
        /// Kept sorted by SortOnId so BinarySearch works; every insert has to go through
        /// AddUpdateRecord to preserve that order.
        /// </summary>
        private List<Record> mpRecordList_O;
        private IComparer<Record> mComparer_I;
        public int mIndex_i;

        /// <summary>
        /// Number of object in the database
        /// </summary>
        public int Count
        {
            get { return (mpRecordList_O.Count); }
        }

        public Database() 
        {
            mpRecordList_O = new List<Record>();
            mComparer_I = new SortOnId();
            // Sorting the new empty list has no effect; ordering is maintained by the inserts.
            mpRecordList_O.Sort(mComparer_I);
        }

        /// <summary>
        /// Remove all records
        /// </summary>
        public void Clear()
        {
            mpRecordList_O.RemoveRange(0, mpRecordList_O.Count);
        }

        /// <summary>
        /// Finds a record based on its id
        /// </summary>
        /// <param name="_Record_O">record to be found</param>
        /// <returns>true if it was found, false if not</returns>
        public bool FindRecord(ref Record _Record_O)
        {
            try
            {
                // Any exception from the comparer is reported as not found instead of being
                // thrown.
                int index = mpRecordList_O.BinarySearch(_Record_O, mComparer_I);
                if (index >= 0)
                {
                    _Record_O = mpRecordList_O[index];
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            catch
            {
                return (false);
            }
        }

        /// <summary>
        /// Finds a record based on its id
        /// </summary>
        /// <param name="_RecordId_O">id of the record to be found</param>
        /// <returns>true if it was found, false if not</returns>
        public bool FindRecord(RecordId _RecordId_O)
        {
            bool bFound = false;

            // Builds a probe record from the id only so the comparer can locate a record by id.
            Record Record_O = CRecordCreator.FromId(_RecordId_O);
            if (mpRecordList_O.BinarySearch(Record_O, mComparer_I) >= 0)
            {
                bFound = true;
            }

            return (bFound);
        }

        /// <summary>
        /// Adds a record or updates it (with same id) if it exists already
        /// </summary>
        /// <param name="_NewRecord_O">record to be added</param>
        public void AddUpdateRecord(Record _NewRecord_O)
        {
            // A record with an existing id is replaced at the same position; a new one goes in at
            // the complement of the negative search result, which keeps the list sorted.
            int iIndex = mpRecordList_O.BinarySearch(_NewRecord_O, mComparer_I);
            if (iIndex >= 0)
            {
                DeleteRecord(mpRecordList_O[iIndex]);
                mpRecordList_O.Insert(iIndex, _NewRecord_O);
            }
            else
            {
                mpRecordList_O.Insert(~iIndex, _NewRecord_O);
            }
        }

        /// <summary>
        /// Delete a record based on its id
        /// </summary>
        /// <param name="_RecordToDelete_O">id of the record to be deleted</param>
        public void DeleteRecord(RecordId _RecordToDelete_O)
        {
            DeleteRecord(GetRecord(_RecordToDelete_O));
        }

        /// <summary>
        /// Delete a record based on its id
        /// </summary>
        /// <param name="_ClipToDelete_O">clip to be deleted</param>
        public void DeleteRecord( Record _ClipToDelete_O )
        {
            mpRecordList_O.Remove(_ClipToDelete_O);
        }

        /// <summary>
        /// Gets a record based on its list index
        /// </summary>
        /// <param name="_Index_i">index in the list</param>
        /// <returns>the record if it exists, otherwise null</returns>
        public Record GetRecord(int _Index_i)
        {
            // Only the upper bound is checked; a negative index throws.
            if (_Index_i < mpRecordList_O.Count)
                return (mpRecordList_O[_Index_i]);
            else
                return (null);
        }

        /// <summary>
        /// Get a record based on its id
        /// </summary>
        /// <param name="_RecordId_O">record id</param>
        /// <returns>the found record or null</returns>
        public Record GetRecord(RecordId _RecordId_O)
        {
            Record Record_O = CRecordCreator.FromId(_RecordId_O);
            int    iIndex = mpRecordList_O.BinarySearch(Record_O, mComparer_I);
            if (iIndex >= 0)
            {
                Record_O = mpRecordList_O[iIndex];
            }
            else
            {
                Record_O = null;
            }

            return (Record_O);
        }

        /// <summary>
        /// Finds a record based on the string representation of its id
        /// Used to fake the database because it's slow.
        /// </summary>
        public Record GetRecord(string _ClipId_s)
        {
            // Linear scan on the id's string form, so it does not rely on the sort order; the
            // first match wins.
            Record Record_O = null;
            for (int i = 0; i < mpRecordList_O.Count; ++i)
            {
                if (mpRecordList_O[i].DoNotUseId_O.ToString() == _ClipId_s)
                {
                    Record_O = mpRecordList_O[i];
                    break;
                }
            }
            return (Record_O);
        }

        /// <summary>
        /// Change the Id of a given record
        /// </summary>
        public void ChangeRecordId(RecordId _OldId_O, RecordId _NewId_O)
		{
			try
			{
				// The record is removed and re-inserted because changing its id can change where
				// it belongs in the sort order.
				Record Record_O = CRecordCreator.FromId(_OldId_O);
				int iIndex = mpRecordList_O.BinarySearch(Record_O, mComparer_I);
				if (iIndex >= 0)
				{
					Record_O = mpRecordList_O[iIndex];
					mpRecordList_O.Remove(Record_O);
					Record_O.DoNotUseId_O = _NewId_O;
					AddUpdateRecord(Record_O);
				}
			}
			catch {}
		}
	}
}
