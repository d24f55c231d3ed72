/*
 * Fixes the event-to-command mapping base to RoutedEventArgs, for routed events, so it needs no
 * type argument.
 */
using System.Windows;
using GalaSoft.MvvmLight.Command;
using System.Windows.Interactivity;

namespace MultiCameraReview.Common
{
    public class MapRoutedEventToCommand : MapEventToCommandBase<RoutedEventArgs>
    {
        public MapRoutedEventToCommand() : base() { }
    }
}
