// Stand-ins for the C runtime and Win32 calls of 005's Module1 that compute locally: operator new and
// delete (from the native arena), memset, strlen, isspace, the program's file name and file deletion.
using System;
using System.IO;

internal partial class Module1
{
    internal static unsafe void* @new(uint size)
    {
        return NativeArena.Alloc((int)size);
    }

    internal static unsafe void delete(void* p)
    {
        NativeArena.Free(p);
    }

    internal static unsafe void memset(void* dest, int c, uint count)
    {
        for (uint i = 0; i < count; i++)
            ((byte*)dest)[i] = (byte)c;
    }

    internal static unsafe void memset(void* dest, int c, int count)
    {
        memset(dest, c, (uint)count);
    }

    internal static unsafe int strlen(sbyte* s)
    {
        int n = 0;
        while (s[n] != 0)
            n++;
        return n;
    }

    internal static int isspace(sbyte c)
    {
        return c == ' ' || (c >= '\t' && c <= '\r') ? 1 : 0;
    }

    // The path of the running program, with Windows' backslashes, as ANSI text cut to the buffer.
    internal static unsafe void GetModuleFileNameA(int hModule, sbyte* buffer, uint size)
    {
        byte[] path = System.Text.Encoding.Default.GetBytes((System.Reflection.Assembly.GetEntryAssembly()?.Location ?? "").Replace('/', '\\'));
        uint n = Math.Min((uint)path.Length, size - 1);
        for (uint i = 0; i < n; i++)
            buffer[i] = (sbyte)path[i];
        buffer[n] = 0;
    }

    internal static unsafe int DeleteFileA(sbyte* path)
    {
        try
        {
            File.Delete(new string(path));
            return 1;
        }
        catch (Exception)
        {
            return 0;
        }
    }
}
