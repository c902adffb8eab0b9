/*
 * Registers the workstation's dialog templates with DialogResource, keyed by dialog id. Each Add
 * gives a control id, a factory for the control, its x, y, width and height, and an optional text.
 * The IDD_DUMMY check at the start makes a second call register nothing more. The settings hub
 * places its buttons from s_hubButtons and takes their labels from the string table, so each of
 * those ids is also a string id.
 */
using System;
using System.Windows.Forms;

// The workstation's dialog templates (its resource script's DIALOG blocks, which are not in the tree): each
// control's id, kind, place and text. The frames IDC_AREA_* mark where the main dialog hosts its managed children.
internal unsafe partial class Module1
{
    internal const uint IDC_AREA_MAIN = 1100, IDC_AREA_TREE = 1101, IDC_AREA_GROUP = 1102;
    internal const uint IDD_RECTS = 103, IDD_QUALITY = 104, IDD_SETTINGS_HUB = 105, IDD_PLAYBACK_TIME = 106, IDD_FULLSCREEN = 107;

    /// <summary>
    /// Each helper returns a factory, not a control, so every dialog made from a template gets its
    /// own new controls.
    /// </summary>
    private static Func<Control> Push() { return () => new Button(); }
    /// <summary>
    /// With AutoCheck off, a click does not flip the toggle, so its checked state changes only when
    /// code sets it. The main dialog's Full screen button (49507) keeps AutoCheck on and flips when
    /// clicked.
    /// </summary>
    private static Func<Control> Toggle() { return () => new CheckBox { Appearance = Appearance.Button, AutoCheck = false, TextAlign = System.Drawing.ContentAlignment.MiddleCenter }; }
    private static Func<Control> Check() { return () => new CheckBox(); }
    /// <summary>
    /// A zero-sized, invisible control keeps its id in the dialog without showing anything.
    /// </summary>
    private static Func<Control> Hidden() { return () => new Control { Visible = false }; }
    private static Func<Control> Frame() { return () => new Panel(); }
    private static Func<Control> Text() { return () => new Label(); }

