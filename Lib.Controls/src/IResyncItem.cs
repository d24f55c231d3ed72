/*
 * Contract for a resync item: server id, a message, and an action.
 */
using System;

namespace Lib.Controls
{
    public interface IResyncItem
    {
        UInt32 ServerId { get; }
        string GetMessage();
        void Execute();
    }
}
