/*
 * A plain message class carrying one playlist name, set only by its constructor.
 */
namespace MCRTimeline.Message
{
    public class TimeLineClickPlaylister
    {
        public string PlaylistName { get; private set; }

        public TimeLineClickPlaylister(string playlistName)
        {
            PlaylistName = playlistName;
        }
    }

}
