/*
 * Declares two delegate signatures for COM event callbacks: one for command events and one for
 * server events, each taking an event enum plus integer arguments.
 */
namespace ObroRen {
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeIdentifier ties this delegate to a GUID scope and name, so the runtime treats it as
    /// equivalent to same-identified types in other assemblies.
    /// </summary>
    [TypeIdentifierAttribute("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen._INBS_LALComInterfaceEvents_LAL_CommandEventCBEventHandler")]
    public delegate void _INBS_LALComInterfaceEvents_LAL_CommandEventCBEventHandler(
                    [In] LAL_EVENT dwEvent, 
                    [In] int pdbInfo, 
                    [In] int pcmdInfo);
    
    
    [TypeIdentifierAttribute("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen._INBS_LALComInterfaceEvents_LAL_ServerEventCBEventHandler")]
    public delegate void _INBS_LALComInterfaceEvents_LAL_ServerEventCBEventHandler(
                    [In] LAL_SERVER_EVENT emEvent, 
                    [In] int pOneServerInfo);
}
