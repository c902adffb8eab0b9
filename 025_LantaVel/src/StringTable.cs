using System.Collections.Generic;

// The workstation's string table (its resource script's STRINGTABLE, which is not in the tree): the strings that
// its files and its message boxes ask for by id.
internal unsafe partial class Module1
{
    private static readonly Dictionary<uint, string> s_stringTable = new Dictionary<uint, string>
    {
        { 42001, "Virtual Matrix Workstation" },
        { 48020, "Time" },
        { 48021, "Network" },
        { 48022, "Site name" },
        { 48023, "Selmevia" },
        { 48024, "Authorization" },
        { 48025, "Manual record" },
        { 48026, "Registration" },
        { 48027, "Text on monitor" },
        { 48028, "Monitors layout" },
        { 48029, "Local monitors" },
        { 48030, "Cluster" },
        { 48036, "Backup and restore" },
        { 43013, "The automatic login did not succeed: the password must be changed." },
        { 43014, "The automatic login did not succeed: no user name and password are set." },
        { 43015, "The login was refused: the user name or the password is wrong." },
        { 43016, "The workstation could not connect to the Nucleus." },
        { 43017, "The chosen time is outside the recordings of this camera." },
        { 43018, "The layout was saved." },
        { 43019, "The layout was reset to the saved one." },
        { 43020, "The Nucleus asks to restart the application." },
        { 43021, "The Nucleus asks to restart the computer." },
    };

    internal static string LoadString(uint nId)
    {
        string text;
        return s_stringTable.TryGetValue(nId, out text) ? text : "";
    }

    /// <summary>QSR_MessageBox with the texts of the string table (the Cqm kit's message box by ids).</summary>
    internal static int QSR_MessageBox(CWnd* pParent, uint nMsgId, uint nCaptionId, uint nStyle, int iIcon, uint nContextId, uint hWndOwner)
    {
        sbyte* text = NewAnsi(LoadString(nMsgId)), caption = NewAnsi(LoadString(nCaptionId));
        try { return QSR_MessageBox(pParent, text, caption, nStyle, iIcon, nContextId, hWndOwner); }
        finally { NativeArena.Free(text); NativeArena.Free(caption); }
    }

    /// <summary>QSR_MessageBox with its texts: the Cmx kit's message box (modal, on the parent).</summary>
    internal static int QSR_MessageBox(CWnd* pParent, sbyte* lpszText, sbyte* lpszCaption, uint nStyle, int iIcon, uint nContextId, uint hWndOwner)
    {
        return LantaVel.Module1.QSR_MessageBoxEx(pParent, lpszText, null, lpszCaption, 0, 0, nStyle & 0xFFFF, iIcon, 0, nContextId);
    }
}
