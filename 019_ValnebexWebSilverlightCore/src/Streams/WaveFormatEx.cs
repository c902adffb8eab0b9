using System.Text;

namespace Valnebex.Web.Silverlight.Core.Streams
{
    /// <summary>
    /// The WAVEFORMATEX header of a PCM stream, handed to the media pipeline as codec private data.
    /// </summary>
    public class WaveFormatEx
    {
        public short FormatTag;
        public short Channels;
        public int SamplesPerSec;
        public int AvgBytesPerSec;
        public short BlockAlign;
        public short BitsPerSample;
        public short Size;
        public byte[] ext;

        /// <summary>
        /// The header as the structure lays it out (little-endian fields, then the extra bytes), in
        /// hexadecimal digits.
        /// </summary>
        public string ToHexString()
        {
            StringBuilder sb = new StringBuilder();
            AppendLittleEndian(sb, FormatTag, 2);
            AppendLittleEndian(sb, Channels, 2);
            AppendLittleEndian(sb, SamplesPerSec, 4);
            AppendLittleEndian(sb, AvgBytesPerSec, 4);
            AppendLittleEndian(sb, BlockAlign, 2);
            AppendLittleEndian(sb, BitsPerSample, 2);
            AppendLittleEndian(sb, Size, 2);
            if (ext != null)
            {
                foreach (byte b in ext)
                {
                    sb.Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }

        private static void AppendLittleEndian(StringBuilder sb, int value, int nBytes)
        {
            for (int i = 0; i < nBytes; i++)
            {
                sb.Append(((value >> (8 * i)) & 0xFF).ToString("X2"));
            }
        }
    }
}
