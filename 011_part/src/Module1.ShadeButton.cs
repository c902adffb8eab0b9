using System;

// The Cmx kit's shade-button painters that its C++ half held, over the MFC stand-in's CDC: the 3-D edge and the
// four corners. A corner is drawn around its corner point pt (the centre of a rounded corner) at nRadius, in the
// bright colour on the button's upper-left side and the dark colour on its lower-right side.
internal partial class Module1
{
	internal static unsafe void gos(CDC* pDC, tagRECT* pRect, uint colorHl, uint colorSh)
	{
		CDC.Draw3dRect(pDC, pRect, colorHl, colorSh);
	}

	// A quarter of the circle from fromDegrees (counter-clockwise, 0 pointing right); the half above the
	// 45-degree diagonal through pt is bright.
	static unsafe void DrawQuarterCircle(CDC* pDC, CPoint pt, int nRadius, int fromDegrees, uint crBright, uint crDark)
	{
		int steps = Math.Max(nRadius * 4, 1);
		for (int i = 0; i <= steps; i++)
		{
			double degrees = fromDegrees + 90.0 * i / steps, radians = degrees * Math.PI / 180;
			CDC.SetPixel(pDC, pt.x + (int)Math.Round(nRadius * Math.Cos(radians)), pt.y - (int)Math.Round(nRadius * Math.Sin(radians)),
				degrees >= 45 && degrees < 225 ? crBright : crDark);
		}
	}

	static unsafe void DrawLine(CDC* pDC, int x0, int y0, int x1, int y1, uint color)
	{
		for (int x = Math.Min(x0, x1); x <= Math.Max(x0, x1); x++)
			for (int y = Math.Min(y0, y1); y <= Math.Max(y0, y1); y++)
				CDC.SetPixel(pDC, x, y, color);
	}

	internal static unsafe void DrawCircleTopLeft(CDC* pDC, CPoint pt, int nRadius, uint crBright, uint crDark) { DrawQuarterCircle(pDC, pt, nRadius, 90, crBright, crDark); }
	internal static unsafe void DrawCircleTopRight(CDC* pDC, CPoint pt, int nRadius, uint crBright, uint crDark) { DrawQuarterCircle(pDC, pt, nRadius, 0, crBright, crDark); }
	internal static unsafe void DrawCircleBottomLeft(CDC* pDC, CPoint pt, int nRadius, uint crBright, uint crDark) { DrawQuarterCircle(pDC, pt, nRadius, 180, crBright, crDark); }
	internal static unsafe void DrawCircleBottomRight(CDC* pDC, CPoint pt, int nRadius, uint crBright, uint crDark) { DrawQuarterCircle(pDC, pt, nRadius, 270, crBright, crDark); }

	// A square corner: the two edges that meet nRadius away from pt, each in the colour of its side.
	internal static unsafe void DrawTopLeftEdge(CDC* pDC, CPoint pt, int nRadius, uint crBright, uint crDark)
	{
		DrawLine(pDC, pt.x - nRadius, pt.y - nRadius, pt.x, pt.y - nRadius, crBright);
		DrawLine(pDC, pt.x - nRadius, pt.y - nRadius, pt.x - nRadius, pt.y, crBright);
	}

	internal static unsafe void DrawTopRightEdge(CDC* pDC, CPoint pt, int nRadius, uint crBright, uint crDark)
	{
		DrawLine(pDC, pt.x, pt.y - nRadius, pt.x + nRadius, pt.y - nRadius, crBright);
		DrawLine(pDC, pt.x + nRadius, pt.y - nRadius, pt.x + nRadius, pt.y, crDark);
	}

	internal static unsafe void DrawBottomLeftEdge(CDC* pDC, CPoint pt, int nRadius, uint crBright, uint crDark)
	{
		DrawLine(pDC, pt.x - nRadius, pt.y, pt.x - nRadius, pt.y + nRadius, crBright);
		DrawLine(pDC, pt.x - nRadius, pt.y + nRadius, pt.x, pt.y + nRadius, crDark);
	}

	internal static unsafe void DrawBottomRightEdge(CDC* pDC, CPoint pt, int nRadius, uint crBright, uint crDark)
	{
		DrawLine(pDC, pt.x + nRadius, pt.y, pt.x + nRadius, pt.y + nRadius, crDark);
		DrawLine(pDC, pt.x, pt.y + nRadius, pt.x + nRadius, pt.y + nRadius, crDark);
	}
}
