namespace MultiCameraReview.Common.CommonEntity
{
    using ObroRen;

    /// <summary>
    /// One element of a server playlist: clip UMID, in-point and duration in fields.
    /// </summary>
    public class MCR_PLAYLIST_ELEMENT_METADATA
    {
        public string umid;
        public LAL_TIMECODE tcIn;
        public long duration;
    }
}
