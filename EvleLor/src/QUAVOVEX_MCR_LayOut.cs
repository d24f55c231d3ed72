namespace EvleLor
{
    
    
    /// <summary>
    /// Coclass interface of the layout control: its default dispinterface plus the event interface,
    /// created as QUAVOVEX_MCR_LayOutClass.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("20056630-219C-45F4-874D-A7B842A693E8")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(EvleLor.QUAVOVEX_MCR_LayOutClass))]
    public interface QUAVOVEX_MCR_LayOut : EvleLor._DNBS_MCR_LayOut, EvleLor._DNBS_MCR_LayOutEvents_Event
    {
    }
}
