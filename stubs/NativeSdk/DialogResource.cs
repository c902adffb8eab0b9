using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

// Stand-in for the dialog templates (RT_DIALOG) of the MFC parts' resource scripts, which are not in the tree:
// a part registers each template that its dialogs name, by id, with a caption, a client size and its controls
// (id, WinForms control, place, text). CDialog builds its Form from it as Windows' dialog manager builds a
// dialog from its template; a button's click sends WM_COMMAND (BN_CLICKED, its id) to the dialog.
public sealed class DialogResource
{
    public sealed class Item
    {
        public int Id;
        public Func<Control> Create;
        public Rectangle Bounds;
        public string Text;
    }

    static readonly Dictionary<uint, DialogResource> s_templates = new Dictionary<uint, DialogResource>();

    public string Caption = "";
    public Size ClientSize;
    public readonly List<Item> Items = new List<Item>();

    public DialogResource Add(int id, Func<Control> create, int x, int y, int cx, int cy, string text = "")
    {
        Items.Add(new Item { Id = id, Create = create, Bounds = new Rectangle(x, y, cx, cy), Text = text });
        return this;
    }

    public static void Register(uint nIDTemplate, DialogResource template)
    {
        lock (s_templates) s_templates[nIDTemplate] = template;
    }

    public static DialogResource Find(uint nIDTemplate)
    {
        DialogResource template;
        lock (s_templates) return s_templates.TryGetValue(nIDTemplate, out template) ? template : null;
    }

    internal Form CreateForm()
    {
        Form form = new Form
        {
            Text = Caption, ClientSize = ClientSize, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.Manual,
            MaximizeBox = false, MinimizeBox = false, ShowInTaskbar = false
        };
        // The dialog's window comes before its controls', as Windows makes them (under Mono, a control whose window
        // was made before its parent's shows no more once it is hidden).
        IntPtr hWnd = form.Handle;
        foreach (Item item in Items)
        {
            Control control = item.Create();
            control.Bounds = item.Bounds;
            control.Text = item.Text;
            form.Controls.Add(control);
            CWnd.SetDlgCtrlID(control, item.Id);
            int id = item.Id;
            if (control is ButtonBase)
                control.Click += delegate { CWnd.Send(form, CWnd.WM_COMMAND, (CWnd.BN_CLICKED << 16) | (uint)id, (int)control.Handle); };
        }
        return form;
    }
}
