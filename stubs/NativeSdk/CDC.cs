using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

// Stand-in for MFC's device context CDC over a System.Drawing Graphics: m_hDC (+4, as 32-bit MFC lays it out)
// holds the number of the Graphics in a table. Colours are COLORREFs (0x00BBGGRR).
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe partial struct CDC
{
    [FieldOffset(4)] int m_hDC;

    static readonly List<Graphics> s_graphics = new List<Graphics>();

    /// <summary>A device context that draws on g until DeleteDC.</summary>
    public static CDC* FromGraphics(Graphics g)
    {
        CDC* dc = (CDC*)NativeArena.Alloc(sizeof(CDC));
        lock (s_graphics)
        {
            s_graphics.Add(g);
            dc->m_hDC = s_graphics.Count;
        }
        return dc;
    }

    public static void DeleteDC(CDC* dc)
    {
        lock (s_graphics) if (dc->m_hDC > 0) s_graphics[dc->m_hDC - 1] = null;
        NativeArena.Free(dc);
    }

    public static Graphics GetGraphics(CDC* dc)
    {
        lock (s_graphics) return dc != null && dc->m_hDC > 0 && dc->m_hDC <= s_graphics.Count ? s_graphics[dc->m_hDC - 1] : null;
    }

    public static Color ToColor(uint colorref) { return Color.FromArgb((int)(colorref & 0xFF), (int)(colorref >> 8 & 0xFF), (int)(colorref >> 16 & 0xFF)); }

    public static uint SetPixel(CDC* dc, int x, int y, uint crColor)
    {
        Graphics g = GetGraphics(dc);
        if (g != null)
            using (SolidBrush brush = new SolidBrush(ToColor(crColor))) g.FillRectangle(brush, x, y, 1, 1);
        return crColor;
    }

    /// <summary>A one-pixel 3-D frame inside the rectangle: top and left in one colour, bottom and right in the other.</summary>
    public static void Draw3dRect(CDC* dc, tagRECT* r, uint clrTopLeft, uint clrBottomRight)
    {
        Graphics g = GetGraphics(dc);
        if (g == null) return;
        int cx = r->right - r->left, cy = r->bottom - r->top;
        using (SolidBrush topLeft = new SolidBrush(ToColor(clrTopLeft)), bottomRight = new SolidBrush(ToColor(clrBottomRight)))
        {
            g.FillRectangle(topLeft, r->left, r->top, cx - 1, 1);
            g.FillRectangle(topLeft, r->left, r->top, 1, cy - 1);
            g.FillRectangle(bottomRight, r->right - 1, r->top, 1, cy);
            g.FillRectangle(bottomRight, r->left, r->bottom - 1, cx, 1);
        }
    }
}
