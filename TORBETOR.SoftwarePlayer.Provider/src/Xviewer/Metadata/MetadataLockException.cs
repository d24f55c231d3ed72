using System;

namespace Xviewer.Metadata
{
    /// <summary>
    /// The companion metadata file could not be locked (or unlocked) for reading or writing.
    /// </summary>
    public class MetadataLockException : Exception
    {
        public MetadataLockException(string message) : base(message) { }
    }
}
