/*
 * Declares the managed entry points into a native media player library through platform invoke, so
 * C# code can create and group players, open media, drive playback, convert timecodes, manage a
 * playlist and receive events. The class keeps no state of its own. The create calls hand back
 * opaque IntPtr handles, and every other call takes an IntPtr handle as its first argument.
 * Strings cross as ANSI text except where a raw IntPtr is passed, output text lands in
 * StringBuilder buffers the caller sizes, and structures travel as unmanaged pointers the caller
 * allocates.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace MMEPlayerWrapper
{
    /// <summary>
    /// With no access modifier the class is internal, so its public externs can be reached only
    /// from inside this assembly. It declares no fields and no instance members. Each method binds
    /// on first call to the native export of the same name, or to the export named in EntryPoint
    /// where one is set, such as the W-suffixed open functions.
    /// </summary>
    class MMEPlayerWrapper
    {
        /// <summary>
        /// The returned IntPtr is opaque to managed code and is only passed back into later calls.
        /// The log file name is converted to an ANSI string for the duration of this call only.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CreateMultiPlayer(string logfilename);
        /// <summary>
        /// Takes two handles, a group handle and a single-player handle. The uint result is passed
        /// through unchanged, so callers compare it against the native library's own codes.
        /// GetLastPlayerError takes the same pair of handles.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AttachPlayer(IntPtr pMulti, IntPtr pSingle);

        /// <summary>
        /// Uses the same pair of handles as AttachPlayer. IsPlayerAttached can check the pairing
        /// before or after this call.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint DetachPlayer(IntPtr pMulti, IntPtr pSingle);
        /// <summary>
        /// The bool return uses the default interop mapping, a four-byte Win32 BOOL, so any
        /// non-zero native value reads as true.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsPlayerAttached(IntPtr pMulti, IntPtr pSingle);
        /// <summary>
        /// Takes both the group handle and the single-player handle, so an error code can be asked
        /// for per player within a group.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GetLastPlayerError(IntPtr pMulti, IntPtr pSingle);
        /// <summary>
        /// pSingles and path are sent as native arrays of pointer-sized values. The path entries
        /// are raw IntPtr values, so CharSet has no effect on them. The caller must put each path
        /// string into unmanaged memory before the call and free it afterwards. nbOpen travels as a
        /// separate count, so both arrays should hold at least nbOpen entries; for example, nbOpen
        /// 2 goes with two player handles and two path pointers.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "MultiOpenW", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint MultiOpen(IntPtr _Ptr, uint nbOpen, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysUInt, SizeParamIndex = 0)] IntPtr[] pSingles, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysUInt, SizeParamIndex = 0)] IntPtr[] path);
        /// <summary>
        /// Adds two arrays to the MultiOpen form: tc as 64-bit unsigned values and tcKind as 32-bit
        /// unsigned values. All four arrays are read in step; for example, tc[1] and tcKind[1] sit
        /// beside pSingles[1] and path[1]. The path pointers stay owned by the caller, exactly as
        /// in MultiOpen.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "MultiOpenAtTCW", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint MultiOpenAtTC(IntPtr _Ptr, uint nbOpen, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysUInt, SizeParamIndex = 0)] IntPtr[] pSingles, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysUInt, SizeParamIndex = 0)] IntPtr[] path, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U8, SizeParamIndex = 0)] ulong[] tc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U4, SizeParamIndex = 0)] uint[] tcKind);

        /// <summary>
        /// The caller allocates pSingles and passes its length as nbItems. A blittable IntPtr array
        /// is pinned and passed directly, so handles the native code writes into it are visible to
        /// the caller after the call. GetNbAttachedPlayers returns a count that can size this
        /// array.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GetAttachedPlayerList(IntPtr pMulti, IntPtr[] pSingles, uint nbItems);

        /// <summary>
        /// Takes the group handle and a single-player handle. IsAudioPlayerEnabled reads back the
        /// same pairing, as a four-byte BOOL.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint EnableAudioPlayer(IntPtr pMulti, IntPtr pSingle);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GetNbAttachedPlayers(IntPtr pMulti);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsAudioPlayerEnabled(IntPtr pMulti, IntPtr pSingle);

        // routine newxt doit etre appellé avant toute autre
        // logfilename doit etre le chemin complet au fichier de log (chemin de votre application)  
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CreatePlayer(IntPtr _Ptr, string logfilename, bool bAttach);

        /// <summary>
        /// Passes a window handle and two ints to the player named by _Ptr. It returns nothing, so
        /// a failure is not reported through this call.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void OnResize(IntPtr _Ptr, IntPtr _hWin, int x, int y);

        /// <summary>
        /// _hWin is sent as a native array of pointer-sized integers, with _NbCH passed as a
        /// separate count, so the array should hold at least _NbCH window handles. Both bool flags
        /// are marshalled as four-byte BOOL values. The result is another opaque IntPtr.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AddAuVuMeters(IntPtr _PtrMMEPlayer, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysInt, SizeParamIndex = 1)] IntPtr[] _hWin, uint _NbCH, bool bUseNbCHhWND, bool bLnktoAudioOutCfg);
        /// <summary>
        /// Single-window form. OnResizeAuVuMetersMulti below takes an array of window handles plus
        /// a count instead.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void OnResizeAuVuMeters(IntPtr _PtrMMEPlayer, IntPtr _hWin);
        /// <summary>
        /// The _hWin array is passed as a native array of pointer-sized values, with _NbCH as the
        /// count beside it, so the array must hold at least _NbCH entries.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll")]
        public static extern void OnResizeAuVuMetersMulti(IntPtr _PtrMMEPlayer, IntPtr[] _hWin, uint _NbCH);
        /// <summary>
        /// config_audio is copied into a temporary ANSI string that lives only for this call.
        /// GetAudioVuMetersChConfig reads the setting back.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAudioVuMetersChConfig(IntPtr _Ptr, string config_audio);
        /// <summary>
        /// The caller creates the StringBuilder with a capacity and passes that same number as
        /// StringBuilderCapacity; for example, new StringBuilder(256) goes with 256. The text is
        /// copied back into the builder after the call, and the int result is returned unchanged.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAudioVuMetersChConfig(IntPtr _Ptr, StringBuilder config_audio, int StringBuilderCapacity);
        /// <summary>
        /// The Inactive, Left, Right and Both setters each take one uint flag and return nothing.
        /// The flag values themselves belong to the native library.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAudioVuMetersInactiveFlag(IntPtr _Ptr, uint flag);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAudioVuMetersLeftFlag(IntPtr _Ptr, uint flag);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAudioVuMetersRightFlag(IntPtr _Ptr, uint flag);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAudioVuMetersBothFlag(IntPtr _Ptr, uint flag);
        /// <summary>
        /// The four levels are doubles given in the order top, saturation, warning, bottom,
        /// followed by step_size_pixel as an unsigned integer. Nothing is returned, so values the
        /// native side rejects are not reported here.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll")]
        public static extern void SetAudioVuMetersConfig(IntPtr _Ptr, double top_db, double saturation_db, double warning_db, double bottom_db, uint step_size_pixel);

        /// <summary>
        /// The overlays array is marshalled element by element by the OsdOverlayDescMarshal layout.
        /// nbOVerlays is passed separately and should not exceed the array length. The int result
        /// is returned unchanged.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll")]
        public static extern int SetOsdOverlays(IntPtr _PtrMMEPlayer, OsdOverlayDescMarshal[] overlays, int nbOVerlays);

        /// <summary>
        /// Takes only the player handle, so it needs no overlay array, unlike SetOsdOverlays.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll")]
        public static extern int ClearOsdOverlays(IntPtr _PtrMMEPlayer);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DoInvalidateAuVuMeters(IntPtr _PtrMMEPlayer);

        /// <summary>
        /// All three arrays carry NbCH as their size, since parameter index 4 is NbCH. x and y are
        /// marked In and Out, so values the native code writes into them are copied back. For
        /// example, NbCH 2 needs two window handles and two-element x and y arrays, and both arrays
        /// hold updated values after the call.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DoSizeChangedAuVuMeters(IntPtr _PtrMMEPlayer, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysInt, SizeParamIndex = 4)] IntPtr[] _hWin,  [In, Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4, SizeParamIndex = 4)] int[] x, [In, Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4, SizeParamIndex = 4)] int[] y, int NbCH);

        /// <summary>
        /// path is a raw pointer, so the caller allocates the string in unmanaged memory and frees
        /// it after the call; CharSet does not touch it. tc is a 64-bit value paired with its uint
        /// kind.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "OpenAtTCW", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 OpenAtTC(IntPtr _Ptr, IntPtr path, UInt64 tc, UInt32 tcKind);
        /// <summary>
        /// Same path ownership rule as OpenAtTC. The UInt32 status is returned as the native code
        /// produced it.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "OpenW", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 Open(IntPtr _Ptr, IntPtr path);
        /// <summary>
        /// bplay is marshalled as a four-byte BOOL beside the raw path pointer. The path is owned
        /// and freed by the caller as for Open.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "OpenAtEndW", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 OpenAtEnd(IntPtr _Ptr, IntPtr path, bool bplay);
        /// <summary>
        /// Close and SelfDelete both take the handle by value and return nothing. Neither can
        /// change the IntPtr the caller holds.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Close(IntPtr _Ptr);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SelfDelete(IntPtr _Ptr);
        /// <summary>
        /// Returns another opaque IntPtr obtained from the player handle. Managed code does not
        /// interpret it.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetVideoView(IntPtr _Ptr);

        /// <summary>
        /// Play, ReversePlay and Pause take only the handle and return the native UInt32 status
        /// unchanged.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 Play(IntPtr _Ptr);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 ReversePlay(IntPtr _Ptr);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 Pause(IntPtr _Ptr);
        /// <summary>
        /// speed is a 32-bit float, and FastRewind below has the same shape.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "FastForward", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 FastForward(IntPtr _Ptr, Single speed);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "FastRewind", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 FastRewind(IntPtr _Ptr, Single speed);
        /// <summary>
        /// step is an unsigned frame count, so a negative C# int must be converted before the call.
        /// PreviousFrame takes the same kind of count.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 NextFrame(IntPtr _Ptr, uint step);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 PreviousFrame(IntPtr _Ptr, uint step);
        /// <summary>
        /// Every 64-bit tc in this class travels with a uint tcKind. The same pair appears in the
        /// seek, limit, anchor, cue, clip, conversion and playlist calls.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "GotoTimeCode", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GotoTimeCode(IntPtr _Ptr, UInt64 tc, uint tcKind);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GotoStart(IntPtr _Ptr);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GotoEnd(IntPtr _Ptr);
        /// <summary>
        /// Takes a 64-bit count named _nbField rather than a tc and kind pair.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GoToRemainingTime(IntPtr _Ptr, UInt64 _nbField);
        /// <summary>
        /// Same signature as GotoTimeCode: a handle, a 64-bit tc and its kind.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 FetchtoTimeCode(IntPtr _Ptr, UInt64 tc, uint tcKind);
        /// <summary>
        /// Returns a UInt32 of the same type as the sys parameter taken by the conversion functions
        /// below.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GetVideoSystem(IntPtr _Ptr);

        /// <summary>
        /// SetTimeCodeKind and GetTimeCodeKind exchange the same uint kind values used by the
        /// tcKind parameters elsewhere.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 SetTimeCodeKind(IntPtr _Ptr, uint tcKind);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GetTimeCodeKind(IntPtr _Ptr);
        /// <summary>
        /// Both tcPos and tcKind are uint selectors, and the 64-bit result is returned unchanged.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "GetTimeCode", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt64 GetTimeCode(IntPtr _Ptr, uint tcPos, uint tcKind);
        /// <summary>
        /// Converts a 64-bit tc to milliseconds as a double. Convertms2TC below takes the same sys
        /// and tcKind pair and goes from milliseconds back to a 64-bit tc.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern double ConvertTC2ms(IntPtr _Ptr, UInt64 tc, uint sys, uint tcKind);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt64 Convertms2TC(IntPtr _Ptr, double ms, uint sys, uint tcKind);
        /// <summary>
        /// Takes a 32-bit tc value and widens it to the 64-bit form used everywhere else, given the
        /// sys and kind.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt64 ConvertTrainFieldNumberToTc64(IntPtr _Ptr, uint tc, uint sys, uint tcKind);

        /// <summary>
        /// Narrows a 64-bit tc to a UInt32 result, given its kind.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 From_UINT64_ToLegacyTc(IntPtr _Ptr, UInt64 tc, uint tcKind);
        /// <summary>
        /// Writes text into the caller's StringBuilder, whose capacity must match bufferSize. The
        /// 64-bit value is passed without a kind argument.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void From_UINT64_To_String(IntPtr _Ptr, UInt64 _tc, StringBuilder str, int bufferSize);
        /// <summary>
        /// Takes both bounds as 64-bit values with one shared kind. GetLimits reads them back.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint SetLimits(IntPtr _Ptr, UInt64 tcin, UInt64 tcout_excl, uint tcKind);
        /// <summary>
        /// Both UInt64 values are passed by reference as pointers. The caller declares two
        /// variables, passes them with ref and reads them after the call. The uint result is
        /// separate from these outputs.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GetLimits(IntPtr _Ptr, ref UInt64 tcin, ref UInt64 tcout_excl, uint tcKind);
        // Offset
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetOffsetTC(IntPtr _Ptr, uint tc);
        /// <summary>
        /// Takes only the handle and returns an int, while SetOffsetTC takes a uint.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetOffsetTC(IntPtr _Ptr);

        // AnchorPoint (composed by master device before sending to slave devices)
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAnchorPoint(IntPtr _Ptr, UInt64 tc, uint tcKind);
        /// <summary>
        /// Returns the anchor as a 64-bit value in the kind requested by tcKind.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt64 GetAnchorPoint(IntPtr _Ptr, uint tcKind);

        /// <summary>
        /// retStruct must point to unmanaged memory the caller allocated for the native structure.
        /// After the call the caller reads it, for example with Marshal.PtrToStructure, and then
        /// frees it.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 From_UINT64_ToTimecodeStruct(IntPtr p, UInt64 tc, IntPtr retStruct);
        /// <summary>
        /// Takes the structure through a caller-owned pointer and returns the 64-bit form.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt64 From_TimecodeStruct_ToUINT64(IntPtr _Ptr, IntPtr TimeCodeStruct);

        /// <summary>
        /// Cue_Insert and Cue_Remove take a 64-bit tc with its kind, while the two goto calls take
        /// only the handle.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Cue_Insert(IntPtr _Ptr, UInt64 tc, uint tcKind);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Cue_Remove(IntPtr _Ptr, UInt64 tc, uint tcKind);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Cue_GotoPrevious(IntPtr _Ptr);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Cue_GotoNext(IntPtr _Ptr);

        /// <summary>
        /// Clip_SetIn and Clip_SetOut take a 64-bit tc with its kind. The Clear calls take only the
        /// handle, and the Get calls return a 64-bit value in the requested kind.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Clip_SetIn(IntPtr _Ptr, UInt64 tcin, uint tcKind);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Clip_SetOut(IntPtr _Ptr, UInt64 tcout_excl, uint tcKind);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Clip_ClearIn(IntPtr _Ptr);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Clip_ClearOut(IntPtr _Ptr);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt64 Clip_GetIn(IntPtr _Ptr, uint tcKind);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt64 Clip_GetOut(IntPtr _Ptr, uint tcKind);
        /// <summary>
        /// The gain is a signed int, and GetGain returns the same type.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "SetGain", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGain(IntPtr _Ptr, int gainDb);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "GetGain", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGain(IntPtr _Ptr);
        /// <summary>
        /// filename is converted to an ANSI string for the call. In C# the return type long is 64
        /// bits wide.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern long SnapShotToFile(IntPtr _Ptr, string filename);
        /// <summary>
        /// The flag crosses as a four-byte BOOL, and GetSMEnable returns one.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSMEnable(IntPtr _Ptr, bool enable);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetSMEnable(IntPtr _Ptr);

        /// <summary>
        /// Returns the player's UInt32 state code as produced natively.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GetState(IntPtr _Ptr);
        /// <summary>
        /// name and value are each converted to ANSI strings for the call. The bool result is a
        /// four-byte BOOL.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "SetConfig", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetConfig(IntPtr _Ptr, string name, string value);
        /// <summary>
        /// valueStr must be created with a capacity equal to valueStrLength. The bool result is
        /// separate from the text copied back into the builder.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetConfig(IntPtr _Ptr, string name, StringBuilder valueStr, int valueStrLength);
        /// <summary>
        /// The version text is written into the caller's StringBuilder, sized by bufferSize.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetPlayerVersion(IntPtr _Ptr, StringBuilder versionString, int bufferSize);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GetPlayerType(IntPtr _Ptr);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetIsOpen(IntPtr _Ptr);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern string GetPlayerStatusStr(IntPtr _Ptr);

        // pStatusStructs doit contenir nbItems pointeurs valides
        // masques du statusstruct à remplir retourne le vu
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GetPlayerStatus(IntPtr pMulti, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysInt, SizeParamIndex = 1)] IntPtr[] pStatusStructs, uint nbItems, uint mask);

        /// <summary>
        /// str must have a capacity of at least length characters. The int result is returned
        /// unchanged.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TimelineToXml(IntPtr _Ptr, StringBuilder str, int length);

        // CallBack setting
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFireVideoChangedCallBack(IntPtr _Ptr, FireVideoChangedCallBackWithPtr cb);
        /// <summary>
        /// Every SetFire registration hands a managed delegate to native code as a function
        /// pointer. That pointer stays valid only while the delegate object is reachable, so the
        /// caller must keep a reference, for example in a field, for as long as the native side may
        /// call back.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFireTimeCodeChangedCallBack(IntPtr _Ptr, FireTimeCodeChangedCallBackWithPtr cb);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFireStateChangedCallBack(IntPtr _Ptr, FireStateChangedCallBackWithPtr cb);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFireClipInChangedCallBack(IntPtr _Ptr, FireClipInChangedCallBackWithPtr cb);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFireClipOutChangedCallBack(IntPtr _Ptr, FireClipOutChangedCallBackWithPtr cb);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFireLimitsChangedCallBack(IntPtr _Ptr, FireLimitsChangedCallBackWithPtr cb);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFireCueChangedCallBack(IntPtr _Ptr, FireCueChangedCallBackWithPtr cb);

        /// <summary>
        /// The mouse registrations follow the same delegate lifetime rule as the other callbacks.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFireMouseClickedCallBack(IntPtr _Ptr, FireMouseClickedCallBackWithPtr cb);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFireMouseMovedCallBack(IntPtr _Ptr, FireMouseMovedCallBackWithPtr cb);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFireMediaLimitsChangedCallBack(IntPtr _Ptr, FireMediaLimitsChangedCallBackWithPtr cb);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFireSnapshotDoneCallback(IntPtr _Ptr, FireSnapShotDoneCallBackWithPtr cb);
        /// <summary>
        /// The managed name differs from the native export, which uses the PL_ prefix and the
        /// spelling CallBack. Renaming either side means updating EntryPoint as well.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", EntryPoint = "PL_SetFirePlaylistElementChangedCallBack", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFirePlaylistElementChangedCallback(IntPtr _Ptr, FirePlaylistElementChangedCallBackWithPtr cb);

        /// <summary>
        /// GetVideoAspectRatio and SetVideoAspectRatio exchange the same uint value.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GetVideoAspectRatio(IntPtr _Ptr);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVideoAspectRatio(IntPtr _Ptr, uint videoAspectRatio);

        /// <summary>
        /// config_audio must be created with a capacity equal to bufferSize.
        /// SetAudioOutputChannelConfig below sends the text back as ANSI.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GetAudioOutputChannelConfig(IntPtr _Ptr, StringBuilder config_audio, int bufferSize);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAudioOutputChannelConfig(IntPtr _Ptr, string config_audio);

        /// <summary>
        /// priority is passed as an unsigned value, and nothing is returned.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetXTPriority(IntPtr _Ptr, uint priority);

        /// <summary>
        /// Takes only the handle. GetCounter reads counter values by type.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ResetFreezeFrameCounter(IntPtr _Ptr);

        // return the current counter value, negative value if error
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCounter(IntPtr _Ptr, uint counterType);

        // 0 if error
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern double GetDisplayFrameRate(IntPtr _Ptr);


        // playlist management -------------------
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PL_ClearPlaylist(IntPtr _Ptr);
        /// <summary>
        /// guid is converted to an ANSI string for the call, and the Int32 result is returned
        /// unchanged.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_RemoveElement(IntPtr _Ptr, string guid);
        /// <summary>
        /// Both element ids are ANSI strings, and after is a four-byte BOOL.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_MoveElement(IntPtr _Ptr, string fromIDGuid, string toIDGuid, bool after);
        /// <summary>
        /// nextDistance and trackNb are signed Int32 values passed through as given.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_NextElement(IntPtr _Ptr, Int32 nextDistance, Int32 trackNb);

        // PlayList control section
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_PreviousElement(IntPtr _Ptr, Int32 previousDistance, Int32 trackNb);
        /// <summary>
        /// This attribute applies to PL_SkipNextElement despite the blank line, since attributes
        /// attach to the next declaration.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]

        public static extern Int32 PL_SkipNextElement(IntPtr _Ptr, Int32 nextSkips);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_SkipPreviousElement(IntPtr _Ptr, Int32 previousSkips);

        /// <summary>
        /// pEDL_ElemStruct must point to unmanaged memory the caller filled, for example with
        /// Marshal.StructureToPtr, and freed after the call. guid is sent as ANSI text.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_InsertElement(IntPtr _Ptr, IntPtr pEDL_ElemStruct, string guid);
        /// <summary>
        /// Same ownership rule as PL_InsertElement: the element structure pointer and its memory
        /// belong to the caller.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_UpdateElement(IntPtr _Ptr, IntPtr pEDL_ElemStruct, string guid);
        /// <summary>
        /// pEffectStructs holds nbEffects pointers, each to an effect structure the caller
        /// allocated in unmanaged memory and must free after the call.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_UpdateElementEffects(IntPtr _Ptr, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysUInt, SizeParamIndex = 1)] IntPtr[] pEffectStructs, uint nbEffects, string guid, uint sys);

        // bBack true => push at the end
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_PushElement(IntPtr _Ptr, IntPtr pEDL_ElemStruct, bool bBack);
        /// <summary>
        /// The native code writes into the block at pEDL_ElemStruct, so the caller allocates it
        /// before the call, reads it after, then frees it.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_GetElement(IntPtr _Ptr, string guid, IntPtr pEDL_ElemStruct);

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_GetElementNbEffects(IntPtr _Ptr, string guid);
        /// <summary>
        /// PL_GetElementNbEffects returns a count that can size pEffectStructs. Each entry must
        /// point to caller-allocated memory the native side fills.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_GetElementEffects(IntPtr _Ptr, string guid, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysUInt, SizeParamIndex = 2)] IntPtr[] pEffectStructs, uint nbEffects);

        /// <summary>
        /// Each of the four guid getters writes into a StringBuilder whose capacity must match
        /// str_length.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PL_GetNextElementGuid(IntPtr _Ptr, StringBuilder guid_str, int str_length);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PL_GetPreviousElementGuid(IntPtr _Ptr, StringBuilder guid_str, int str_length);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PL_GetFirstElementGuid(IntPtr _Ptr, StringBuilder guid_str, int str_length);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PL_GetLastElementGuid(IntPtr _Ptr, StringBuilder guid_str, int str_length);

        // nb player elements in the playlist
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_GetNbElements(IntPtr _Ptr);
        /// <summary>
        /// Returns the playlist duration as a double.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Double PL_GetDuration(IntPtr _Ptr);

        // GotoTimeCode
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_GotoTimeCode(IntPtr _Ptr, string guid, UInt64 tc, uint tcKind);
        /// <summary>
        /// Takes the same guid, tc and kind arguments as PL_GotoTimeCode.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_FetchtoTimeCode(IntPtr _Ptr, string guid, UInt64 tc, uint tcKind);

        /// <summary>
        /// PL_GotoStart and PL_GotoEnd take only the handle and an ANSI guid.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_GotoStart(IntPtr _Ptr, string guid);
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PL_GotoEnd(IntPtr _Ptr, string guid);

        /// <summary>
        /// Only a pointer to the first byte crosses, and no length accompanies it. The bytes are
        /// not converted, so whatever encoding and end marker the native parser reads must already
        /// be in the array.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PL_UpdateEdl(IntPtr _Ptr, byte[] xml);
        // Others Members

        [DllImport("TorbetorSoftwarePlayerCApi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DoInvalidate(IntPtr m_Ptr);

        /// <summary>
        /// Like DoInvalidate, takes only the handle and returns nothing.
        /// </summary>
        [DllImport("TorbetorSoftwarePlayerCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DoToggleDebugScreen(IntPtr m_Ptr);
    }
}
