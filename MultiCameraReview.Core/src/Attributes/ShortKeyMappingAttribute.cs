/*
 * Attribute pairing an enabled flag with a key gesture, which the constructor builds from a WPF
 * Key and ModifierKeys as a McrKeyGesture.
 */
using System;
using System.Windows.Input;
using MultiCameraReview.Core.ShortCut;

namespace MultiCameraReview.Core.Attributes
{
    public class ShortKeyMappingAttribute:Attribute
    {
        public  ShortKeyMappingAttribute(bool isEnabled,Key keyGesture,ModifierKeys modifier )
        {
            IsEnabled = isEnabled;
            KeyGesture = new McrKeyGesture(keyGesture,modifier);
        }

        public bool IsEnabled { get; private set; }
        public McrKeyGesture KeyGesture { get; private set; }
    }
}
