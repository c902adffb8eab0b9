using System;
using System.Net;
using System.Runtime.InteropServices;

namespace Client
{
    internal partial class Module1
    {
        // Frames both ways: 0x7E, the header length (5), the data length, the command code, the header
        // checksum (the four bytes before it summed, 7 bits, as CheckReceivedFrame adds them), the data
        // and the data's checksum; Find0x7E finds a frame once all its bytes are in.
        const byte PlcHeaderLength = 5;
        // The PLC commands whose replies are dispatched: the PTZ speed and the start of monitoring.
        const int PlcSetSpeed = 3, PlcStartMonitoring = 6;
        const uint ReplyTimeoutMillis = 3000;
        const int AF_INET = 2, SOCK_STREAM = 1, IPPROTO_TCP = 6, FD_READ = 1, FD_CLOSE = 32, SOCKET_ERROR = -1, WSAEWOULDBLOCK = 10035;

        /// <summary>
        /// The driver's tick: connects to the controller named by the instance's parameters when a
        /// command is pending, reads and dispatches the controller's replies, sends the pending PLC
        /// command block, and gives up on a reply that takes longer than three seconds.
        /// </summary>
        internal unsafe static void HandleTimePassed(s_QSC_ControlInstance* pControl)
        {
            CPlcCommand* command = (CPlcCommand*)pControl->aCommand;
            if (pControl->hNetEvent == 0)
            {
                if (*(int*)command == 0 || !ConnectToController(pControl))
                    return;
            }
            ReadControllerReplies(pControl);
            if (pControl->hNetEvent == 0)
                return;
            if (pControl->nSentTick != 0)
            {
                if ((uint)QSR_GetTickCount() - pControl->nSentTick > ReplyTimeoutMillis)
                    FailCommand(pControl, "CONTROLLER DOES NOT ANSWER");
            }
            else if (*(int*)command != 0)
            {
                SendPlcCommand(pControl, command);
            }
        }

        unsafe static bool ConnectToController(s_QSC_ControlInstance* pControl)
        {
            sbyte* parameters = stackalloc sbyte[2 * 64];
            int count = 0;
            IPAddress address;
            if (!ParameterStringToParameterArray(pControl->szParameters, 2, 64u, parameters, &count) || count != 2
                || !IPAddress.TryParse(new string(parameters), out address) || address.GetAddressBytes().Length != 4)
            {
                FailCommand(pControl, "BAD PARAMETERS: " + new string(pControl->szParameters));
                return false;
            }
            int port = atoi(parameters + 64);
            // sockaddr_in: family, port in network order, IPv4 address.
            byte* sockaddrIn = stackalloc byte[16];
            memset(sockaddrIn, 0, 16u);
            *(ushort*)sockaddrIn = AF_INET;
            *(ushort*)(sockaddrIn + 2) = htons((ushort)port);
            Marshal.Copy(address.GetAddressBytes(), 0, (IntPtr)(sockaddrIn + 4), 4);

            uint socket = Module1.socket(AF_INET, SOCK_STREAM, IPPROTO_TCP);
            if (connect(socket, (sockaddr*)sockaddrIn, 16) != 0)
            {
                int error = WSAGetLastError();
                closesocket(socket);
                FailCommand(pControl, "NO CONTROLLER AT " + address + ":" + port + " (ERROR " + error + ")");
                return false;
            }
            void* netEvent = WSACreateEvent();
            WSAEventSelect(socket, netEvent, FD_READ | FD_CLOSE);
            pControl->hSocket = socket;
            pControl->hNetEvent = (int)netEvent;
            pControl->nReceived = 0;
            return true;
        }

        unsafe static void CloseControllerConnection(s_QSC_ControlInstance* pControl)
        {
            if (pControl->hNetEvent == 0)
                return;
            WSACloseEvent((void*)pControl->hNetEvent);
            closesocket(pControl->hSocket);
            pControl->hNetEvent = 0;
            pControl->nReceived = 0;
        }

        // Shows the text, ends the pending command with reply -1 and drops the connection.
        unsafe static void FailCommand(s_QSC_ControlInstance* pControl, string text)
        {
            WriteLastCommandText(pControl, text);
            CPlcCommand* command = (CPlcCommand*)pControl->aCommand;
            if (*(int*)command != 0)
            {
                *(int*)((nint)command + 8) = -1;
                QSC_ReleaseCommand(command);
            }
            pControl->nSentTick = 0;
            CloseControllerConnection(pControl);
        }

