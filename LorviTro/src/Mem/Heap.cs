/*
 * Wraps one block from the Windows process heap, whose handle is read once and shared by every
 * instance. Each constructor turns its size into a pointer-sized value for HeapAlloc, ChangeSize
 * moves or grows the block through HeapReAlloc, and Size asks HeapSize. Dispose or the critical
 * finalizer frees the block and clears the pointer, so a second release does nothing.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using LorviTro.Lit;
using LorviTro.Sys;
using LorviTro.Txt;

namespace LorviTro.Mem
{
    [SuppressUnmanagedCodeSecurity]
    public sealed unsafe class Heap : CriticalFinalizerObject, IDisposable
    {
        [DllImport("kernel32.dll")]
        static extern void* GetProcessHeap();

        /// <summary>
        /// Read once when the type initialises; the static constructor throws if it is null, so
        /// members use it without checking.
        /// </summary>
        static readonly void* ProcHeap = GetProcessHeap();
        
        [DllImport("kernel32.dll")]
        static extern bool HeapSetInformation(void* heapHandle, int alwaysZero, uint* alwaysPointTo2, int always4);

        static bool lfh = false;

        public static bool LFH
        {
            get { return lfh; }
        }

        /// <summary>
        /// Information class 0 with the value 2 asks Windows to use the low-fragmentation heap. A
        /// failed attempt leaves lfh false, so a later call tries again; after success it only
        /// returns true.
        /// </summary>
        public static bool EnableLFH()
        {
            if (!lfh && OsInfo.MinimumXP)
            {
                uint v = 2;
                lfh = HeapSetInformation(ProcHeap, 0, &v, 4);
            }

            return lfh;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern void* HeapCompact(void* hHeap, int flags);

        /// <summary>
        /// HeapCompact returns the largest free block size; zero is an error only when the last
        /// Win32 error is non-zero, otherwise 0 is returned.
        /// </summary>
        public static long Compact()
        {
            void* res = HeapCompact(ProcHeap, 0);
            if (res == null)
            {
                int err = Marshal.GetLastWin32Error();
                if (err != 0)
                    throw new ExternalException(Texts.Format(Errors.STR_FORMAT_HEAP_COMPACT, err.ToString()), err);
                return 0;
            }
            return (long)res;
        }

        static Heap()
        {
            if (ProcHeap == null)
                throw new ExternalException(Errors.PROCHEAP_ZERO);
        }

        [DllImport("kernel32.dll")]
        static extern void* HeapAlloc(void* hHeap, int flags, void* size);

        private void* pointer;

        private Heap(void* size, bool clean)
        {
            // Flag 8 is HEAP_ZERO_MEMORY, so clean yields a zero-filled block.
            pointer = HeapAlloc(ProcHeap, clean ? 8 : 0, size);
            if (pointer == null)
                throw new OutOfMemoryException(Texts.Format(Errors.STR_FORMAT_OUT_OF_MEMORY, ((long)size).ToString()));
        }

        [DllImport("kernel32.dll")]
        static extern bool HeapFree(void* hHeap, int flags, void* block);

        /// <summary>
        /// Runs only when Dispose was never called.
        /// </summary>
        ~Heap()
        {
            if (pointer != null)
            {
                HeapFree(ProcHeap, 0, pointer);
                pointer = null;
            }
        }

        public Heap(int size, bool clean)
            : this((void*)size, clean)
        { }

        /// <summary>A block of size bytes, not zeroed.</summary>
        public Heap(int size)
            : this((void*)size, false)
        { }

        public Heap(uint size, bool clean)
            : this((void*)size, clean)
        { }

        /// <summary>
        /// On a 32-bit framework the long is narrowed to int before becoming a pointer-sized value.
        /// </summary>
        public Heap(long size, bool clean)
            : this((void*)(General.FrameWork64 ? (IntPtr)size : (IntPtr)(int)size), clean)
        { }

        public Heap(ulong size, bool clean)
            : this((void*)(General.FrameWork64 ? (UIntPtr)size : (UIntPtr)(uint)size), clean)
        { }

        public void* Pointer
        {
            get { return pointer; }
        }

        [DllImport("kernel32.dll")]
        static extern void* HeapSize(void* hHeap, int flags, void* block);

        public long Size
        {
            get
            {
                if (General.FrameWork64)
                    return (long)HeapSize(ProcHeap, 0, pointer);
                else
                    return (int)HeapSize(ProcHeap, 0, pointer);
            }
        }

        [DllImport("kernel32.dll")]
        static extern void* HeapReAlloc(void* hHeap, int flags, void* block, void* size);
        
        private void* changeSize(void* size, bool clean)
        {
            // On failure the exception leaves pointer on the old block, which stays valid; on
            // success the block may have moved, so earlier copies of Pointer must not be reused.
            void* newPointer = HeapReAlloc(ProcHeap, clean ? 8 : 0, pointer, size);
            if (newPointer == null)
                throw new OutOfMemoryException(Texts.Format(Errors.STR_FORMAT_OUT_OF_MEMORY, ((long)size).ToString()));
            pointer = newPointer;
            return pointer;
        }

        public void* ChangeSize(int size, bool clean)
        {
            return changeSize((void*)size, clean);
        }

        public void* ChangeSize(uint size, bool clean)
        {
            return changeSize((void*)size, clean);
        }

        public void* ChangeSize(long size, bool clean)
        {
            return changeSize((void*)(General.FrameWork64 ? (IntPtr)size : (IntPtr)(int)size), clean);
        }

        public void* ChangeSize(ulong size, bool clean)
        {
            return changeSize((void*)(General.FrameWork64 ? (UIntPtr)size : (UIntPtr)(uint)size), clean);
        }

        public void Dispose()
        {
            if (pointer != null)
            {
                HeapFree(ProcHeap, 0, pointer);
                pointer = null;
            }
            // Suppressed after freeing so the finalizer cannot release the block again.
            GC.SuppressFinalize(this);
        }
    }
}
