/*
 * Shows Cmx message boxes modally and answers them from a WinForms timer. The timer's ticks run on
 * the message loop while QSR_MessageBoxEx blocks. Boxes are found through Application.OpenForms by
 * caption, which is state shared by the whole process, so parallel test runs are switched off. The
 * tests check the box's texts and buttons, the returned answer, the count of open boxes per
 * context, replacement within a group, closing on a timer and closing by context.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The Cmx message box through QSR_MessageBoxEx, answered from a timer while a box is open.</summary>
public unsafe class MessageBoxTests
{
    /// <summary>
    /// These use the values of the Win32 MB_ style flags.
    /// </summary>
    const uint YesNoCancel = 3, OkCancel = 1, Ok = 0, IconQuestion = 0x20;

    static int Show(string caption, string text, string secondary, int group, int bRemove, uint style, uint time, uint context)
    {
        // fixed pins the three arrays while the native call holds their addresses.
        fixed (sbyte* c = Ansi(caption), t = Ansi(text), s = Ansi(secondary))
            return Module1.QSR_MessageBoxEx(null, t, s, c, (MsgBoxGroup)group, bRemove, style, (int)IconQuestion, time, context);
    }

    /// <summary>
    /// Casts each char to sbyte and appends a zero terminator.
    /// </summary>
    static sbyte[] Ansi(string s) { return s.Select(ch => (sbyte)ch).Concat(new sbyte[] { 0 }).ToArray(); }

    /// <summary>
    /// LastOrDefault picks the most recently opened visible form that has this caption.
    /// </summary>
    static Form Box(string caption) { return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text == caption); }

    /// <summary>
    /// Sorting by Left makes index 0 the leftmost button.
    /// </summary>
    static Button[] Buttons(Form box) { return box.Controls.OfType<Button>().Where(b => b.Visible).OrderBy(b => b.Left).ToArray(); }

    /// <summary>Runs act once the box shows; a box still open after 5 s is closed so that a failing test cannot hang.</summary>
    static void WhenOpen(string caption, Action<Form> act)
    {
        Timer timer = new Timer { Interval = 50 };
        int ticks = 0;
        bool acted = false;
        timer.Tick += delegate
        {
            Form box = Box(caption);
            // After acting once, the timer keeps ticking and disposes itself after 100 ticks of 50
            // ms each.
            if (!acted && box != null) { acted = true; act(box); }
            else if (++ticks > 100) { timer.Dispose(); if (box != null) box.Close(); }
        };
        timer.Start();
    }

    [Fact]
    public void ShowsTextAndButtonsAndAnswersTheSecondButton()
    {
        string[] texts = null, buttons = null;
        int count = 0;
        WhenOpen("Cameras", box =>
        {
            texts = box.Controls.OfType<Label>().Select(l => l.Text).ToArray();
            buttons = Buttons(box).Select(b => b.Text).ToArray();
            count = Module1.GetMessageBoxCount(5);
            Buttons(box)[1].PerformClick();
        });

        int result = Show("Cameras", "Delete camera 3?", "Its recordings stay.", 0, 0, YesNoCancel, 0, 5);

        // The second button is No, and it answers 7.
        Assert.Equal(7, result);
        Assert.Equal(new[] { "Delete camera 3?", "Its recordings stay." }, texts);
        Assert.Equal(new[] { "Yes", "No", "Cancel" }, buttons);
        // One box is open in context 5 while it shows, and none are open after it has closed.
        Assert.Equal(1, count);
        Assert.Equal(0, Module1.GetMessageBoxCount(5));
    }

    [Fact]
    public void ASecondBoxOfTheSameGroupReplacesTheFirst()
    {
        int second = -1, count = 0;
        bool firstShown = true;
        string[] buttons = null;
        WhenOpen("First", first =>
        {
            // Showing the second box from inside the first box's handler nests a second modal loop
            // while the first box is still open.
            WhenOpen("Second", box =>
            {
                firstShown = first.Visible;
                count = Module1.GetMessageBoxCount(6);
                buttons = Buttons(box).Select(b => b.Text).ToArray();
                Buttons(box)[0].PerformClick();
            });
            // Group 1 with bRemove set: this box hides the first one, and the count for context 6
            // stays 1.
            second = Show("Second", "Camera 2 is back.", "", 1, 1, Ok, 0, 6);
        });

        int result = Show("First", "Camera 2 is lost.", "", 1, 0, OkCancel, 0, 6);

        // The replaced box returns 0 and the clicked OK returns 1.
        Assert.Equal(0, result);
        Assert.Equal(1, second);
        Assert.False(firstShown);
        Assert.Equal(1, count);
        Assert.Equal(new[] { "OK" }, buttons);
    }

    [Fact]
    public void ABoxWithATimeClosesByItself()
    {
        // The handler does nothing, so only the time of 300 can close the box.
        WhenOpen("Notice", box => { });
        Stopwatch watch = Stopwatch.StartNew();

        int result = Show("Notice", "Recording started.", "", 0, 0, Ok, 300, 7);

        Assert.Equal(0, result);
        // The range allows for timer and scheduling delay around the 300 requested.
        Assert.InRange(watch.ElapsedMilliseconds, 250, 3000);
    }

    [Fact]
    public void DestroyMessageBoxClosesTheBoxesOfItsContextOnly()
    {
        int countAfterOtherContext = 0;
        WhenOpen("Site", box =>
        {
            // Context 9 has no boxes, so the box of context 8 stays open.
            Module1.QSR_DestroyMessageBox(9);
            countAfterOtherContext = Module1.GetMessageBoxCount(8);
            Module1.QSR_DestroyMessageBox(8);
        });

        int result = Show("Site", "Site 1 disconnected.", "", 0, 0, OkCancel, 0, 8);

        Assert.Equal(0, result);
        Assert.Equal(1, countAfterOtherContext);
        Assert.Equal(0, Module1.GetMessageBoxCount(8));
    }
}
