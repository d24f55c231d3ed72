/*
 * Event data carrying one value of any type, plus a flag telling whether that value was added or
 * updated.
 */
using System;

namespace QUAVOVEX.MsgInterface
{
    public sealed class AddOrUpdateEventArgs<T> : EventArgs
    {
        public AddOrUpdateEventArgs(bool isAdd, T value)
        {
            IsAdd = isAdd;
            Value = value;
        }

        public bool IsAdd { get; private set; }

        public T Value { get; private set; }
    }
}
