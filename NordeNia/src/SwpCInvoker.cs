/*
 * Declares the native entry points used to drive a player instance: CreatePlayer returns a handle
 * as an IntPtr, and every other function takes a handle as its first argument. All use the cdecl
 * calling convention. No CharSet is given, so plain String arguments are marshalled as ANSI and
 * bool as a four-byte Win32 BOOL.
 */
using System.Runtime.InteropServices;
using System;
using System.Text;

namespace NordeNia
{
    class SwpCInvoker
    {
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CreatePlayer(IntPtr _Ptr, String logfilename, bool bAttach);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr PrintToLog(IntPtr _Ptr, String text);

        /// <summary>
        /// Binds to the wide entry point InitTranscodeW. The two string arrays are passed as arrays
        /// of UTF-16 pointers, and nbProfiles tells native code how many entries to read from each.
        /// path is a raw pointer that the caller allocates and frees.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "InitTranscodeW", CallingConvention = CallingConvention.Cdecl)]
        public static extern int InitTranscode(IntPtr _Ptr, IntPtr path, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] outputPaths, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] encodingProfiles, int nbProfiles);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Transcode(IntPtr _Ptr, UInt64 tcIn, UInt64 tcOut, uint tcKind, Double speed, int[] encodingProfiles, int nbProfiles);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetConfig(IntPtr _Ptr, String name, String value);

        /// <summary>
        /// The caller supplies a StringBuilder with enough capacity and passes that capacity as
        /// valueStrLength; the text is copied back into the builder.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetConfig(IntPtr _Ptr, String name, StringBuilder valueStr, Int32 valueStrLength);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CloseTranscode(IntPtr _Ptr);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Double ConvertTC2ms(IntPtr _Ptr, UInt64 tc, uint sys, uint tcKind);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt64 Convertms2TC(IntPtr _Ptr, Double ms, uint sys, uint tcKind);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt64 ConvertTrainFieldNumberToTc64(IntPtr _Ptr, UInt32 tc, uint sys, uint tcKind);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint From_UINT64_ToLegacyTc(IntPtr _Ptr, UInt64 tc64, uint tcKind);

        /// <summary>
        /// Uses the same buffer convention as GetConfig, with bufferSize set to the StringBuilder
        /// capacity.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void From_UINT64_To_String(IntPtr _Ptr, UInt64 _tc, StringBuilder str, Int32 bufferSize);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SelfDelete(IntPtr _Ptr);
    }
}
