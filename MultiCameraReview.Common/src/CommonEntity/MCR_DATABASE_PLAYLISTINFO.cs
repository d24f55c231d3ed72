namespace MultiCameraReview.Common.CommonEntity
{
    using System.Collections.Generic;

    /// <summary>
    /// A server playlist with its elements, as compared with a storyboard.
    /// </summary>
    public class MCR_DATABASE_PLAYLISTINFO
    {
        public MCR_DATABASE_PLAYLISTINFO()
        {
            MCR_PLAYLIST_ELEMENT_METADATAs = new List<MCR_PLAYLIST_ELEMENT_METADATA>();
        }

        public List<MCR_PLAYLIST_ELEMENT_METADATA> MCR_PLAYLIST_ELEMENT_METADATAs { get; private set; }
    }
}
