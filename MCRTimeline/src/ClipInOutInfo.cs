/*
 * Timeline point for a clip in, out or gardband mark, which passes 0 to its base constructor.
 */
namespace MCRTimeline
{
    public class ClipInOutInfo: ItemPointInfo
    {
        public ClipInOutInfo(ClipMarkType clipMarkType)
            :base(0)
        {
            ClipMarkType = clipMarkType;
        }

        public ClipMarkType ClipMarkType { get; private set; }
    }
}
