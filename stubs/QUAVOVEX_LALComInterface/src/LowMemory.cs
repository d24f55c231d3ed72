// Part of the LAL COM stand-in (see QUAVOVEX_LALComInterfaceClass.cs): memory for callback payloads.
namespace ObroRen
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// One block of unmanaged memory below 2 GB, because the LAL callbacks hand payload addresses
    /// over as int. Payloads are written from the current top; closing a scope frees what it
    /// wrote, so a callback raised inside another keeps the outer payload intact.
    /// </summary>
    internal sealed class LowMemory : IDisposable
    {
        private const int BlockSize = 16 * 1024 * 1024;
        private static readonly object SyncLock = new object();
        private static IntPtr _block;
        private static int _top;
        private readonly int _start;

        private LowMemory()
        {
            _start = _top;
        }

        public static LowMemory Open()
        {
            lock (SyncLock)
            {
                if (_block == IntPtr.Zero)
                {
                    _block = AllocateLow();
                }
                return new LowMemory();
            }
        }

        public int Write<T>(T value) where T : struct
        {
            var pointer = Allocate(Marshal.SizeOf(typeof(T)));
            Marshal.StructureToPtr(value, pointer, false);
            return pointer.ToInt32();
        }

        public IntPtr WriteArray<T>(T[] values) where T : struct
        {
            if (values == null || values.Length == 0)
            {
                return IntPtr.Zero;
            }
            var size = Marshal.SizeOf(typeof(T));
            var pointer = Allocate(size * values.Length);
            for (var i = 0; i < values.Length; i++)
            {
                Marshal.StructureToPtr(values[i], pointer + i * size, false);
            }
            return pointer;
        }

        public void Dispose()
        {
            lock (SyncLock)
            {
                _top = _start;
            }
        }

        private static IntPtr Allocate(int size)
        {
            lock (SyncLock)
            {
                if (_top + size > BlockSize)
                {
                    throw new OutOfMemoryException("LAL stand-in: callback payload block is full");
                }
                var pointer = _block + _top;
                _top += (size + 15) & ~15;
                return pointer;
            }
        }

        /// <summary>
        /// On Linux the block is mapped with a low address as hint; elsewhere (32-bit processes)
        /// the heap is low already.
        /// </summary>
        private static IntPtr AllocateLow()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                for (long hint = 0x10000000; hint < 0x70000000; hint += 0x8000000)
                {
                    var block = mmap(new IntPtr(hint), new UIntPtr(BlockSize), ProtRead | ProtWrite, MapPrivate | MapAnonymous, -1, IntPtr.Zero);
                    if (block.ToInt64() > 0 && block.ToInt64() + BlockSize < int.MaxValue)
                    {
                        return block;
                    }
                    if (block.ToInt64() > 0)
                    {
                        munmap(block, new UIntPtr(BlockSize));
                    }
                }
                throw new OutOfMemoryException("LAL stand-in: no memory below 2 GB");
            }
            return Marshal.AllocHGlobal(BlockSize);
        }

        private const int ProtRead = 1;
        private const int ProtWrite = 2;
        private const int MapPrivate = 0x02;
        private const int MapAnonymous = 0x20;

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

        [DllImport("libc", SetLastError = true)]
        private static extern int munmap(IntPtr addr, UIntPtr length);
    }
}
