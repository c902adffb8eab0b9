/*
 * Base window that can lock itself against mouse and keyboard input while a wait animation is
 * pending. Once the window has loaded, a hook on its window procedure marks the listed input
 * messages handled whenever IsLocked is true. StartWaitAnimation creates a hidden
 * CapWaitAnimation, locks the window and starts a 500 ms timer whose single tick shows the
 * animation. StopWaitAnimation closes it, unlocks and reactivates the window, so short waits never
 * show it.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace ArchivePlayer
{
    public class CapWindowBase : Window, IWaitAnimation
    {
        /// <summary>
        /// Standard Win32 message identifiers for the mouse button, wheel and key messages
        /// swallowed while locked.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_RBUTTONUP = 0x0205;
        private const int WM_MBUTTONUP = 0x0208;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        private const int WM_RBUTTONDBLCLK = 0x0206;
        private const int WM_MBUTTONDBLCLK = 0x0209;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;

        private Timer m_Timer;
        private CapWaitAnimation m_WaitAnimation;
        private bool m_bLocked;

        public CapWindowBase()
        {
            m_WaitAnimation = null;
            m_Timer = new Timer();
            // This is the WinForms timer, so Tick runs on the thread's message loop; the animation
            // appears only if the wait lasts 500 ms.
            m_Timer.Interval = 500;
            m_bLocked = false;

            m_Timer.Tick += new System.EventHandler(OnTimerTick);
            Loaded += new RoutedEventHandler(OnWindowBaseLoaded);
        }

        public delegate void WindowLockChangedEventHandler();
        public event WindowLockChangedEventHandler WindowLockChanged;

        protected virtual void OnWindowLockChanged()
        {
            if (WindowLockChanged != null)
                WindowLockChanged();
        }

        public bool IsLocked
        {
            get
            {
                return m_bLocked;
            }
            set
            {
                // Equal values return early, so WindowLockChanged fires only on a real change.
                if (m_bLocked == value)
                    return;
                m_bLocked = value;
                OnWindowLockChanged();
            }
        }

        private void OnWindowBaseLoaded(object sender, RoutedEventArgs e)
        {
            WindowInteropHelper windowHelper = new WindowInteropHelper(this);
            HwndSource hWindowSource = HwndSource.FromHwnd(windowHelper.Handle);
            // Input filtering starts only from here; before Loaded, the lock blocks nothing.
            hWindowSource.AddHook(new HwndSourceHook(WndProc));
        }

        private System.IntPtr WndProc(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam, ref bool bHandled)
        {
            if(IsLocked)
            {
                switch (msg)
                {
                    case WM_LBUTTONDOWN:
                    case WM_RBUTTONDOWN:
                    case WM_MBUTTONDOWN:
                    case WM_LBUTTONUP:
                    case WM_RBUTTONUP:
                    case WM_MBUTTONUP:
                    case WM_LBUTTONDBLCLK:
                    case WM_RBUTTONDBLCLK:
                    case WM_MBUTTONDBLCLK:
                    case WM_MOUSEWHEEL:
                    case WM_KEYDOWN:
                    case WM_KEYUP:
                        // Marking the message handled keeps WPF from processing it; all other
                        // messages pass untouched.
                        bHandled = true;
                        break;
                }
            }
            return System.IntPtr.Zero;
        }

        private void OnTimerTick(object sender, System.EventArgs e)
        {
            if (m_WaitAnimation != null)
                m_WaitAnimation.Show();
            // The timer stops after one tick, so the animation is shown once.
            m_Timer.Stop();
        }

        public bool StartWaitAnimation()
        {
            // Only one animation runs at a time; a second start returns false without touching the
            // lock or the timer.
            if (m_WaitAnimation != null)
                return false;
            m_WaitAnimation = new CapWaitAnimation();
            m_WaitAnimation.Owner = this;
            m_WaitAnimation.Visibility = Visibility.Hidden;
            IsLocked = true;
            m_Timer.Start();
            return true;
        }

        public bool StopWaitAnimation()
        {
            if (m_WaitAnimation == null)
                return false;
            if (m_Timer.Enabled)
                m_Timer.Stop();
            // Closed even while still hidden, so the window leaves the owner's and the
            // application's window lists.
            m_WaitAnimation.Close();
            m_WaitAnimation = null;
            IsLocked = false;
            // Brings this window back to the foreground once the animation window has closed.
            Activate();

            return true;
        }
    }
}
