/*
 * Message carrying a fixed IsSelectAll flag and a ComeFromMosaic flag that defaults to false and
 * stays settable after construction.
 */
namespace MultiCameraReview.Common.Message
{
    public class ClearSelectAllStatuesMessage
    {
        public ClearSelectAllStatuesMessage(bool isSelectAll, bool comeFromMosaic = false)
        {
            IsSelectAll = isSelectAll;
            ComeFromMosaic = comeFromMosaic;
        }

        public bool IsSelectAll { get; private set; }

        public bool ComeFromMosaic { get; set; }
    }
}
