/*
 * Declares the managed view of a COM layout control and routes its events back into .NET. Calls on
 * QUAVOVEX_MCR_LayOutClass have no managed bodies: the runtime forwards each one to the COM object
 * through the _DNBS_MCR_LayOut dispatch interface, which picks the member by DispId. Events flow
 * the other way. The control calls _DNBS_MCR_LayOutEvents members on a sink object, and
 * _DNBS_MCR_LayOutEvents_SinkHelper passes each call to whichever delegate is stored in its
 * fields. The DispIds must agree between the class, the interface and the COM control, or calls
 * and events reach the wrong member.
 */
namespace EvleLor
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Implements the event interface so the COM control can call it, and turns each call into a
    /// delegate invocation. FHidden keeps it out of type-library browsers. ClassInterface None
    /// means it exposes only _DNBS_MCR_LayOutEvents and no extra class interface.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _DNBS_MCR_LayOutEvents_SinkHelper : EvleLor._DNBS_MCR_LayOutEvents
    {
        /// <summary>
        /// Target for the drag-result event. While it is null, incoming drag results are discarded
        /// without error. The field holds a single delegate, so several handlers must be combined
        /// into one multicast delegate before being stored here.
        /// </summary>
        public EvleLor._DNBS_MCR_LayOutEvents_LayOut_CB_DragResultEventHandler m_LayOut_CB_DragResultDelegate;
        /// <summary>
        /// Target for the double-click event, with the same null rule as the drag-result field.
        /// </summary>
        public EvleLor._DNBS_MCR_LayOutEvents_LayOut_CB_DBClickEventHandler m_LayOut_CB_DBClickDelegate;
        /// <summary>
        /// Set to zero by the constructor. Nothing in this class changes it, so any other value is
        /// assigned by outside code.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The control calls this with three unsigned 32-bit values, which are handed to the stored
        /// delegate unchanged and in the same order. The return after Invoke is the last statement,
        /// so removing it changes nothing. Exceptions thrown by the handler are not caught here and
        /// leave this method.
        /// </summary>
        public void LayOut_CB_DragResult(uint ulServerID, uint ulChannelID, uint ulResult)
        {
            // The null check keeps an event with no subscriber from throwing a
            // NullReferenceException.
            if ((m_LayOut_CB_DragResultDelegate != null))
            {
                m_LayOut_CB_DragResultDelegate.Invoke(ulServerID, ulChannelID, ulResult);
                return;
            }
        }
        
        /// <summary>
        /// The double-click carries no arguments, so the handler learns only that it happened. It
        /// is dispatched with the same null check as the drag result.
        /// </summary>
        public void LayOut_CB_DBClick()
        {
            if ((m_LayOut_CB_DBClickDelegate != null))
            {
                m_LayOut_CB_DBClickDelegate.Invoke();
                return;
            }
        }
        
        /// <summary>
        /// Internal, so only code inside this assembly can create sinks. Each sink starts with no
        /// delegates and a zero integer, so events that arrive before a delegate is assigned are
        /// dropped.
        /// </summary>
        internal _DNBS_MCR_LayOutEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_LayOut_CB_DragResultDelegate = null;
            m_LayOut_CB_DBClickDelegate = null;
        }
    }
    
    /// <summary>
    /// ComImport with this Guid makes new QUAVOVEX_MCR_LayOutClass() ask COM to create the object
    /// whose class ID is this Guid. The control must therefore be registered, or construction
    /// fails. ComSourceInterfaces names _DNBS_MCR_LayOutEvents as the outgoing event interface,
    /// given as a list ended by two null characters.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("F8914397-A2DA-4124-8FA9-C7796A48CA31")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("EvleLor._DNBS_MCR_LayOutEvents\0\0")]
    public class QUAVOVEX_MCR_LayOutClass : EvleLor._DNBS_MCR_LayOut, EvleLor.QUAVOVEX_MCR_LayOut, EvleLor._DNBS_MCR_LayOutEvents_Event
    {
        
        /// <summary>
        /// DispId -552 is the standard ActiveX about-box ID. Like every method in this class, it is
        /// virtual extern with InternalCall, so the runtime supplies the body and forwards the call
        /// to the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        public virtual extern void AboutBox();
        
        /// <summary>
        /// Passes the page number as an unsigned 32-bit value. Nothing here checks its range, so
        /// any limit is applied by the control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void ShowPage(uint ulPageNumber);
        
        /// <summary>
        /// The three unsigned values are positional. Argument order is the only thing tying each
        /// one to its meaning, since nothing here validates them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void SetPageMode(uint ulPageNb, uint ulRowNb, uint ulColumNb);
        
        /// <summary>
        /// Both parameters are marshaled as VARIANTs by reference, so the control can replace the
        /// objects the caller passed in. The caller's variables may therefore hold different
        /// objects after the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void GetConfiguration([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pLayoutArray, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pLayoutPages);
        
        /// <summary>
        /// Has the same VARIANT-by-reference shape as GetConfiguration, so objects obtained from
        /// that call can be passed here without type conversion. The control may still write to
        /// both variables.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern void SetConfiguration([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pLayoutArray, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pLayoutPages);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void SetToResetMode();
        
        /// <summary>
        /// Takes the same three unsigned values as SetPageMode, plus a VARIANT passed by reference
        /// that the control may also overwrite.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void SetWindowMode(uint ulPageNb, uint ulRowNb, uint ulColumNb, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pMosaicIndexArray);
        
        /// <summary>
        /// The new name crosses as a BSTR, which the marshaler allocates for the call and frees
        /// afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern void ChangeServerName(uint dwServerID, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strServerNewName);
        
        /// <summary>
        /// This is the only method that returns a value. The int comes straight from the control,
        /// and its meaning is not defined in this code. The string is marshaled as a BSTR, as in
        /// ChangeServerName.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern int ChangeChannelName(uint dwServerID, uint dwChannelID, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strServerNewName);
        
        /// <summary>
        /// The flag is a 32-bit int rather than a bool, so the control receives the exact number
        /// passed, not just true or false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern void ReceiveKeyboardMsg(int bDown);
    }
    
    /// <summary>
    /// The dispatch interface the class implements. Because it is IDispatch-based, calls are bound
    /// by DispId rather than by member order. Reordering members here has no effect, but changing a
    /// DispId redirects the call.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("20056630-219C-45F4-874D-A7B842A693E8")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _DNBS_MCR_LayOut
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        void AboutBox();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void ShowPage(uint ulPageNumber);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void SetPageMode(uint ulPageNb, uint ulRowNb, uint ulColumNb);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void GetConfiguration([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pLayoutArray, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pLayoutPages);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void SetConfiguration([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pLayoutArray, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pLayoutPages);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void SetToResetMode();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void SetWindowMode(uint ulPageNb, uint ulRowNb, uint ulColumNb, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pMosaicIndexArray);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void ChangeServerName(uint dwServerID, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strServerNewName);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        int ChangeChannelName(uint dwServerID, uint dwChannelID, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strServerNewName);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void ReceiveKeyboardMsg(int bDown);
    }
    
    /// <summary>
    /// The outgoing interface the control calls on subscribers. The sink helper implements it, and
    /// DispIds 1 and 2 decide which sink method receives each event.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E256BF6B-CF55-4FD8-8859-5C1B13065BB1")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _DNBS_MCR_LayOutEvents
    {
        /// <summary>
        /// Arguments arrive as server ID, channel ID, result, and the sink forwards them in that
        /// same order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void LayOut_CB_DragResult(uint ulServerID, uint ulChannelID, uint ulResult);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void LayOut_CB_DBClick();
    }
    
    /// <summary>
    /// Kept out of COM. Its parameter list matches LayOut_CB_DragResult exactly, which lets the
    /// sink forward the arguments one to one.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DNBS_MCR_LayOutEvents_LayOut_CB_DragResultEventHandler(uint ulServerID, uint ulChannelID, uint ulResult);
    
    /// <summary>
    /// Takes no parameters, matching LayOut_CB_DBClick, and is also hidden from COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DNBS_MCR_LayOutEvents_LayOut_CB_DBClickEventHandler();
}
