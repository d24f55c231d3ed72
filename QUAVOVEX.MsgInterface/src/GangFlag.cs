/*
 * Byte-sized bit flags for up to six players, combinable bitwise; zero is NotUse.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    [Flags]
    public enum GangFlag : byte
    {
        NotUse = 0, //非gang 
        Player1 = 1 << 0,
        Player2 = 1 << 1,
        Player3 = 1 << 2,
        Player4 = 1 << 3,
        Player5 = 1 << 4,
        Player6 = 1 << 5,
    }
}
