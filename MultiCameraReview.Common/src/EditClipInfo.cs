/*
 * A plain holder for edit state. The constructor marks it empty with -1 for both indexes, an empty
 * UMID and clip mode off.
 */
namespace MultiCameraReview.Common
{
    public class EditClipInfo
    {
        public bool clipModeField;
        public int sbIndexField;
        public string umidField;
        public int itemPosField;

        public EditClipInfo()
        {
            clipModeField = false;
            sbIndexField = -1;
            itemPosField = -1;
            umidField = "";
        }
    }
}
