using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinFormEx.Tests
{
    /// <summary>
    /// Drives the controls as a user would: shown in a form, with clicks, keys and dialogs answered
    /// from a timer while they are open.
    /// </summary>
    static class Ui
    {
        public static VelverioAttributes Attributes()
        {
            VelverioAttributes attributes = new VelverioAttributes();
            attributes.m_backGroundColor = Color.FromArgb(212, 208, 200);
            attributes.m_textColor = Color.Black;
            attributes.m_scrollBarColor = Color.Silver;
            attributes.m_scrollBarThumbColor = Color.Gainsboro;
            attributes.m_listHeaderTextColor = Color.Black;
            attributes.m_pButtonProp.m_strFontName = "Arial";
            attributes.m_pButtonProp.m_nFontSize = 8;
            return attributes;
        }

        public static Form Show(params Control[] controls)
        {
            Form form = new Form();
            form.ClientSize = new Size(600, 400);
            form.Controls.AddRange(controls);
            form.Show();
            Pump();
            return form;
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++)
                Application.DoEvents();
        }

        /// <summary>
        /// Runs act on the dialog of type T once it is open; a dialog still open after 5 s is closed
        /// so that a failing test cannot hang.
        /// </summary>
        public static void WhenOpen<T>(Action<T> act) where T : Form
        {
            WhenOpen<T>(f => true, act);
        }

        public static void WhenOpen<T>(Func<T, bool> match, Action<T> act) where T : Form
        {
            Timer timer = new Timer();
            int nTicks = 0;
            T acted = null;
            timer.Interval = 50;
            timer.Tick += delegate
            {
                if (acted == null)
                {
                    acted = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && match(f));
                    if (acted != null)
                        act(acted);
                    else if (++nTicks > 100)
                        timer.Stop();
                }
                else if (acted.IsDisposed || !acted.Visible)
                {
                    timer.Stop();
                }
                else if (++nTicks > 100)
                {
                    timer.Stop();
                    acted.Close();
                }
            };
            timer.Start();
        }

        public static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                T found = child as T;
                if (found != null && match(found))
                    return found;
                found = Find(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// A left click at pt in the control's client area, with the mouse events a click raises.
        /// </summary>
        public static void Click(Control control, Point pt, bool bMouseClick = false)
        {
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
            Raise(control, "OnMouseDown", args);
            Raise(control, "OnMouseUp", args);
            if (bMouseClick)
                Raise(control, "OnMouseClick", args);
            Pump();
        }

        static void Raise(Control control, string strName, MouseEventArgs args)
        {
            typeof(Control).GetMethod(strName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, new object[] { args });
        }
    }
}
