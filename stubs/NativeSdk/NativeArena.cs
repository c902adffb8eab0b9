using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Stand-in for the native heap that the SDK and the C++ runtime allocate from. The decompiled
/// 32-bit code keeps pointers in int slots, so all native memory comes from one arena mapped
/// below 2 GB (libc mmap at a fixed low address), where (int)p round-trips. Blocks are zeroed;
/// freed blocks are kept per size and reused.
/// </summary>
public static unsafe class NativeArena
{
    private const long Base = 0x20000000;
    private const long Size = 256L * 1024 * 1024;
    private const int PROT_READ_WRITE = 3, MAP_PRIVATE_ANONYMOUS = 0x22, MAP_FIXED_NOREPLACE = 0x100000;

    private static readonly object s_lock = new object();
    private static readonly Dictionary<int, Stack<IntPtr>> s_free = new Dictionary<int, Stack<IntPtr>>();
    private static readonly Dictionary<IntPtr, int> s_sizes = new Dictionary<IntPtr, int>();
    private static byte* s_next, s_end;

    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    private static void Map()
    {
        for (long addr = Base; addr < 0x70000000 && s_next == null; addr += Size)
        {
            IntPtr p = mmap(new IntPtr(addr), new UIntPtr((ulong)Size), PROT_READ_WRITE, MAP_PRIVATE_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, IntPtr.Zero);
            if (p.ToInt64() == addr)
            {
                s_next = (byte*)p;
                s_end = s_next + Size;
            }
        }
        if (s_next == null)
            throw new OutOfMemoryException("NativeArena: no free address range below 2 GB");
    }

    /// <summary>A zeroed block of at least size bytes, 8-byte aligned, below 2 GB.</summary>
    public static void* Alloc(int size)
    {
        if (size < 8) size = 8;
        size = (size + 7) & ~7;
        lock (s_lock)
        {
            IntPtr p;
            Stack<IntPtr> stack;
            if (s_free.TryGetValue(size, out stack) && stack.Count > 0)
            {
                p = stack.Pop();
            }
            else
            {
                if (s_next == null) Map();
                if (s_next + size > s_end) throw new OutOfMemoryException("NativeArena is full");
                p = (IntPtr)s_next;
                s_next += size;
            }
            s_sizes[p] = size;
            for (int i = 0; i < size; i += 8) *(long*)((byte*)p + i) = 0;
            return (void*)p;
        }
    }

    public static void Free(void* p)
    {
        if (p == null) return;
        lock (s_lock)
        {
            int size;
            if (!s_sizes.TryGetValue((IntPtr)p, out size)) return;
            s_sizes.Remove((IntPtr)p);
            Stack<IntPtr> stack;
            if (!s_free.TryGetValue(size, out stack)) s_free[size] = stack = new Stack<IntPtr>();
            stack.Push((IntPtr)p);
        }
    }

    /// <summary>Writes s as a zero-terminated ANSI string into a field of maxBytes bytes.</summary>
    public static void PutString(void* field, string s, int maxBytes)
    {
        byte[] bytes = Encoding.Default.GetBytes(s ?? "");
        int n = Math.Min(bytes.Length, maxBytes - 1);
        Marshal.Copy(bytes, 0, (IntPtr)field, n);
        ((byte*)field)[n] = 0;
    }

    public static sbyte* NewString(string s)
    {
        byte[] bytes = Encoding.Default.GetBytes(s ?? "");
        sbyte* p = (sbyte*)Alloc(bytes.Length + 1);
        Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
        return p;
    }
}
