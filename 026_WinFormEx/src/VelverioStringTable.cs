using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Text;
using LorraVel.ManagedUtil;

namespace WinFormEx
{
    /// <summary>
    /// The library's strings, read by IDS_ name from the "WinFormEx.VelverioStringTable" resources
    /// embedded in this assembly, and the text helpers that go with them.
    /// </summary>
    public static class VelverioStringTable
    {
        private static readonly ResourceManager s_ResourceManager =
            new ResourceManager("WinFormEx.VelverioStringTable", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Returns null for a name the table does not hold.
        /// </summary>
        public static string LoadString(string strName)
        {
            return s_ResourceManager.GetString(strName);
        }

        public static string LoadMonitorModeName(MQS_MonitorMode eMode)
        {
            return LoadString("IDS_MONITOR_MODE_" + eMode.ToString());
        }

        /// <summary>
        /// Cuts the text and ends it with "..." so that it fits in nWidth pixels drawn in the font;
        /// text that fits comes back unchanged.
        /// </summary>
        public static string MakeShortString(string strText, Graphics g, Font font, int nWidth)
        {
            const string strDots = "...";

            if (string.IsNullOrEmpty(strText) || g.MeasureString(strText, font).Width <= nWidth)
                return strText;

            for (int nLength = strText.Length - 1; nLength > 0; nLength--)
            {
                string strShort = strText.Substring(0, nLength) + strDots;
                if (g.MeasureString(strShort, font).Width <= nWidth)
                    return strShort;
            }
            return strDots;
        }

        /// <summary>
        /// Copies the text into a native char buffer of nSize bytes in the ANSI code page, cut to
        /// nSize - 1 characters and ended with a 0.
        /// </summary>
        public static unsafe void ConvertToCharArray(string strText, sbyte* pBuffer, uint nSize)
        {
            if (pBuffer == null || nSize == 0)
                return;

            byte[] bytes = Encoding.Default.GetBytes(strText ?? string.Empty);
            int nCount = (int)Math.Min((uint)bytes.Length, nSize - 1);
            for (int i = 0; i < nCount; i++)
                pBuffer[i] = (sbyte)bytes[i];
            pBuffer[nCount] = 0;
        }
    }
}
