using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// Stand-in for the native renderer's monitor manager (ICqdMonitorManager): it registers windows as
// PC-RX monitors, numbering them from 1 in the order they come, and gives each rectangle of a
// monitor a display output. It draws nothing.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct ICqdMonitorManager
{
    private sealed class Monitors
    {
        public readonly Dictionary<IntPtr, uint> DeviceIDs = new Dictionary<IntPtr, uint>();
        public uint LastDeviceID;
        public string XMLVmcConfiguration;
    }

    public static ICqdMonitorManager* Create()
    {
        return (ICqdMonitorManager*)NativeObject.New(sizeof(ICqdMonitorManager), new Monitors());
    }

    public static void Release(ICqdMonitorManager* p)
    {
        NativeObject.Delete(p);
    }

    private Monitors State()
    {
        fixed (ICqdMonitorManager* p = &this)
            return NativeObject.State<Monitors>(p);
    }

    /// <summary>
    /// Registers the window as a monitor under the VMC configuration and returns its device ID;
    /// a window already registered keeps its ID, and no window (null) gets 0.
    /// </summary>
    public uint CreateMonitor(WindowHandle* hWnd, string szXMLVmcConfiguration)
    {
        Monitors state = State();
        if (state == null || hWnd == null) return 0;
        uint nDeviceID;
        if (!state.DeviceIDs.TryGetValue((IntPtr)hWnd, out nDeviceID))
        {
            nDeviceID = ++state.LastDeviceID;
            state.DeviceIDs[(IntPtr)hWnd] = nDeviceID;
        }
        state.XMLVmcConfiguration = szXMLVmcConfiguration;
        return nDeviceID;
    }

    public void DestroyMonitor(WindowHandle* hWnd)
    {
        Monitors state = State();
        if (state != null) state.DeviceIDs.Remove((IntPtr)hWnd);
    }

    public ICqdDisplayOutputForRect* CreateDisplayOutputForRect(WindowHandle* hWnd, tagRECT* pRect)
    {
        return ICqdDisplayOutputForRect.Create(hWnd, pRect);
    }

    public void DrawLogo(WindowHandle* hWnd)
    {
    }
}
