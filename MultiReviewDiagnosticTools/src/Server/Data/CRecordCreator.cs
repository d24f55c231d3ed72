namespace MultiReviewDiagnosticTools.Server.Data
{
    /// <summary>
    /// Allows to create a record
    /// </summary>
    public static class CRecordCreator
    {
        /// <summary>
        /// Return a record from RecordId
        /// </summary>
        /// <param name="_Id_O">Defines the Id of the record to create</param>
        /// <returns>The Record if it's possible, null if not</returns>
        public static Record FromId(RecordId _Id_O)
        {
            Record Record_O = null;
            // The order of the type tests matters if one id type derives from another: the first
            // match decides the record type.
            if (_Id_O is ClipId)
            {
                Record_O = new Clip((ClipId)_Id_O);
            }
            else if (_Id_O is PlaylistId)
            {
                Record_O = new Playlist((PlaylistId)_Id_O);
            }
            else if (_Id_O is ElemId)
            {
                Record_O = new Elem((ElemId)_Id_O);
            }
            else if (_Id_O is MachineId)
            {
                Record_O = new Machine((MachineId)_Id_O);
            }

            // Null comes back for a null id or for an id type not listed above.
            return Record_O;
        }
    }// CRecordCreator
}// namespace MultiReviewDiagnosticTools.Server.Data
