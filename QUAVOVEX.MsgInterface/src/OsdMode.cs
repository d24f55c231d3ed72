using System;

namespace QUAVOVEX.MsgInterface
{
    /// <summary>
    /// flags 属性
    /// </summary>
    [Flags]
    public enum OsdMode : byte
    {
        /// <summary>
        /// Ingest is the zero value, so a Flags test for it always succeeds; compare for equality
        /// instead.
        /// </summary>
        Ingest = 0,
        Playout = 1 << 0,
    }
}
