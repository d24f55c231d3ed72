/*
 * Turns the calling thread's last Win32 error code, as recorded by marshaling, into its system
 * message.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MultiCameraReview.Core.Core
{
    public static class Win32ErrorHelper
    {

        public static string GetLastWin32ErrorMessage()
        {
            return new Win32Exception(Marshal.GetLastWin32Error()).Message;
        }
    }
}
