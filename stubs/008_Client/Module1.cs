/*
 * Imitates the driver's CRT, Winsock and dialog-item imports over managed code, where sockets,
 * events and dialog items are integers mapped to managed objects in locked dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

// Stand-ins for what the control driver imports from DLLs that are not here (its Module1 declares them
// partial): the C runtime's string and memory calls, Winsock over System.Net.Sockets (sockets and
// network events are numbered handles; error codes are Winsock's), the host dialog's items as numbered
// handles holding their text, and the SDK's tick count.
namespace Client
{
    internal unsafe partial class Module1
    {
        const int ERANGE = 34, WSAENOTSOCK = 10038;
        const uint WSA_WAIT_TIMEOUT = 258;

        // C runtime.
        internal static unsafe partial void* memset(void* p0, int p1, uint p2) { for (uint i = 0; i < p2; i++) ((byte*)p0)[i] = (byte)p1; return p0; }
        internal static unsafe partial void* memcpy(void* p0, void* p1, uint p2) { Buffer.MemoryCopy(p1, p0, p2, p2); return p0; }
        internal static unsafe partial uint strlen(sbyte* p0) { uint n = 0; while (p0[n] != 0) n++; return n; }
        internal static unsafe partial sbyte* aai(sbyte* p0, int p1)
        {
            for (; ; p0++)
            {
                if (*p0 == (sbyte)p1) return p0;
                if (*p0 == 0) return null;
            }
        }
        internal static unsafe partial int atoi(sbyte* p0)
        {
            int i = 0, sign = 1, value = 0;
            while (p0[i] == ' ' || p0[i] == '\t') i++;
            // Only spaces and tabs are skipped, unlike the CRT's atoi, which skips every isspace
            // character, including newlines.
            if (p0[i] == '-' || p0[i] == '+') sign = p0[i++] == '-' ? -1 : 1;
            while (p0[i] >= '0' && p0[i] <= '9') value = value * 10 + (p0[i++] - '0');
            return sign * value;
        }
        // The bounded copies fail with ERANGE and an empty destination when the text does not fit.
        internal static unsafe partial int strncpy_s(sbyte* p0, uint p1, sbyte* p2, uint p3)
        {
            uint n = Math.Min(strlen(p2), p3);
            if (n >= p1) { p0[0] = 0; return ERANGE; }
            memcpy(p0, p2, n);
            p0[n] = 0;
            return 0;
        }
        internal static unsafe partial int strcpy_s(sbyte* p0, uint p1, sbyte* p2) => strncpy_s(p0, p1, p2, uint.MaxValue);
        internal static unsafe partial int strcat_s(sbyte* p0, uint p1, sbyte* p2)
        {
            uint length = strlen(p0);
            if (length >= p1) { p0[0] = 0; return ERANGE; }
            int result = strcpy_s(p0 + length, p1 - length, p2);
            if (result != 0) p0[0] = 0;
            return result;
        }

        // Winsock.
        static readonly Dictionary<uint, Socket> s_sockets = new Dictionary<uint, Socket>();
        static readonly Dictionary<int, uint> s_eventSockets = new Dictionary<int, uint>();
        static uint s_nextSocket;
        static int s_nextEvent;
        [ThreadStatic] static int s_lastError;

        static int Fail(int error) { s_lastError = error; return SOCKET_ERROR; }
        static Socket Find(uint s) { lock (s_sockets) return s_sockets.TryGetValue(s, out Socket socket) ? socket : null; }

        internal static partial int WSAGetLastError() => s_lastError;
        internal static partial ushort htons(ushort p0) => (ushort)((p0 >> 8) | (p0 << 8));
        internal static partial uint socket(int p0, int p1, int p2)
        {
            // The address family, type and protocol are ignored: every socket is an IPv4 TCP
            // stream.
            lock (s_sockets) { s_sockets[++s_nextSocket] = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); return s_nextSocket; }
        }
        // sockaddr_in: family, port in network order, IPv4 address.
        internal static unsafe partial int connect(uint p0, sockaddr* p1, int p2)
        {
            Socket socket = Find(p0);
            if (socket == null) return Fail(WSAENOTSOCK);
            byte* address = (byte*)p1;
            try { socket.Connect(new IPEndPoint(new IPAddress(new[] { address[4], address[5], address[6], address[7] }), address[2] << 8 | address[3])); return 0; }
            catch (SocketException e) { return Fail((int)e.SocketErrorCode); }
        }
        internal static unsafe partial int send(uint p0, sbyte* p1, int p2, int p3)
        {
            Socket socket = Find(p0);
            if (socket == null) return Fail(WSAENOTSOCK);
            byte[] bytes = new byte[p2];
            for (int i = 0; i < p2; i++) bytes[i] = (byte)p1[i];
            try { return socket.Send(bytes); }
            catch (SocketException e) { return Fail((int)e.SocketErrorCode); }
        }
        // A socket given to WSAEventSelect does not block: without data recv fails with WSAEWOULDBLOCK.
        internal static unsafe partial int recv(uint p0, sbyte* p1, int p2, int p3)
        {
            Socket socket = Find(p0);
            if (socket == null) return Fail(WSAENOTSOCK);
            try
            {
                if (!socket.Poll(0, SelectMode.SelectRead)) return Fail(WSAEWOULDBLOCK);
                byte[] bytes = new byte[p2];
                int n = socket.Receive(bytes);
                for (int i = 0; i < n; i++) p1[i] = (sbyte)bytes[i];
                return n;
            }
            catch (SocketException e) { return Fail((int)e.SocketErrorCode); }
        }
        internal static partial int closesocket(uint p0)
        {
            Socket socket = Find(p0);
            if (socket == null) return Fail(WSAENOTSOCK);
            lock (s_sockets) s_sockets.Remove(p0);
            socket.Close();
            return 0;
        }
        internal static unsafe partial void* WSACreateEvent() { lock (s_eventSockets) return (void*)++s_nextEvent; }
        internal static unsafe partial int WSAEventSelect(uint p0, void* p1, int p2)
        {
            if (Find(p0) == null) return Fail(WSAENOTSOCK);
            lock (s_eventSockets) s_eventSockets[(int)p1] = p0;
            return 0;
        }
        internal static unsafe partial int WSAResetEvent(void* p0) => 1;
        internal static unsafe partial int WSACloseEvent(void* p0) { lock (s_eventSockets) return s_eventSockets.Remove((int)p0) ? 1 : 0; }
        // An event is signalled while its socket has data to read or has been closed by the other side.
        internal static unsafe partial uint WSAWaitForMultipleEvents(uint p0, void** p1, int p2, uint p3, int p4)
        {
            for (uint i = 0; i < p0; i++)
            {
                uint s;
                lock (s_eventSockets) if (!s_eventSockets.TryGetValue((int)p1[i], out s)) continue;
                Socket socket = Find(s);
                // Only a single event is waited on; with several events, each is polled once and
                // WSA_WAIT_TIMEOUT comes back at once. The wait all flag is ignored, and the
                // timeout is capped: WSA_INFINITE (0xFFFFFFFF ms) becomes int.MaxValue / 1000 =
                // 2147483 ms, times 1000 µs, about 36 minutes, rather than no limit.
                if (socket != null && socket.Poll(p0 == 1 ? (int)Math.Min(p3, int.MaxValue / 1000) * 1000 : 0, SelectMode.SelectRead)) return i;
            }
            return WSA_WAIT_TIMEOUT;
        }

        // The host dialog's items: each (window, item ID) is a numbered handle holding its text.
        static readonly Dictionary<long, int> s_dialogItems = new Dictionary<long, int>();
        static readonly Dictionary<int, string> s_windowTexts = new Dictionary<int, string>();

        internal static unsafe partial HWND__* GetDlgItem(HWND__* p0, int p1)
        {
            if (p0 == null) return null;
            lock (s_windowTexts)
            {
                long key = (long)(int)p0 << 32 | (uint)p1;
                if (!s_dialogItems.TryGetValue(key, out int item))
                {
                    // Any item ID gets a handle, even one the dialog lacks, where Win32's
                    // GetDlgItem returns null.
                    s_dialogItems[key] = item = 0x10000 + s_dialogItems.Count;
                    s_windowTexts[item] = "";
                }
                return (HWND__*)item;
            }
        }
        internal static unsafe partial int SetWindowTextA(HWND__* p0, sbyte* p1)
        {
            lock (s_windowTexts)
            {
                if (!s_windowTexts.ContainsKey((int)p0)) return 0;
                s_windowTexts[(int)p0] = new string(p1, 0, (int)strlen(p1), Encoding.Default);
                return 1;
            }
        }
        // What the host calls to read an item's text back.
        internal static int GetWindowTextA(HWND__* hWnd, sbyte* lpString, int nMaxCount)
        {
            string text;
            lock (s_windowTexts) if (nMaxCount <= 0 || !s_windowTexts.TryGetValue((int)hWnd, out text)) return 0;
            byte[] bytes = Encoding.Default.GetBytes(text);
            int n = Math.Min(bytes.Length, nMaxCount - 1);
            for (int i = 0; i < n; i++) lpString[i] = (sbyte)bytes[i];
            lpString[n] = 0;
            return n;
        }

        internal static partial ulong QSR_GetTickCount() => (uint)Environment.TickCount;
    }
}
