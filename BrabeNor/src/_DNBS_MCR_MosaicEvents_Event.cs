namespace BrabeNor {
    using System.Runtime.InteropServices;


    /// <summary>
    /// Managed event interface of _DNBS_MCR_MosaicEvents, served by _DNBS_MCR_MosaicEvents_EventProvider.
    /// The coclass declares no event members, so none are listed here; the AxHost wrapper (AxBrabeNor)
    /// receives the events through its own connection-point sink.
    /// </summary>
    [ComVisible(false)]
    [ComEventInterface(typeof(_DNBS_MCR_MosaicEvents), typeof(_DNBS_MCR_MosaicEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _DNBS_MCR_MosaicEvents_Event {
    }
}
