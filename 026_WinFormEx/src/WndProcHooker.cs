using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WinFormEx
{
    /// <summary>
    /// Lets a callback see one window message of a control before the control itself does. The
    /// control's own handling always follows, since the callback's handled flag is passed by value.
    /// SetParent names the grid whose list is hooked next.
    /// </summary>
    public static class WndProcHooker
    {
        public delegate int WndProcCallback(IntPtr hwnd, uint msg, uint wParam, int lParam, [MarshalAs(UnmanagedType.U1)] bool handled);

        private static VelverioGridCtrl s_pParent;
        private static readonly Dictionary<Control, HookedWindow> s_Hooks = new Dictionary<Control, HookedWindow>();

        public static void SetParent(VelverioGridCtrl pParent)
        {
            s_pParent = pParent;
        }

        public static void HookWndProc(Control ctl, WndProcCallback callback, uint msg)
        {
            HookedWindow hook;

            if (!s_Hooks.TryGetValue(ctl, out hook))
            {
                hook = new HookedWindow(ctl);
                s_Hooks.Add(ctl, hook);
            }
            hook.Parent = s_pParent;
            hook.Callbacks[msg] = callback;
        }

        private class HookedWindow : NativeWindow
        {
            public readonly Dictionary<uint, WndProcCallback> Callbacks = new Dictionary<uint, WndProcCallback>();
            public VelverioGridCtrl Parent;

            public HookedWindow(Control ctl)
            {
                if (ctl.IsHandleCreated)
                    AssignHandle(ctl.Handle);
                ctl.HandleCreated += delegate { AssignHandle(ctl.Handle); };
                ctl.HandleDestroyed += delegate { ReleaseHandle(); };
                ctl.Disposed += delegate { s_Hooks.Remove(ctl); };
            }

            protected override void WndProc(ref Message m)
            {
                WndProcCallback callback;

                if (Callbacks.TryGetValue((uint)m.Msg, out callback))
                {
                    callback(m.HWnd, (uint)m.Msg, (uint)(long)m.WParam, (int)(long)m.LParam, false);
                    // The grid keeps its custom scroll bars in step with the list.
                    if (Parent != null)
                        Parent.RelayToSDManager(ref m);
                }
                base.WndProc(ref m);
            }
        }
    }
}
