/*
 * Event data for ImageSelectButton.SelectedChanged, carrying the new selection value, which is set
 * once at construction.
 */
using System;

namespace Lib.Controls.Primitives
{
    public class SelectedChangedEventArgs : EventArgs
    {
        public SelectedChangedEventArgs(bool isSelected)
        {
            IsSelected = isSelected;
        }

        public bool IsSelected { get; private set; }
    }
}
