using System.Windows.Input;

namespace MultiCameraReview.Core.ShortCut
{
    /// <summary>
    /// A key with its modifiers, compared by PlayerConfigurationManager against the pressed keys.
    /// </summary>
    public class McrKeyGesture
    {
        public McrKeyGesture(Key key, ModifierKeys modifiers)
        {
            Key = key;
            Modifiers = modifiers;
        }

        public Key Key { get; private set; }
        public ModifierKeys Modifiers { get; private set; }
    }
}
