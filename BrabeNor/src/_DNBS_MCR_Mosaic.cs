/*
 * Declares the dispatch-only COM interface through which the mosaic control is called. Because it
 * is InterfaceIsIDispatch, each call goes through IDispatch::Invoke using the member's DispId
 * rather than a vtable slot. Member order therefore does not matter, but every DispId must match
 * the control. The coclass implements this interface with the same members and identifiers, and
 * arguments travel as VARIANT, BSTR or plain numeric values as the attributes state.
 */
namespace BrabeNor {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    

    /// <summary>
    /// The Guid is the interface identifier the runtime requests from the COM object when a
    /// reference is cast to this type. If the object does not support it, the cast fails.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("8F06A4B0-965E-4556-96E2-1793ACB33B53")]
    public interface _DNBS_MCR_Mosaic {
        /// <summary>
        /// -552 is the standard ActiveX about-box dispatch identifier, and the coclass declares it
        /// the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        void AboutBox();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void ShowPage(uint ulPageNumber);
        /// <summary>
        /// Both layout arguments are in/out VARIANTs. After the call they hold whatever the control
        /// leaves in them, which may differ from what was passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void SetConfiguration([MarshalAs(UnmanagedType.Struct)] ref object pLayoutArray, [MarshalAs(UnmanagedType.Struct)] ref object pLayoutPages);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        uint GetCurrentState();
        /// <summary>
        /// GoToTimeCode and GetCertainFrame both take the time code as a ref VARIANT and report
        /// success through their bool result.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        bool GoToTimeCode([MarshalAs(UnmanagedType.Struct)] ref object pMosaicTC);
        /// <summary>
        /// SetRate pairs with GetRate at DispId 16, and both carry the rate as a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        bool SetRate(double dRate);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        bool PreviousFrame();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        bool NextFrame();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        bool Play();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        bool Pause();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        void GetTimeCode([MarshalAs(UnmanagedType.Struct)] ref object pMosaicTC);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        bool SetMosaicToE2E();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        bool Stop();
        /// <summary>
        /// AddMosaicSBIndex takes a page index, a mosaic index and a third index, with the time
        /// code as a ref VARIANT. RemoveMosaicSBIndex takes the same page, mosaic and time-code
        /// arguments without the third index.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        void AddMosaicSBIndex(uint ulPageIndex, uint ulMosaicIndex, uint ulSBIndex, [MarshalAs(UnmanagedType.Struct)] ref object stTimeCode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        void RemoveMosaicSBIndex(uint ulPageIndex, uint ulMosaicIndex, [MarshalAs(UnmanagedType.Struct)] ref object stTimeCode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        void ClearAllSBIndex();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        double GetRate();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        void BrowsingMosaic(uint ulDirection);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        void SelectMosaic();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        bool GetKeyFrame([MarshalAs(UnmanagedType.Struct)] ref object pvarInClipInfo, [MarshalAs(UnmanagedType.Struct)] ref object pvarOutKeyFrame);
        /// <summary>
        /// The BSTR is passed by reference, so the string the caller supplies may be replaced by
        /// the one the control writes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        bool GetEETimeCode([MarshalAs(UnmanagedType.BStr)] ref string pEETimeCode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        void Seek(float fSeekValue);
        /// <summary>
        /// Both outputs are ref, a VARIANT and a uint count, and the caller reads them after the
        /// call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        void GetSelectedMosaics([MarshalAs(UnmanagedType.Struct)] ref object pMosaicArray, ref uint pnMosaicCount);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        void AddBoarderToAllMosaics();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        void DeleteAllMosaicsBoarder();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        void AddBoarderToMosaic(uint ulPageIndex, uint ulMosaicIndex);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        void ChangeServerName(uint dwServerID, [MarshalAs(UnmanagedType.BStr)] string strServerNewName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        bool CheckAllMosaicAreSelected(ref bool pAllSelected);
        /// <summary>
        /// SetBorderColor takes an index and a color. SetBorderColorEx takes the same two with a
        /// page argument ahead of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        void SetBorderColor(uint m_dwIndex, uint m_dwBorderColor);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        void ClearBorderColor();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        void ChangeChannelName(uint dwServerID, uint dwChannelID, [MarshalAs(UnmanagedType.BStr)] string strServerNewName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(31)]
        void SetBorderColorEx(uint m_dwPage, uint m_dwIndex, uint m_dwBorderColor);
        /// <summary>
        /// ChangeHandle takes a ref VARIANT and RemoveHandle a single uint, and both report through
        /// a bool result.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(32)]
        bool ChangeHandle([MarshalAs(UnmanagedType.Struct)] ref object pHandleMap);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(33)]
        bool GetCertainFrame([MarshalAs(UnmanagedType.Struct)] ref object pMosaicTC);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        bool RemoveHandle(uint m_dwHandle);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]
        bool SelectDA(uint m_type);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(36)]
        void GetDAState([MarshalAs(UnmanagedType.Struct)] ref object pvarOutDAState);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(37)]
        void ResetDAStateHistory();
        /// <summary>
        /// RecorderStateChanged passes its state as a ref VARIANT. The two members after it take a
        /// uint server id and a signed int channel id.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(38)]
        void RecorderStateChanged([MarshalAs(UnmanagedType.Struct)] ref object pRecorderState);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]
        void CloseChannel(uint dwServerID, int channelID);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        void ServerDisconnected(uint dwServerID, int channelID, int value);
    }
}
