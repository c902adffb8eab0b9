using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Stand-in for the SDK's frames and its frame converter: a picture goes to a frame event as a native
/// s_QS_Frame in NativeArena memory, freed when the event returns. A camera's or playback's frame is a JPEG
/// (MJpeg); a converted frame is drawn at the converter's size (the picture's own where it gives none) and
/// encoded as its style asks: a bitmap file, YUV 4:2:0 planes (Y, then U, then V), else a JPEG.
/// </summary>
public static unsafe class QsFrame
{
    // Styles numbered as MqsConverterStyle, encodings as EncodingType.
    private const int StyleToBitmap = 2, StyleToYuv = 5;
    private const int EncodingUnknown = 0, EncodingMJpeg = 3;

    public delegate void ConvertedFrameEvent(s_QS_MoreInfoConvertToFrame* pMoreInfo);

    /// <summary>Hands the picture to send as a JPEG frame of the given time.</summary>
    public static void Send(Bitmap picture, s_QS_Time time, Action<IntPtr> send)
    {
        Send(Encode(picture, ImageFormat.Jpeg), EncodingMJpeg, time, send);
    }

    /// <summary>Hands the picture, converted as the converter asks, to the converted-frame event.</summary>
    public static void SendConverted(Bitmap picture, s_QS_ConvertToFrame converter, s_QS_Time time, ConvertedFrameEvent send)
    {
        int width = converter.nWidth == 0 ? picture.Width : (int)converter.nWidth;
        int height = converter.nHeight == 0 ? picture.Height : (int)converter.nHeight;
        using (var sized = new Bitmap(picture, width, height))
        {
            byte[] data = converter.eStyle == StyleToBitmap ? Encode(sized, ImageFormat.Bmp)
                : converter.eStyle == StyleToYuv ? Yuv420(sized) : Encode(sized, ImageFormat.Jpeg);
            int encoding = converter.eStyle == StyleToBitmap || converter.eStyle == StyleToYuv ? EncodingUnknown : EncodingMJpeg;
            Send(data, encoding, time, hFrame =>
            {
                s_QS_MoreInfoConvertToFrame mi;
                mi.hFrame = (int)hFrame;
                send(&mi);
            });
        }
    }

    private static byte[] Encode(Bitmap picture, ImageFormat format)
    {
        using (var stream = new MemoryStream())
        {
            picture.Save(stream, format);
            return stream.ToArray();
        }
    }

    private static byte[] Yuv420(Bitmap picture)
    {
        int w = picture.Width, h = picture.Height, cw = (w + 1) / 2, ch = (h + 1) / 2;
        var data = new byte[w * h + 2 * cw * ch];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                Color c = picture.GetPixel(x, y);
                data[y * w + x] = (byte)((66 * c.R + 129 * c.G + 25 * c.B + 128 >> 8) + 16);
                if (x % 2 == 0 && y % 2 == 0)
                {
                    data[w * h + y / 2 * cw + x / 2] = (byte)((-38 * c.R - 74 * c.G + 112 * c.B + 128 >> 8) + 128);
                    data[w * h + cw * ch + y / 2 * cw + x / 2] = (byte)((112 * c.R - 94 * c.G - 18 * c.B + 128 >> 8) + 128);
                }
            }
        return data;
    }

    private static void Send(byte[] data, int encoding, s_QS_Time time, Action<IntPtr> send)
    {
        s_QS_Frame* frame = (s_QS_Frame*)NativeArena.Alloc(sizeof(s_QS_Frame));
        frame->pBuffer = (byte*)NativeArena.Alloc(data.Length);
        Marshal.Copy(data, 0, (IntPtr)frame->pBuffer, data.Length);
        frame->nBufferSize = (uint)data.Length;
        frame->eEncoding = encoding;
        frame->time = time;
        frame->isFullFrame = 1;
        send((IntPtr)frame);
        NativeArena.Free(frame->pBuffer);
        NativeArena.Free(frame);
    }
}
