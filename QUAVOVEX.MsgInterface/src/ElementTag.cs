/*
 * One tag in a playlist, placed by an index and a timecode, with a TagType and six optional detail
 * objects for audio gain, mute, swap, GPI, trigger and video hide.
 */
using Lib.Common.Enum;
using Lib.Common.Time;

namespace QUAVOVEX.MsgInterface
{
    public class ElementTag
    {
        public ElementTag(int index, TimeCode timeCode, TagType tagType)
        {
            Index = index;
            TimeCode = timeCode;
            TagType = tagType;
        }

        /// <summary>
        /// The six detail properties start null and are filled after construction; Index, TimeCode
        /// and TagType are fixed.
        /// </summary>
        public AudioInputGainTag AudioInputGainTag { get; set; }

        public AudioMuteTag AudioMuteTag { get; set; }

        public AudioSwapTag AudioSwapTag { get; set; }

        public GpiTag GpiTag { get; set; }

        public TriggerTag TriggerTag { get; set; }

        public VideoHideTag VideoHideTag { get; set; }

        public TagType TagType { get; private set; }

        public TimeCode TimeCode { get; private set; }

        public int Index { get; private set; }
    }
}
