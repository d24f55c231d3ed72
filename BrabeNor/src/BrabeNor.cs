/*
 * Declares an event interface that COM calls late-bound through IDispatch, plus one delegate for
 * each of its nine methods with the same parameters. Calls are matched by dispatch ID, not by name
 * or slot order, so each DispId must equal the number the COM source fires.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BrabeNor
{
    /// <summary>
    /// The Guid must equal the identifier of the existing COM interface, because ComImport binds to
    /// that type instead of defining a new one.
    /// </summary>
    [Guid("6C3AFB80-C0CB-416D-9A86-E7BC8778A5DD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComImport]
    public interface _DNBS_MCR_MosaicEvents
    {
        /// <summary>
        /// PreserveSig keeps the signature exactly as written, so no HRESULT is turned into a .NET
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void Mosaic_SpeedChange(double dSpeed);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        void Mosaic_StateChange(bool bPlay);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Mosaic_InvalidChannel(uint ulServerID, uint ulChannelID);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        void Mosaic_TimeCodeChanged(int stMosaicTC);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        void Mosaic_SeekStart();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        void Mosaic_SeekEnd();

        /// <summary>
        /// IDs jump from 7 to 13, so only the numbers declared here are bound to methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        void EEOperationComplete(ref bool bResult);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        void SetConfigComplete(ref bool bResult);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        void DA_OutOfCache(uint ulServerID, uint ulChannelID, int value);        
    }    
    /// <summary>
    /// Each delegate takes the same parameters as the interface method named at the end of its
    /// name; ComVisible(false) keeps the delegates hidden from COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DNBS_MCR_MosaicEvents_DA_OutOfCacheEventHandler(
        uint ulServerID,
        uint ulChannelID, 
        int value
    );

    [ComVisible(false)]
    public delegate void _DNBS_MCR_MosaicEvents_EEOperationCompleteEventHandler(
        ref bool bResult
    );    

    [ComVisible(false)]
    public delegate void _DNBS_MCR_MosaicEvents_Mosaic_InvalidChannelEventHandler(
        uint ulServerID, 
        uint ulChannelID
    );

    [ComVisible(false)]
    public delegate void _DNBS_MCR_MosaicEvents_Mosaic_SeekEndEventHandler();

    [ComVisible(false)]
    public delegate void _DNBS_MCR_MosaicEvents_Mosaic_SeekStartEventHandler();    

    [ComVisible(false)]
    public delegate void _DNBS_MCR_MosaicEvents_Mosaic_SpeedChangeEventHandler(double dSpeed);

    [ComVisible(false)]
    public delegate void _DNBS_MCR_MosaicEvents_Mosaic_StateChangeEventHandler(bool bPlay);

    [ComVisible(false)]
    public delegate void _DNBS_MCR_MosaicEvents_Mosaic_TimeCodeChangedEventHandler(
        int stMosaicTC
    );

    [ComVisible(false)]
    public delegate void _DNBS_MCR_MosaicEvents_SetConfigCompleteEventHandler(
        ref bool bResult
    );    
}
