using System.Runtime.InteropServices;

// Stand-in for the native renderer's display output of one rectangle of a monitor
// (ICqdDisplayOutputForRect): it keeps what it was told to show (video on or off, text, mask)
// and draws nothing.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct ICqdDisplayOutputForRect
{
    public sealed class Output
    {
        public tagRECT Rect;
        public bool Started, Masked;
        public string Text;
        public uint TextDuration;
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
        output.TextBackground = bShowBackground;
    }

    public void SetMask(bool bMask)
    {
        State().Masked = bMask;
    }
}
