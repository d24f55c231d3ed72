/*
 * Holds one flag telling whether audio mute is on for a tag.
 */
namespace QUAVOVEX.MsgInterface
{
    public class AudioMuteTag
    {
        public AudioMuteTag(bool isAudioMuteOn)
        {
            IsAudioMuteOn = isAudioMuteOn;
        }

        public bool IsAudioMuteOn { get; private set; }
    }
}
