using System;
using System.Collections.Generic;

/// <summary>
/// Stand-in for the SDK's native objects: each lives in NativeArena memory (so the code's fixed
/// offsets and int-sized pointers hold) and has a managed state object behind it.
/// </summary>
public static unsafe class NativeObject
{
    private static readonly Dictionary<IntPtr, object> s_states = new Dictionary<IntPtr, object>();

    public static void* New(int size, object state)
    {
        void* p = NativeArena.Alloc(size);
        lock (s_states) s_states[(IntPtr)p] = state;
        return p;
    }

    public static T State<T>(void* p) where T : class
    {
        object state;
        lock (s_states) s_states.TryGetValue((IntPtr)p, out state);
        return state as T;
    }

    /// <summary>
    /// An SDK object that the program builds inside its own memory (a class of its own that derives from the
    /// SDK's class): its state is tied to that memory until Detach, which leaves the memory to its owner.
    /// </summary>
    public static void Attach(void* p, object state)
    {
        lock (s_states) s_states[(IntPtr)p] = state;
    }

    public static void Detach(void* p)
    {
        lock (s_states) s_states.Remove((IntPtr)p);
    }

    public static void Delete(void* p)
    {
        if (p == null) return;
        lock (s_states) s_states.Remove((IntPtr)p);
        NativeArena.Free(p);
    }
}