    internal static void RegisterTemplates()
    {
        // IDD_DUMMY is the first template registered, so finding it means all templates are
        // already in place.
        if (DialogResource.Find(IDD_DUMMY) != null) return;
        DialogResource.Register(IDD_DUMMY, new DialogResource { Caption = "VirtualMatrixWorkstation", ClientSize = new System.Drawing.Size(10, 10) });

        // The main dialog's 1100×716 client area has tab toggles across the top, placed every 114
        // px from x 8. The tree and group frames and the search controls fill the left column, the
        // main area fills the right, and the buttons and checks run along the bottom. A full-width
        // status text sits at y 694.
        DialogResource.Register(IDD_VIRTUALMATRIXWORKSTATION_DIALOG, new DialogResource { Caption = "Virtual Matrix Workstation", ClientSize = new System.Drawing.Size(1100, 716) }
            .Add((int)IDC_TAB_TVWALL, Toggle(), 8, 8, 110, 28, "TV wall")
            .Add((int)IDC_TAB_LOCALDISPLAY, Toggle(), 122, 8, 110, 28, "Local display")
            .Add((int)IDC_TAB_LIVEDISPCAMS, Toggle(), 236, 8, 110, 28, "Live cameras")
            .Add((int)IDC_TAB_PLAYBACK, Toggle(), 350, 8, 110, 28, "Playback")
            .Add((int)IDC_TAB_SETTINGS, Toggle(), 464, 8, 110, 28, "Settings")
            .Add(49507, () => new CheckBox { Appearance = Appearance.Button, TextAlign = System.Drawing.ContentAlignment.MiddleCenter }, 796, 8, 100, 28, "Full screen")
            .Add((int)IDC_RESTART, Push(), 904, 8, 90, 28, "Restart")
            .Add((int)IDC_EXIT, Push(), 1002, 8, 90, 28, "Exit")
            .Add((int)IDC_AREA_TREE, Frame(), 8, 44, 260, 280)
            .Add((int)IDC_AREA_GROUP, Frame(), 8, 330, 260, 270)
            .Add(48210, () => new TextBox(), 8, 606, 150, 22)
            .Add(48211, Push(), 162, 604, 106, 26, "Find")
            .Add((int)IDC_SEARCH_PREV, Push(), 8, 634, 128, 26, "< Previous")
            .Add((int)IDC_SEARCH_NEXT, Push(), 140, 634, 128, 26, "Next >")
            .Add((int)IDC_AREA_MAIN, Frame(), 276, 44, 816, 586)
            .Add((int)IDC_LAYOUTS, Push(), 276, 638, 96, 28, "Layouts...")
            .Add((int)IDC_QUALITY, Push(), 376, 638, 96, 28, "Quality...")
            .Add((int)IDC_STOP, Push(), 476, 638, 80, 28, "Stop")
            .Add((int)IDC_STOP_ALL, Push(), 560, 638, 80, 28, "Stop all")
            .Add((int)IDC_SAVE_LAYOUT, Push(), 644, 638, 96, 28, "Save layout")
            .Add((int)IDC_RESET_LAYOUT, Push(), 744, 638, 96, 28, "Reset layout")
            .Add((int)IDC_LONG_WALL, Check(), 276, 672, 110, 22, "Long wall")
            .Add(49005, Check(), 390, 672, 150, 22, "Refresh after reset")
            .Add(49505, Check(), 544, 672, 120, 22, "Matrix monitor")
            .Add(49501, Check(), 668, 672, 80, 22, "Bypass")
            .Add(49503, Check(), 752, 672, 90, 22, "Lock live")
            .Add(49502, Check(), 846, 672, 110, 22, "Lock playback")
            .Add(49506, Toggle(), 960, 668, 60, 28, "PTZ")
            .Add(49504, Toggle(), 1024, 668, 68, 28, "Playback")
            .Add(43001, Text(), 8, 694, 1084, 18, "")
            .Add(48204, Hidden(), 0, 0, 0, 0)
            .Add(49003, Hidden(), 0, 0, 0, 0)
            .Add(49004, Hidden(), 0, 0, 0, 0)
            .Add(49016, Hidden(), 0, 0, 0, 0)
            .Add(49508, Hidden(), 0, 0, 0, 0)
            .Add(49509, Hidden(), 0, 0, 0, 0)
            .Add(49511, Hidden(), 0, 0, 0, 0));

        // The layouts dialog: the layouts of 1 to 64 rectangles, the monitor's own layout, and "apply to all".
        DialogResource.Register(IDD_RECTS, new DialogResource { Caption = "Layouts", ClientSize = new System.Drawing.Size(300, 170) }
            .Add(5536, Push(), 12, 12, 64, 28, "1")
            .Add(5537, Push(), 84, 12, 64, 28, "4")
            .Add(5544, Push(), 156, 12, 64, 28, "6")
            .Add(5538, Push(), 228, 12, 64, 28, "9")
            .Add(5545, Push(), 12, 48, 64, 28, "10")
            .Add(5539, Push(), 84, 48, 64, 28, "16")
            .Add(5540, Push(), 156, 48, 64, 28, "25")
            .Add(5541, Push(), 228, 48, 64, 28, "36")
            .Add(5542, Push(), 12, 84, 64, 28, "64")
            .Add(5543, Push(), 84, 84, 136, 28, "Whole screen")
            .Add(49513, Check(), 12, 126, 200, 22, "Apply to all monitors")
            .Add(CDialog.IDCANCEL, Push(), 216, 130, 76, 28, "Close"));

        // The live quality dialog: quality 1 (lowest) to 8, and "apply to all".
        DialogResource.Register(IDD_QUALITY, new DialogResource { Caption = "Live quality", ClientSize = new System.Drawing.Size(300, 134) }
            .Add(49006, Toggle(), 12, 12, 64, 28, "1")
            .Add(49010, Toggle(), 84, 12, 64, 28, "2")
            .Add(49011, Toggle(), 156, 12, 64, 28, "3")
            .Add(49012, Toggle(), 228, 12, 64, 28, "4")
            .Add(49007, Toggle(), 12, 48, 64, 28, "5")
            .Add(49008, Toggle(), 84, 48, 64, 28, "6")
            .Add(49009, Toggle(), 156, 48, 64, 28, "7")
            .Add(49013, Toggle(), 228, 48, 64, 28, "8")
            .Add(49514, Check(), 12, 92, 200, 22, "Apply to all streams")
            .Add(CDialog.IDCANCEL, Push(), 216, 94, 76, 28, "Close"));

        // The settings hub: a button for each settings dialog, backup and restore, Close. The hub's other
        // buttons (Cqm kit dialogs that the workstation does not make) stay hidden.
        DialogResource hub = new DialogResource { Caption = "Settings", ClientSize = new System.Drawing.Size(420, 270) };
        // The buttons form two columns 204 px apart and rows 36 px apart. For example, i=0 is at
        // (12,12), i=1 at (216,12) and i=2 at (12,48). An id missing from the string table gets an
        // empty label.
        for (int i = 0; i < s_hubButtons.Length; i++)
            hub.Add((int)s_hubButtons[i], Push(), 12 + (i % 2) * 204, 12 + (i / 2) * 36, 192, 28, LoadString(s_hubButtons[i]));
        // The backup button takes the right column at y 192, the height of row 5 (12 + 5·36).
        hub.Add((int)IDC_HUB_BACKUP, Push(), 216, 192, 192, 28, LoadString(IDC_HUB_BACKUP))
            .Add((int)IDC_HUB_CLOSE, Push(), 316, 232, 92, 28, "Close");
        // These ids stay in the hub as hidden controls, so the dialog has them without showing
        // them.
        foreach (int id in new[] { 48031, 48032, 48033, 48034, 48035, 48037, 5501, 5503, 5504 })
            hub.Add(id, Hidden(), 0, 0, 0, 0);
        // The hub is registered only after all its controls are added, since it is built up in
        // steps.
        DialogResource.Register(IDD_SETTINGS_HUB, hub);

        // The full-screen dialog: the video area that it shows fills it; its Full screen button (over the area) leaves.
        DialogResource.Register(IDD_FULLSCREEN, new DialogResource { Caption = "Full screen", ClientSize = new System.Drawing.Size(800, 600) }
            .Add(49507, Push(), 8, 8, 100, 28, "Full screen"));

        // The playback time selection: the camera, a date, a time, Play and Cancel.
        DialogResource.Register(IDD_PLAYBACK_TIME, new DialogResource { Caption = "Playback time", ClientSize = new System.Drawing.Size(300, 134) }
            .Add((int)IDC_PT_DEVICE, Text(), 12, 12, 276, 20, "")
            .Add((int)IDC_PT_DATE, () => new DateTimePicker { Format = DateTimePickerFormat.Short }, 12, 40, 130, 24)
            .Add((int)IDC_PT_TIME, () => new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true }, 150, 40, 138, 24)
            .Add((int)IDC_PT_PLAY, Push(), 132, 94, 76, 28, "Play")
            .Add(CDialog.IDCANCEL, Push(), 216, 94, 76, 28, "Cancel"));
    }
}
