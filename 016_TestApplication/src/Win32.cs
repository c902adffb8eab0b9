/*
 * Imports the kernel32 functions that attach and release a console window for this process.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

public class Win32
{
    [DllImport("kernel32.dll")]
    public static extern bool AllocConsole();

    [DllImport("kernel32.dll")]
    public static extern bool FreeConsole();
}
