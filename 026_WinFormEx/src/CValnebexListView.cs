/*
 * A list view whose column resizing can be locked. SetParams stores a grid parent and the lock
 * flag, and when the view is unlocked it registers a vertical-scroll callback through
 * WndProcHooker. The column-width override reads that same flag, so the view stays unlocked until
 * SetParams passes true.
 */
using System;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using System.Runtime.InteropServices;
using System.Diagnostics.Contracts;
using System.Security.Permissions;

namespace WinFormEx
{
    public class CValnebexListView : ListView
    {
        /// <summary>
        /// Win32 vertical-scroll message number, given to the hook so the callback is tied to that
        /// message.
        /// </summary>
        private const uint WM_VSCROLL = 0x0115;

        public Control m_hPrevParent;
        private bool m_bLocked;
        private bool m_bIsInWmPaintMsg;
        private VelverioGridCtrl m_spParent;

        public CValnebexListView()
        {
            m_bLocked = false;
            m_bIsInWmPaintMsg = false;
            {
                bool bCleanupAndThrowException = false;
                try
                {
                    // Double buffering paints off screen first, reducing flicker on repaint.
                    DoubleBuffered = true;
                    m_hPrevParent = null;
                    m_spParent = null;
                }
                catch 
                {	
  // The finally block sees this flag and disposes the partly built control before the exception
  // continues upward.
  bCleanupAndThrowException = true;
                    throw;
                }
                finally
                {
                    if (bCleanupAndThrowException && this != null)
                    {
                        Dispose(true);
                    }
                }
            }
        }

        /// <summary>
        /// Callback handed to WndProcHooker for WM_VSCROLL; it returns 0 whatever arguments arrive.
        /// </summary>
        public static int WM_VScroll_Handler(IntPtr hwnd, uint msg, uint wParam, int lParam, [MarshalAs(UnmanagedType.U1)] bool handled)
        {
            handled = true;
            int lReturn = 0;

            return lReturn;
        } 

        public void ScrollWindow(int dy)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsLocked()
        {
            bool bLoc = m_bLocked;
            return bLoc;
        }

        public void SetParams([MarshalAs(UnmanagedType.U1)] bool bLocked, VelverioGridCtrl parent)
        {

            m_spParent = parent;


            m_bLocked = bLocked;
            // Hooking happens only when unlocked; a locked view gets no scroll callback from this
            // call.
            if (!bLocked)
            {
                WndProcHooker.SetParent(m_spParent);
                WndProcHooker.HookWndProc(this, new WndProcHooker.WndProcCallback(WM_VScroll_Handler), WM_VSCROLL);
            }
        }

        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {
            if (IsLocked())
            {
                // Keeps the current width while cancelling, so a column at 120 pixels stays at 120
                // during a drag.
                e.NewWidth = Columns[e.ColumnIndex].Width;
                //Cancel event.
                e.Cancel = true;
            }
            else
            {
                base.OnColumnWidthChanging(e);
            }
        }
    }
}
