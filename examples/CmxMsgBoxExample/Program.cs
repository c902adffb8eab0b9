using System;
using System.Linq;
using System.Windows.Forms;

namespace CmxMsgBoxExample
{
    /// <summary>
    /// A window whose buttons open the Cmx message box (QSR_MessageBoxEx) over it: a question with three
    /// buttons, a notice that closes after 3 seconds, and a box that a second box of its group replaces after
    /// 2 seconds. Each answer is shown in the window and written to the console.
    /// </summary>
    static unsafe class Program
    {
        static Label s_answer;
        static CWnd* s_window;

        static int Show(string caption, string text, string secondary, int group, int bRemove, uint style, int icon, uint time)
        {
            fixed (sbyte* c = Ansi(caption), t = Ansi(text), s = Ansi(secondary))
            {
                int result = Module1.QSR_MessageBoxEx(s_window, t, s, c, (MsgBoxGroup)group, bRemove, style, icon, time, 1);
                s_answer.Text = caption + ": " + result;
                Console.WriteLine(s_answer.Text);
                return result;
            }
        }

        static sbyte[] Ansi(string s) { return s.Select(ch => (sbyte)ch).Concat(new sbyte[] { 0 }).ToArray(); }

        static Button AddButton(Form form, string text, int x, EventHandler click)
        {
            Button button = new Button { Text = text, Left = x, Top = 20, Width = 110, Height = 28 };
            button.Click += click;
            form.Controls.Add(button);
            return button;
        }

        [STAThread]
        static void Main()
        {
            Form form = new Form { Text = "Cmx message box", Width = 420, Height = 160 };
            s_answer = new Label { Left = 20, Top = 70, Width = 360, Text = "Answer: -" };
            form.Controls.Add(s_answer);
            s_window = (CWnd*)NativeArena.Alloc(sizeof(CWnd));
            CWnd.Attach(s_window, form);
            AddButton(form, "Ask", 20, delegate { Show("Cameras", "Delete camera 3?", "Its recordings stay.", 0, 0, 3, 0x20, 0); });
            AddButton(form, "Notice (3 s)", 145, delegate { Show("Notice", "Recording started.", "This box closes by itself.", 0, 0, 0, 0x40, 3000); });
            AddButton(form, "Replace", 270, delegate
            {
                Timer timer = new Timer { Interval = 2000 };
                timer.Tick += delegate { timer.Dispose(); Show("Camera 2", "Camera 2 is back.", "", 1, 1, 0, 0x40, 0); };
                timer.Start();
                Show("Camera 2", "Camera 2 is lost.", "A box of the same group replaces this one.", 1, 0, 1, 0x30, 0);
            });
            Application.Run(form);
        }
    }
}
