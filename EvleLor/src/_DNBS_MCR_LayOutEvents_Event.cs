namespace EvleLor
{
    
    
    /// <summary>
    /// Managed event interface of _DNBS_MCR_LayOutEvents. The coclass declares no event members, so
    /// none are listed here; the AxHost wrapper (AxEvleLor) receives the events through its own
    /// connection-point sink.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public interface _DNBS_MCR_LayOutEvents_Event
    {
    }
}
