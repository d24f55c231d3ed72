/*
 * Holds an audio swap tag's integer duration and its list of audio channels; the list is kept as
 * passed, not copied.
 */
using System.Collections.Generic;
using Lib.Common.Enum;

namespace QUAVOVEX.MsgInterface
{
    public class AudioSwapTag
    {
        public AudioSwapTag(int duration, List<AudioChannel> audioChannel)
        {
            Duration = duration;
            AudioChannels = audioChannel;
        }

        public int Duration { get; private set; }

        public List<AudioChannel> AudioChannels { get; private set; }
    }
}
