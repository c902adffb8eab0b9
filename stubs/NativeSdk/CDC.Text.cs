using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

// The part of the MFC stand-in's CDC that 005 adds: FillSolidRect, and DrawText in the device context's text
// colour (SetTextColor; black until set) with the DT_* flags of its format, clipped to its rectangle.
public unsafe partial struct CDC
{
    public const uint DT_CENTER = 0x1, DT_RIGHT = 0x2, DT_VCENTER = 0x4, DT_BOTTOM = 0x8, DT_SINGLELINE = 0x20, DT_END_ELLIPSIS = 0x8000;

    static readonly Dictionary<int, uint> s_textColors = new Dictionary<int, uint>();

    public static void FillSolidRect(CDC* dc, tagRECT* r, uint clr)
    {
        Graphics g = GetGraphics(dc);
        if (g == null) return;
        using (SolidBrush brush = new SolidBrush(ToColor(clr)))
            g.FillRectangle(brush, r->left, r->top, r->right - r->left, r->bottom - r->top);
    }

    /// <summary>Sets the colour DrawText writes in; answers the one before.</summary>
    public static uint SetTextColor(CDC* dc, uint crColor)
    {
        uint old;
        lock (s_textColors)
        {
            s_textColors.TryGetValue(dc->m_hDC, out old);
            s_textColors[dc->m_hDC] = crColor;
        }
        return old;
    }

    /// <summary>Writes nCount ANSI characters of the text (up to its null when nCount is -1) in the rectangle; answers the text's height.</summary>
    public static int DrawText(CDC* dc, sbyte* lpszString, int nCount, tagRECT* r, uint nFormat)
    {
        Graphics g = GetGraphics(dc);
        if (g == null || lpszString == null) return 0;
        if (nCount < 0) { nCount = 0; while (lpszString[nCount] != 0) nCount++; }
        string text = new string(lpszString, 0, nCount, Encoding.Default);
        uint color;
        lock (s_textColors) s_textColors.TryGetValue(dc->m_hDC, out color);
        using (SolidBrush brush = new SolidBrush(ToColor(color)))
        using (StringFormat format = new StringFormat())
        {
            format.Alignment = (nFormat & DT_CENTER) != 0 ? StringAlignment.Center : (nFormat & DT_RIGHT) != 0 ? StringAlignment.Far : StringAlignment.Near;
            format.LineAlignment = (nFormat & DT_VCENTER) != 0 ? StringAlignment.Center : (nFormat & DT_BOTTOM) != 0 ? StringAlignment.Far : StringAlignment.Near;
            if ((nFormat & DT_SINGLELINE) != 0) format.FormatFlags |= StringFormatFlags.NoWrap;
            format.Trimming = (nFormat & DT_END_ELLIPSIS) != 0 ? StringTrimming.EllipsisCharacter : StringTrimming.None;
            RectangleF bounds = RectangleF.FromLTRB(r->left, r->top, r->right, r->bottom);
            // Clipped to the rectangle, as DrawText clips without DT_NOCLIP.
            Region clip = g.Clip;
            g.SetClip(bounds, System.Drawing.Drawing2D.CombineMode.Intersect);
            g.DrawString(text, Control.DefaultFont, brush, bounds, format);
            g.Clip = clip;
            return (int)Math.Ceiling(g.MeasureString(text, Control.DefaultFont, (int)bounds.Width, format).Height);
        }
    }
}
