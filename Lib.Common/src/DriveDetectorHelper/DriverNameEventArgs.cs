/*
 * Event data carrying a single name string, fixed when the event arguments are created.
 */
namespace Lib.Common.DriveDetectorHelper
{
    using System;

    public class DriverNameEventArgs : EventArgs
    {
        public DriverNameEventArgs(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
