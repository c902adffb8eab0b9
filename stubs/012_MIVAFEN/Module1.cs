// Stand-ins for the C runtime and Win32 calls of 012's Module1 that compute locally (wide-string compares,
// rectangles, file copy and delete), and for the message calls that pass a handle where the decompiled
// SendMessage takes a number: they hand the handle on as that number.
using System;
using System.IO;

internal partial class Module1
{
    internal static unsafe int wcslen(char* s)
    {
        int n = 0;
        while (s[n] != 0)
            n++;
        return n;
    }

    internal static unsafe int wcsncmp(char* a, char* b, uint count)
    {
        for (uint i = 0; i < count; i++)
        {
            if (a[i] != b[i])
                return a[i] - b[i];
            if (a[i] == 0)
                break;
        }
        return 0;
    }

    internal static unsafe int _wcsnicmp(char* a, char* b, uint count)
    {
        for (uint i = 0; i < count; i++)
        {
            char ca = char.ToLowerInvariant(a[i]), cb = char.ToLowerInvariant(b[i]);
            if (ca != cb)
                return ca - cb;
            if (ca == 0)
                break;
        }
        return 0;
    }

    internal static int iswalpha(char c)
    {
        return char.IsLetter(c) ? 1 : 0;
    }

    internal static unsafe int PtInRect(tagRECT* rect, tagPOINT pt)
    {
        return pt.x >= rect->left && pt.x < rect->right && pt.y >= rect->top && pt.y < rect->bottom ? 1 : 0;
    }

    internal static unsafe void CopyRect(tagRECT* dest, tagRECT* src)
    {
        *dest = *src;
    }

    internal static unsafe int DeleteFileW(char* path)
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

    internal static unsafe int CopyFileW(char* existing, char* target, int failIfExists)
    {
        try
        {
            File.Copy(new string(existing), new string(target), failIfExists == 0);
            return 1;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, HICON__* wParam, int lParam)
    {
        return SendMessage(hWnd, Msg, (uint)wParam, lParam);
    }

    internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, HBITMAP__* lParam)
    {
        return SendMessage(hWnd, Msg, wParam, (int)lParam);
    }
}
