/*
 * Converts an edit list element between a native form, whose five text fields are unmanaged string
 * pointers, and a managed form with strings. The timecode, speed and format fields are copied
 * unchanged both ways. Converting to the native form allocates HGlobal buffers that the result
 * owns until FreeHGlobal is called. Converting back only reads the pointers, so memory received
 * from native code must be released separately with the free method that matches its allocator.
 */
using System;
using System.Runtime.InteropServices;

namespace MMEPlayerWrapper
{
    /// <summary>
    /// Structs are laid out sequentially by default, so the order and types of these fields are the
    /// memory layout that native code sees.
    /// </summary>
    public struct EDL_ElemtoCPP
    {
        public IntPtr mediaName;
        public IntPtr guid;
        public IntPtr media_guid;
        public IntPtr videoCodec;
        public IntPtr audioCodec;
        public uint videoAspectRatio;
        public uint tcKind;
        public ulong mediaInTc;
        public ulong startInTc;
        public ulong mediaOutTc;
        public ulong durationTc;
        public double speed;
        public uint sys;
        public uint resolution;

        /// <summary>
        /// A null pointer becomes an empty string, not null. mediaName is read as UTF-16 and the
        /// other four as ANSI, and nothing is freed here.
        /// </summary>
        public static implicit operator EDL_Elem(EDL_ElemtoCPP e)
        {
            EDL_Elem edl;
            if (e.mediaName != IntPtr.Zero)
            {
                edl.mediaName = Marshal.PtrToStringUni(e.mediaName);
            }
            else
            {
                edl.mediaName = string.Empty;
            }
            if (e.videoCodec != IntPtr.Zero)
            {
                edl.videoCodec = Marshal.PtrToStringAnsi(e.videoCodec);
            }
            else
            {
                edl.videoCodec = string.Empty;
            }
            if (e.audioCodec != IntPtr.Zero)
            {
                edl.audioCodec = Marshal.PtrToStringAnsi(e.audioCodec);
            }
            else
            {
                edl.audioCodec = string.Empty;
            }
            if (e.guid != IntPtr.Zero)
            {
                edl.guid = Marshal.PtrToStringAnsi(e.guid);
            }
            else
            {
                edl.guid = string.Empty;
            }
            if (e.media_guid != IntPtr.Zero)
            {
                edl.media_guid = Marshal.PtrToStringAnsi(e.media_guid);
            }
            else
            {
                edl.media_guid = string.Empty;
            }

            edl.speed = e.speed;
            edl.sys = e.sys;
            edl.videoAspectRatio = e.videoAspectRatio;
            edl.tcKind = e.tcKind;
            edl.mediaInTc = e.mediaInTc;
            edl.startInTc = e.startInTc;
            edl.mediaOutTc = e.mediaOutTc;
            edl.durationTc = e.durationTc;
            edl.resolution = e.resolution;
            return edl;
        }

        /// <summary>
        /// For pointers allocated with the COM task allocator; call only one of the two free
        /// methods, and only once per struct.
        /// </summary>
        public void FreeCoTaskMem()
        {
            Marshal.FreeCoTaskMem(mediaName);
            Marshal.FreeCoTaskMem(videoCodec);
            Marshal.FreeCoTaskMem(audioCodec);
            Marshal.FreeCoTaskMem(guid);
            Marshal.FreeCoTaskMem(media_guid);
        }

        /// <summary>
        /// Matches the conversion from EDL_Elem, whose strings come from StringToHGlobal; zero
        /// pointers are ignored.
        /// </summary>
        public void FreeHGlobal()
        {
            Marshal.FreeHGlobal(mediaName);
            Marshal.FreeHGlobal(videoCodec);
            Marshal.FreeHGlobal(audioCodec);
            Marshal.FreeHGlobal(guid);
            Marshal.FreeHGlobal(media_guid);
        }
    }

    public struct EDL_Elem
    {
        public string mediaName;
        public string guid;
        public string media_guid;
        public string videoCodec;
        public string audioCodec;
        public uint videoAspectRatio;
        public uint tcKind;
        public ulong mediaInTc;
        public ulong startInTc;
        public ulong mediaOutTc;
        public ulong durationTc;
        public double speed;
        public uint sys;
        public uint resolution;

        /// <summary>
        /// mediaName is allocated as UTF-16 and the rest as ANSI, matching how the reverse
        /// conversion reads them. A null string gives IntPtr.Zero, which converts back to an empty
        /// string.
        /// </summary>
        public static implicit operator EDL_ElemtoCPP(EDL_Elem e)
        {
            EDL_ElemtoCPP edl;

            edl.mediaName = Marshal.StringToHGlobalUni(e.mediaName);
            edl.videoCodec = Marshal.StringToHGlobalAnsi(e.videoCodec);
            edl.audioCodec = Marshal.StringToHGlobalAnsi(e.audioCodec);
            edl.guid = Marshal.StringToHGlobalAnsi(e.guid);
            edl.media_guid = Marshal.StringToHGlobalAnsi(e.media_guid);
            edl.speed = e.speed;
            edl.sys = e.sys;
            edl.videoAspectRatio = e.videoAspectRatio;
            edl.tcKind = e.tcKind;
            edl.mediaInTc = e.mediaInTc;
            edl.startInTc = e.startInTc;
            edl.mediaOutTc = e.mediaOutTc;
            edl.durationTc = e.durationTc;
            edl.resolution = e.resolution;
            return edl;
        }
    }
}
