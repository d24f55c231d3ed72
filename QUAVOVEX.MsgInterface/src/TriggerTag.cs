/*
 * Holds a trigger tag: a string Id and a one-byte Trigger value from 0 to 255.
 */
namespace QUAVOVEX.MsgInterface
{
    public class TriggerTag
    {
        public TriggerTag(string id, byte trigger)
        {
            Id = id;
            Trigger = trigger;
        }

        public string Id { get; private set; }

        public byte Trigger { get; private set; }
    }
}
