/*
 * Wraps a creatable COM control so managed code can create it with new and call its dispatch
 * members. Every member is an extern declaration with no managed body, so the runtime forwards
 * each call to the COM object through one of the implemented interfaces, and the class keeps no
 * state or logic of its own. Values the control reads or fills travel as VARIANT or BSTR
 * references. Events come through the event interface named in the source list.
 */
namespace BrabeNor {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport with ClassInterfaceType.None means no class interface is generated, so calls go
    /// through the listed interfaces. Creating an instance asks COM for the object registered under
    /// the Guid below. ComSourceInterfaces takes a null-separated list of event interface names
    /// ended by a double null, which is why the string carries trailing null characters.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("BrabeNor._DNBS_MCR_MosaicEvents\x00\x00")]
    [Guid("6D07A95E-C8EB-4AEB-8DB3-6BE5848AAA12")]
    public class QUAVOVEX_MCR_MosaicClass : _DNBS_MCR_Mosaic, QUAVOVEX_MCR_Mosaic, _DNBS_MCR_MosaicEvents_Event {
        /// <summary>
        /// DispId -552 is the standard ActiveX about-box dispatch identifier, so a container can
        /// invoke it without knowing this interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
        /// <summary>
        /// Each DispId here must equal the one on the matching interface member and in the
        /// control's type library. Dispatch calls are matched by that number, not by method name or
        /// position.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void ShowPage(uint ulPageNumber);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void SetConfiguration([MarshalAs(UnmanagedType.Struct)] ref object pLayoutArray, [MarshalAs(UnmanagedType.Struct)] ref object pLayoutPages);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern uint GetCurrentState();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern bool GoToTimeCode([MarshalAs(UnmanagedType.Struct)] ref object pMosaicTC);
        /// <summary>
        /// A bool result comes back from a VARIANT_BOOL. This class adds no check of its own, so
        /// the caller has to test the returned value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern bool SetRate(double dRate);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern bool PreviousFrame();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern bool NextFrame();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern bool Play();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern bool Pause();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void GetTimeCode([MarshalAs(UnmanagedType.Struct)] ref object pMosaicTC);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern bool SetMosaicToE2E();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern bool Stop();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern void AddMosaicSBIndex(uint ulPageIndex, uint ulMosaicIndex, uint ulSBIndex, [MarshalAs(UnmanagedType.Struct)] ref object stTimeCode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern void RemoveMosaicSBIndex(uint ulPageIndex, uint ulMosaicIndex, [MarshalAs(UnmanagedType.Struct)] ref object stTimeCode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        public virtual extern void ClearAllSBIndex();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern double GetRate();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern void BrowsingMosaic(uint ulDirection);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern void SelectMosaic();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern bool GetKeyFrame([MarshalAs(UnmanagedType.Struct)] ref object pvarInClipInfo, [MarshalAs(UnmanagedType.Struct)] ref object pvarOutKeyFrame);
        /// <summary>
        /// The string is passed as a BSTR in both directions, so pEETimeCode may be replaced by the
        /// control's string alongside the bool result.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern bool GetEETimeCode([MarshalAs(UnmanagedType.BStr)] ref string pEETimeCode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern void Seek(float fSeekValue);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern void GetSelectedMosaics([MarshalAs(UnmanagedType.Struct)] ref object pMosaicArray, ref uint pnMosaicCount);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern void AddBoarderToAllMosaics();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern void DeleteAllMosaicsBoarder();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern void AddBoarderToMosaic(uint ulPageIndex, uint ulMosaicIndex);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern void ChangeServerName(uint dwServerID, [MarshalAs(UnmanagedType.BStr)] string strServerNewName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        public virtual extern bool CheckAllMosaicAreSelected(ref bool pAllSelected);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        public virtual extern void SetBorderColor(uint m_dwIndex, uint m_dwBorderColor);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        public virtual extern void ClearBorderColor();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern void ChangeChannelName(uint dwServerID, uint dwChannelID, [MarshalAs(UnmanagedType.BStr)] string strServerNewName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(31)]
        public virtual extern void SetBorderColorEx(uint m_dwPage, uint m_dwIndex, uint m_dwBorderColor);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(32)]
        public virtual extern bool ChangeHandle([MarshalAs(UnmanagedType.Struct)] ref object pHandleMap);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(33)]
        public virtual extern bool GetCertainFrame([MarshalAs(UnmanagedType.Struct)] ref object pMosaicTC);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        public virtual extern bool RemoveHandle(uint m_dwHandle);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]
        public virtual extern bool SelectDA(uint m_type);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(36)]
        public virtual extern void GetDAState([MarshalAs(UnmanagedType.Struct)] ref object pvarOutDAState);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(37)]
        public virtual extern void ResetDAStateHistory();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(38)]
        public virtual extern void RecorderStateChanged([MarshalAs(UnmanagedType.Struct)] ref object pRecorderState);
        /// <summary>
        /// The channel id is a signed int here and in ServerDisconnected, while ChangeChannelName
        /// takes it as a uint. Callers must convert to the type each member declares.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]
        public virtual extern void CloseChannel(uint dwServerID, int channelID);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        public virtual extern void ServerDisconnected(uint dwServerID, int channelID, int value);
    }
}
