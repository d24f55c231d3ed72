namespace BrabeNor {
    using System.Runtime.InteropServices;


    /// <summary>
    /// Coclass interface of the mosaic control: its default dispinterface plus the event interface,
    /// created as QUAVOVEX_MCR_MosaicClass.
    /// </summary>
    [ComImport()]
    [Guid("8F06A4B0-965E-4556-96E2-1793ACB33B53")]
    [CoClass(typeof(QUAVOVEX_MCR_MosaicClass))]
    public interface QUAVOVEX_MCR_Mosaic : _DNBS_MCR_Mosaic, _DNBS_MCR_MosaicEvents_Event {
    }
}
