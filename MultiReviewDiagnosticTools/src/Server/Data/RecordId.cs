using System;
using LinxCsApi;
using Int8 = System.SByte;
using UInt8 = System.Byte;
using Int16 = System.Int16;
using UInt16 = System.UInt16;
using Int32 = System.Int32;
using UInt32 = System.UInt32;

namespace MultiReviewDiagnosticTools.Server.Data
{

    /// <summary>
    /// Abstract class for media ids
    /// </summary>
    public abstract class RecordId : ICloneable
    {
        /// <summary>
        /// Function to return a comparision to another object
        /// </summary>
        /// <param name="_RecordId_O">Object to compare</param>
        /// <returns>-1 | 0 | 1</returns>
        public int CompareTo(RecordId _RecordId_O)
        {
            // Ids compare by their text form, with the culture-sensitive string comparison; a null
            // argument throws.
            return this.ToString().CompareTo(_RecordId_O.ToString());
        }

        /// <summary>
        /// Clone object
        /// </summary>
        public abstract object Clone();

        /// <summary>
        /// Clear object
        /// </summary>
        public abstract void Clear();
    } // RecordId

    /// <summary>
    /// Creates record ids from LINX ids
    /// </summary>
    public static class RecordIdCreator
    {
        /// <summary>
        /// Creates a Clip Id from a LINX Id
        /// </summary>
        /// <param name="_LinXId_X">Defines the LINX ID to convert</param>
        /// <returns>A Clip Id</returns>
        public static ClipId ClipIdFromLinX(LinxCsApi.LinxCsApi.LINX_ID _LinXId_X)
        {
            // An id type not handled below yields this empty UmId rather than null.
            ClipId RecordId_O = new UmId();
            switch (_LinXId_X.IdType_E)
            {
                case LinxCsApi.LinxCsApi.LINX_ID_TYPE.LINX_ID_TYPE_UNIVERSAL_MEDIA:

                    RecordId_O = new UmId(_LinXId_X.ToString());
                    break;

                case LinxCsApi.LinxCsApi.LINX_ID_TYPE.LINX_ID_TYPE_VARIABLE:
                    // A variable id is built from the first IdSize_U32 bytes of the raw id
                    // together with the machine number.
                    RecordId_O = new VarId(Utilities.ToString(_LinXId_X.pId_U8, (Int32)_LinXId_X.IdSize_U32), _LinXId_X.NumMachine_U32);
                    break;

                case LinxCsApi.LinxCsApi.LINX_ID_TYPE.LINX_ID_TYPE_LSM:
                    RecordId_O = new LsmId(_LinXId_X.ToString());
                    break;
            }

            return RecordId_O;
        }

        /// <summary>
        /// Creates a Playlist Id from a LINX Id
        /// </summary>
        /// <param name="_LinXId_X">Defines the LINX ID to convert</param>
        /// <returns>A Playlist Id</returns>
        public static PlaylistId PlaylistIdFromLinX(LinxCsApi.LinxCsApi.LINX_ID _LinXId_X)
        {
            // For universal media and variable ids, and any other type, the result stays an empty
            // PlaylistId; null is never returned.
            PlaylistId RecordId_O = new PlaylistId();
            LsmId LsmId_O = new LsmId();
            switch (_LinXId_X.IdType_E)
            {
                case LinxCsApi.LinxCsApi.LINX_ID_TYPE.LINX_ID_TYPE_LSM:
                    // The LINX id is parsed as an LSM id first, and the playlist id keeps only its
                    // LSM number and machine number.
                    LsmId_O = new LsmId(_LinXId_X.ToString());
                    RecordId_O = new PlaylistId(LsmId_O.NumLsm_U32, LsmId_O.NumMachine_U32);
                    break;

                case LinxCsApi.LinxCsApi.LINX_ID_TYPE.LINX_ID_TYPE_UNIVERSAL_MEDIA:
                    break;

                case LinxCsApi.LinxCsApi.LINX_ID_TYPE.LINX_ID_TYPE_VARIABLE:
                    break;
            }

            return RecordId_O;
        }
    }// RecordIdCreator
}// namespace MultiReviewDiagnosticTools.Server.Data
