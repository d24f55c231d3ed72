/*
 * Enumerations whose int values travel inside the sequential interop structures, each tagged with
 * TypeIdentifier so that a type with the same scope GUID and identifier in another assembly is
 * treated as equivalent.
 */
using System.Runtime.InteropServices;
using Lib.LinXApi;
using System.Windows;

namespace ObroRen
{
    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_CHANNEL_STATUS")]
    public enum LAL_CHANNEL_STATUS:int
    {
        CHL_STS_IDLE = 0,
        CHL_STS_LIVE_CL = 1,
        CHL_STS_EMPTY_PL = 2,
        CHL_STS_CUEING = 3,
        CHL_STS_READY = 4,
        CHL_STS_PLAYING = 5
    }



    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_CLIP_QUALITY")]
    public enum LAL_CLIP_QUALITY
    {
        Poor = 0,
        Good = 1,
        Best = 2,
        Most = 3
    }




    [TypeIdentifier("b6e5ffff-d439-46a7-8cde-8e6583b3e22e", "ObroRen.LAL_CLIP_TWINREC_MODE")]
    public enum LAL_CLIP_TWINREC_MODE
    {
        LAL_NOT_TwinRec = 0,
        LAL_TwinRec = 0x01
    }
}
