/*
 * Immutable pairing of a button type with a highlight flag, both set in the constructor. Although
 * it derives from ObservableObject, its plain private setters raise no change notifications.
 */
using GalaSoft.MvvmLight;
using System.Windows.Threading;

namespace MultiCameraReview.Common.Message
{
    public class CommandChangeButtonVisualState : ObservableObject
    {
        public CommandChangeButtonVisualState(ControlButtonTypes buttonType, bool isHightlight)
        {
            ButtonType = buttonType;
            IsHightlight = isHightlight;
        }

        public ControlButtonTypes ButtonType { get; private set; }

        public bool IsHightlight
        {
            get;
            private set;
        }
    }
}
