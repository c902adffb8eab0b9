using System.Runtime.InteropServices;

// Stand-in for the native renderer's display output of one rectangle of a monitor
// (ICqdDisplayOutputForRect): it keeps what it was told to show (video on or off, text, mask)
// and draws nothing. A text with a duration (seconds) is gone once the duration has passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct ICqdDisplayOutputForRect
{
    public sealed class Output
    {
        public tagRECT Rect;
        public bool Started, Masked;
        public uint TextDuration;
        private string m_Text;
        internal System.DateTime m_TextUntil;

        public string Text
        {
            get { return System.DateTime.Now < m_TextUntil ? m_Text : null; }
            set { m_Text = value; m_TextUntil = System.DateTime.MaxValue; }
        }
        public bool TextBackground;
    }

    public static ICqdDisplayOutputForRect* Create(WindowHandle* hWnd, tagRECT* pRect)
    {
        Output output = new Output();
        if (pRect != null) output.Rect = *pRect;
        return (ICqdDisplayOutputForRect*)NativeObject.New(sizeof(ICqdDisplayOutputForRect), output);
    }

    public static void Release(ICqdDisplayOutputForRect* p)
    {
        NativeObject.Delete(p);
    }

    public Output State()
    {
        fixed (ICqdDisplayOutputForRect* p = &this)
            return NativeObject.State<Output>(p);
    }

    public void SetRect(tagRECT* pRect)
    {
        State().Rect = *pRect;
    }

    public bool Start()
    {
        Output output = State();
        if (output == null) return false;
        output.Started = true;
        return true;
    }

    /// <summary>Stops the video; the last frame stays unless the clear is forced.</summary>
    public void Clear(bool bForceClear)
    {
        Output output = State();
        output.Started = false;
        if (bForceClear) output.Text = null;
    }

    public void DisplayText(sbyte* szText, uint nDuration, bool bShowBackground)
    {
        Output output = State();
        output.Text = new string(szText);
        output.TextDuration = nDuration;
        if (nDuration != 0) output.m_TextUntil = System.DateTime.Now.AddSeconds(nDuration);
        output.TextBackground = bShowBackground;
    }

    public void SetMask(bool bMask)
    {
        State().Masked = bMask;
    }
}
