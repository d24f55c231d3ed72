/*
 * Fixes the event-to-command mapping base to plain EventArgs, so it needs no type argument.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using System.Windows.Interactivity;

namespace MultiCameraReview.Common
{
    public class MapEventToCommand : MapEventToCommandBase<EventArgs>
    {
        public MapEventToCommand() : base() { }
    }
}
