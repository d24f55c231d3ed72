/*
 * Follows the same pattern for an effect entry: the native form carries param as an ANSI string
 * pointer and the managed form as a string. The three numeric fields are copied as they are.
 */
using System;
using System.Runtime.InteropServices;

namespace MMEPlayerWrapper
{
    public struct MMEPlayerEffectStructtoCPP
    {
        public ulong EffectType;
        public ulong startoffset;
        public ulong duration;
        public IntPtr param;

        /// <summary>
        /// A null param becomes an empty string; the pointer is only read, not freed.
        /// </summary>
        public static implicit operator MMEPlayerEffectStruct(MMEPlayerEffectStructtoCPP e)
        {
            MMEPlayerEffectStruct m;
            if (e.param != IntPtr.Zero)
            {
                m.param = Marshal.PtrToStringAnsi(e.param);
            }
            else
            { 
                m.param = string.Empty;
            }
           
            m.EffectType = e.EffectType;
            m.startoffset = e.startoffset;
            m.duration = e.duration;
            return m;
        }

        public void FreeCoTaskMem()
        {
            Marshal.FreeCoTaskMem(param);
        }

        public void FreeHGlobal()
        {
            Marshal.FreeHGlobal(param);
        }
    }

    public struct MMEPlayerEffectStruct
    {
        public ulong EffectType;
        public ulong startoffset;
        public ulong duration;
        public string param;

        public static implicit operator MMEPlayerEffectStructtoCPP(MMEPlayerEffectStruct e)
        {
            MMEPlayerEffectStructtoCPP m;

            // Allocates an HGlobal buffer for param, so the result must be released with
            // FreeHGlobal.
            m.param = Marshal.StringToHGlobalAnsi(e.param);
            m.EffectType = e.EffectType;
            m.startoffset = e.startoffset;
            m.duration = e.duration;

            return m;
        }
    }
}