        unsafe static void WriteLastCommandText(s_QSC_ControlInstance* pControl, string text)
        {
            IntPtr ansi = Marshal.StringToHGlobalAnsi(text);
            WriteLastCommand(pControl, (sbyte*)ansi);
            Marshal.FreeHGlobal(ansi);
        }

        unsafe static void SendPlcCommand(s_QSC_ControlInstance* pControl, CPlcCommand* command)
        {
            byte* frame = stackalloc byte[PlcHeaderLength + 4 + 1];
            frame[0] = 126;
            frame[1] = PlcHeaderLength;
            frame[2] = 4;
            frame[3] = (byte)*(int*)command;
            frame[4] = (byte)((frame[0] + frame[1] + frame[2] + frame[3]) & 127);
            *(int*)(frame + PlcHeaderLength) = *(int*)((nint)command + 4);
            frame[PlcHeaderLength + 4] = (byte)((frame[5] + frame[6] + frame[7] + frame[8]) & 127);
            if (send(pControl->hSocket, (sbyte*)frame, PlcHeaderLength + 4 + 1, 0) != PlcHeaderLength + 4 + 1)
            {
                FailCommand(pControl, "SEND FAILED (ERROR " + WSAGetLastError() + ")");
                return;
            }
            // 0 stands for no reply awaited, so the tick count is kept odd.
            pControl->nSentTick = (uint)QSR_GetTickCount() | 1u;
        }

        unsafe static void ReadControllerReplies(s_QSC_ControlInstance* pControl)
        {
            void* netEvent = (void*)pControl->hNetEvent;
            if (WSAWaitForMultipleEvents(1u, &netEvent, 0, 0u, 0) != 0u)
                return;
            WSAResetEvent(netEvent);
            int received = recv(pControl->hSocket, (sbyte*)pControl->abReceived + pControl->nReceived, 256 - (int)pControl->nReceived, 0);
            if (received == 0 || (received == SOCKET_ERROR && WSAGetLastError() != WSAEWOULDBLOCK))
            {
                FailCommand(pControl, "CONTROLLER CLOSED THE CONNECTION");
                return;
            }
            if (received > 0)
                pControl->nReceived += (uint)received;

            byte* frame;
            while ((frame = Find0x7E(pControl->abReceived, pControl->nReceived)) != null)
            {
                uint length = 1u + frame[1] + frame[2];
                CheckReceivedFrame(pControl, frame, length);
                DispatchReply(pControl, frame);
                uint used = (uint)(frame + length - pControl->abReceived);
                pControl->nReceived -= used;
                for (uint i = 0; i < pControl->nReceived; i++)
                    pControl->abReceived[i] = pControl->abReceived[used + i];
            }
            // A full buffer that holds no frame is dropped.
            if (pControl->nReceived == 256u)
                pControl->nReceived = 0;
        }

        // The reply to the pending command: its data becomes the command's reply (no data: refused), a
        // start of monitoring is handed to the host, and the command shows in the dialog.
        unsafe static void DispatchReply(s_QSC_ControlInstance* pControl, byte* frame)
        {
            CPlcCommand* command = (CPlcCommand*)pControl->aCommand;
            int code = frame[3], dataLength = frame[2];
            byte* data = frame + frame[1];
            if (pControl->nSentTick == 0 || code != *(int*)command)
                return;
            int reply;
            string text;
            if (dataLength == 0)
            {
                reply = -1;
                text = "COMMAND " + code + " REFUSED";
            }
            else if (code == PlcStartMonitoring && dataLength >= 2)
            {
                QSC_CreateStartMonitoring(command, pControl, &pControl->sCommandFromControl, data[0], data[1]);
                reply = data[0] << 8 | data[1];
                text = "START MONITORING " + data[0] + "," + data[1];
            }
            else if (code == PlcSetSpeed)
            {
                reply = (int)CalcSpeedToSpeedPercent(data[0]);
                text = "SPEED " + reply + "%";
            }
            else
            {
                reply = 0;
                for (int i = Math.Min(dataLength, 4) - 1; i >= 0; i--)
                    reply = reply << 8 | data[i];
                text = "COMMAND " + code + ": " + reply;
            }
            WriteLastCommandText(pControl, text);
            *(int*)((nint)command + 8) = reply;
            pControl->nSentTick = 0;
            QSC_ReleaseCommand(command);
        }
    }
}
