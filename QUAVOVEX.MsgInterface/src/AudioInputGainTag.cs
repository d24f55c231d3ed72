/*
 * Holds an audio input gain tag's GaInts list, stored as passed rather than copied.
 */
using System.Collections.Generic;

namespace QUAVOVEX.MsgInterface
{
    public class AudioInputGainTag
    {
        public AudioInputGainTag(List<int> gaInts)
        {
            GaInts = gaInts;
        }

        public List<int> GaInts { get; private set; }
    }
}
