/*
 * Accepts TCP connections from keypads on a background thread and tracks each one as a
 * KeypadTcpSocket in m_socketsList. Start opens the listener and launches ListeningThread. That
 * thread repeatedly polls the listener and all client sockets with Socket.Select, then either
 * accepts a new connection or passes a readable socket to its KeypadTcpSocket. Connects and
 * disconnects reach the host through SocketConnected and SocketDisconnected, which get the opaque
 * m_pControl pointer and an unmanaged ANSI copy of the IP that is freed once the handlers return.
 * Most walks over m_socketsList take its monitor with a 10-second TryEnter and log and give up on
 * timeout.
 */
using System;
using System.Security.Cryptography;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public partial class KeypadTcpListsner : IKeypadTcpListsnerCallbacks, IDisposable
{
    /// <summary>
    /// Holds 1 or 0 from the constructor's flag; SendCommandKeypress raises CommandKeypress only
    /// when it is nonzero.
    /// </summary>
    private int m_bDisplayKeypress;
    /// <summary>
    /// The listening loop reads this on each pass, so after Stop clears it the loop ends within
    /// about one 200 ms Select timeout.
    /// </summary>
    private bool m_bRunning = false;
    private TcpListener m_tcpListener = null;
    private Thread m_listeningThread = null;
    /// <summary>
    /// Incremented before each assignment, so the first accepted keypad gets ID 1;
    /// HandleActionCompleted matches these IDs against nMsgContextID.
    /// </summary>
    private uint m_nSocketId = 0;
    private AutoResetEvent m_syncEvent = null;
    private AutoResetEvent m_threadEvent = null;
    private List<KeypadTcpSocket> m_socketsList = null;
    /// <summary>
    /// Opaque host pointer passed unchanged as the first argument of every event this class raises.
    /// </summary>
    private unsafe void* m_pControl;
	//
	public event SocketChangedEventHandler SocketConnected;
	public event SocketChangedEventHandler SocketDisconnected;
	public event CommandKeypressEventHandler CommandKeypress;
	//
	public unsafe delegate void SocketChangedEventHandler(void *pControl, sbyte *pszSocketIP);
	public unsafe delegate void CommandKeypressEventHandler(void *pControl, sbyte *pszKeypress);
    //
    public virtual void RequestClearStatus()
    {
    }
    /// <summary>
    /// Empty virtual bodies; a derived class overrides them to act on the request.
    /// </summary>
    public virtual void RequestDisplayTextOnMonitor(uint nMonitorId, uint nQuadrant, string sText, uint nDuration)
    {
    }
    public virtual void RequestClearTextFromMonitor(uint nMonitorId, uint nQuadrant)
    {
    }
	unsafe public KeypadTcpListsner(void *pControl, [MarshalAs(UnmanagedType.U1)] bool bDisplayKeypress)
	{
		m_pControl = pControl;
		m_bDisplayKeypress = bDisplayKeypress ? 1 : 0;
		m_socketsList = new List<KeypadTcpSocket>();
		m_syncEvent = new AutoResetEvent(false);
		m_threadEvent = new AutoResetEvent(false);
	}
	/// <summary>
	/// Listens for keypads on the given local address and port (a setting of the host).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool Start(IPAddress localAddress, int nPort)
	{
		// Calling Start again while running does nothing and reports success.
		if (m_bRunning)
		{
			return true;
		}
		try
		{
			m_tcpListener = new TcpListener(localAddress, nPort);
			m_tcpListener.Start();
		}
		catch (Exception ex)
		{
			// m_bRunning stays false on failure, so Start can be called again.
			Module1.ODS_BASIC(1u, "KeypadTcpListsner::Start: Exception: " + ex.Message + "\n", 0, 0u, 0, 0);
			return false;
		}
		m_bRunning = true;
		m_listeningThread = new Thread(ListeningThread);
		m_listeningThread.IsBackground = true;
		m_listeningThread.Start();
		// The thread signals m_threadEvent once it runs.
		m_threadEvent.WaitOne(10000);
		return true;
	}
	public void Stop()
	{
		if (!m_bRunning)
		{
			return;
		}
		m_bRunning = false;
		// The thread signals m_syncEvent when it leaves its loop.
		m_syncEvent.WaitOne(10000);
		// Stopping the listener after the wait means that, in the normal case, the loop no longer
		// hands its socket to Select.
		m_tcpListener.Stop();
		if (!Monitor.TryEnter(m_socketsList, 10000))
		{
			Module1.ODS_BASIC(1u, "KeypadTcpListsner::Stop: Waited too much time to get lock for m_socketsList\n", 0, 0u, 0, 0);
			return;
		}
		// Iterates a snapshot because RemoveExistingSocket removes entries from the list; its own
		// TryEnter succeeds because monitors are reentrant on this thread.
		foreach (KeypadTcpSocket pKeypadTcpSocket in m_socketsList.ToArray())
		{
			RemoveExistingSocket(pKeypadTcpSocket.Socket);
		}
		Monitor.Exit(m_socketsList);
	}
	private void ListeningThread()
	{
		m_threadEvent.Set();
		while (m_bRunning)
		{
			// Rebuilt on every pass because Select removes the sockets that are not ready from the
			// list it is given.
			List<Socket> readList = new List<Socket>();
			readList.Add(m_tcpListener.Server);
			// If the lock cannot be had within 10 seconds, only the listener is polled on this
			// pass.
			if (Monitor.TryEnter(m_socketsList, 10000))
			{
				foreach (KeypadTcpSocket pKeypadTcpSocket in m_socketsList)
				{
					readList.Add(pKeypadTcpSocket.Socket);
				}
				Monitor.Exit(m_socketsList);
			}
			try
			{
				// The timeout is in microseconds: 200000 is 200 ms, which bounds how long a Stop
				// request goes unnoticed.
				Socket.Select(readList, null, null, 200000);
			}
			catch (Exception ex)
			{
				Module1.ODS_BASIC(1u, "KeypadTcpListsner::ListeningThread: Select threw - " + ex.Message + "\n", 0, 0u, 0, 0);
				// Skips dispatch; the loop then re-checks m_bRunning.
				continue;
			}
			// After Select, readList holds only ready sockets; a ready listener means a pending
			// connection.
			foreach (Socket pSocket in readList)
			{
				if (pSocket == m_tcpListener.Server)
				{
					AcceptNewSocket();
				}
				else
				{
					HandleSocketEvent(pSocket);
				}
			}
		}
		// Releases Stop, which waits on this event.
		m_syncEvent.Set();
	}
	/// <summary>
	/// Closes the keypad's connection, drops it from m_socketsList and raises SocketDisconnected with its IP.
	/// </summary>
	unsafe private void RemoveExistingSocket(Socket socket)
	{
		if (!Monitor.TryEnter(m_socketsList, 10000))
		{
			Module1.ODS_BASIC(1u, "KeypadTcpListsner::RemoveExistingSocket: Waited too much time to get lock for m_socketsList\n", 0, 0u, 0, 0);
			return;
		}
		KeypadTcpSocket pKeypadTcpSocket = FindKeypadTcpSocket(socket);
		if (pKeypadTcpSocket != null)
		{
			m_socketsList.Remove(pKeypadTcpSocket);
			// Unsubscribing first means any later SocketDisconnected from this object no longer
			// reaches OnSocketDisconnected.
			pKeypadTcpSocket.SocketDisconnected -= new EventHandler(OnSocketDisconnected);
			socket.Close();
			pKeypadTcpSocket.Dispose();
			// Reads the IP after Dispose, converts it to ANSI for the host handlers, and frees it
			// once they return.
			IntPtr pSocketIP = Marshal.StringToHGlobalAnsi(pKeypadTcpSocket.IP);
			SocketChangedEventHandler socketDisconnected = SocketDisconnected;
			if (socketDisconnected != null)
			{
				socketDisconnected(m_pControl, (sbyte*)pSocketIP.ToPointer());
			}
			Marshal.FreeHGlobal(pSocketIP);
		}
		Monitor.Exit(m_socketsList);
	}
	public virtual void RequestPerformPtzAction(uint nMonitorId, uint nRectangle, e_QS_PtzCommand ePtzCommand, uint nParam1, uint nParam2)
	{
	}
	unsafe public virtual void SendCommandKeypress(string sIP, string sCommand)
	{
		sbyte *pszDisplayString;
		if (m_bDisplayKeypress != 0)
		{
			string sDisplayString = null;
			DateTime dtNow = DateTime.Now;
			// "hh" is a 12-hour clock: command "F1" at 14:05:03.250 gives "02:05:03.250:F1".
			sDisplayString = String.Format("{0}:{1}", dtNow.ToString("hh:mm:ss.fff"), sCommand);
			IntPtr pDisplayString = Marshal.StringToHGlobalAnsi(sDisplayString);
			pszDisplayString = (sbyte*) (pDisplayString.ToPointer());
			CommandKeypressEventHandler commandKeypress = CommandKeypress;
			if (commandKeypress != null)
			{
				commandKeypress(m_pControl, pszDisplayString);
			}
			IntPtr p = new IntPtr(pszDisplayString);
			Marshal.FreeHGlobal(p);
		}
	}
	unsafe public void HandleActionCompleted(uint nMessageType, e_QS_RESULT CompletionCode, uint nMsgContextID)
	{
		if (!Monitor.TryEnter(m_socketsList, 10000))
		{
			Module1.ODS_BASIC(1u, "KeypadTcpListsner::HandleActionCompleted: Waited too much time to get lock for m_socketsList\n", 0, 0u, 0, 0);
			return;
		}
		//
		if (nMessageType == 13006u)
		{
			// Only message type 13006 is routed; the first keypad whose ID equals nMsgContextID
			// gets HandleInitializeReply, with true only for QS_AR_SUCCESS.
			foreach (KeypadTcpSocket pTempKeypadTcpSocket in m_socketsList)
			{
				if (pTempKeypadTcpSocket.ID == (int)nMsgContextID)
				{
					bool bSuccess;
					if (CompletionCode == e_QS_RESULT.QS_AR_SUCCESS)
					{
						bSuccess = true;
					}
					else
					{
						bSuccess = false;
					}
					pTempKeypadTcpSocket.HandleInitializeReply(bSuccess);
					break;
				}
			}
		}
		Monitor.Exit(m_socketsList);
	}
	unsafe public void UpdateCurrentState(uint nMonitor, uint nRectangle, uint nCamera, [MarshalAs(UnmanagedType.U1)] bool bIsLocalMonitorMode)
	{
		if (!Monitor.TryEnter(m_socketsList, 10000))
		{
			Module1.ODS_BASIC(1u, "KeypadTcpListsner::UpdateCurrentState: Waited too much time to get lock for m_socketsList\n", 0, 0u, 0, 0);
			return;
		}
		foreach (KeypadTcpSocket pTempKeypadTcpSocket in m_socketsList)
		{
			// Pushes the same state to every connected keypad while the lock is held.
			pTempKeypadTcpSocket.UpdateCurrentState(nMonitor, nRectangle, nCamera, bIsLocalMonitorMode);
		}
		Monitor.Exit(m_socketsList);
	}
	/// <summary>
	/// Linear search by socket reference that returns null when no keypad owns the socket.
	/// </summary>
	private KeypadTcpSocket FindKeypadTcpSocket(Socket socket)
	{
		foreach (KeypadTcpSocket pKeypadTcpSocket in m_socketsList)
		{
			if (pKeypadTcpSocket.Socket == socket)
			{
				return pKeypadTcpSocket;
			}
		}
		return null;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe private bool AcceptNewSocket()
	{
		if (!Monitor.TryEnter(m_socketsList, 10000))
		{
			Module1.ODS_BASIC(1u, "KeypadTcpListsner::AcceptNewSocket: Waited too much time to get lock for m_socketsList\n", 0, 0u, 0, 0);
			return false;
		}
		//
		KeypadTcpSocket pKeypadTcpSocket = null;
		Socket pClient = null;
		Exception pException = null;
		string sIP = string.Empty;
		try
		{
			pKeypadTcpSocket = null;
			pException = null;
			pClient = null;
			IPEndPoint pEndPoint = null;
			//
			pClient = m_tcpListener.AcceptSocket();
			sIP = string.Empty;
			pEndPoint = (IPEndPoint)pClient.RemoteEndPoint;
			sIP = pEndPoint.Address.ToString();
			Module1.ODS_BASIC(128u, "KeypadTcpListsner::AcceptNewSocket - Got new connection from - " + sIP + "\n", 0, 0u, 0, 0);
			//
			pClient.ReceiveBufferSize = 65535;
			pClient.SendTimeout = 2500;
			//
			pKeypadTcpSocket = new KeypadTcpSocket(this);
			pKeypadTcpSocket.Socket = pClient;
			m_nSocketId++;
			pKeypadTcpSocket.ID = ((int)(m_nSocketId));
			pKeypadTcpSocket.IP = sIP;
			pKeypadTcpSocket.SocketDisconnected += new EventHandler(OnSocketDisconnected);
			// Added under the lock, so the next loop pass includes the new socket in Select.
			m_socketsList.Add(pKeypadTcpSocket);
			//
			sbyte *pszSocketIP;
			IntPtr pSocketIP = Marshal.StringToHGlobalAnsi(sIP);
			pszSocketIP = (sbyte*) (pSocketIP.ToPointer());
			SocketChangedEventHandler socketConnected = SocketConnected;
			if (socketConnected != null)
			{
				socketConnected(m_pControl, pszSocketIP);
			}
			IntPtr p = new IntPtr(pszSocketIP);
			Marshal.FreeHGlobal(p);
			//
		}
		catch (Exception ex)
		{
			pException = ex;
			Module1.ODS_BASIC(1u, "KeypadTcpListsner::AcceptNewSocket: Exception: " + pException.Message + "\n", 0, 0u, 0, 0);
			// The lock is released on the error path as well as after the try block.
			Monitor.Exit(m_socketsList);
			return false;
		}
		//
		Monitor.Exit(m_socketsList);
		//
		return true;
	}
	unsafe private void HandleSocketEvent(Socket pSocket)
	{
		//
		KeypadTcpSocket pKeypadTcpSocket = null;
		string sMessage = null;
		Exception pException = null;
		pException = null;
		//
		pKeypadTcpSocket = null;
		// Returns null if the socket was already removed, and then nothing is done.
		pKeypadTcpSocket = FindKeypadTcpSocket(pSocket);
		try
		{
			if (pKeypadTcpSocket != null)
			{
				pKeypadTcpSocket.HandleSocketReadEvent();
			}
		}
		catch (Exception ex)
		{
			pException = ex;
			sMessage = pException.Message;
			Module1.ODS_BASIC(1u, "KeypadTcpListsner::HandleSocketEvent: HandleSocketReadEvent threw exception, force close connection\n", 0, 0u, 0, 0);
			// A read that throws closes the connection and raises SocketDisconnected through
			// RemoveExistingSocket.
			RemoveExistingSocket(pKeypadTcpSocket.Socket);
		}
	}
	unsafe private void OnSocketDisconnected(object sender, EventArgs e)
	{
		//
		KeypadTcpSocket pKeypadTcpSocket = null;
		IPEndPoint pEndPoint = null;
		string sIP = string.Empty;
		pKeypadTcpSocket = null;
		pEndPoint = null;
		sIP = string.Empty;
		// The sender must be a KeypadTcpSocket; it is the only object this handler is subscribed
		// to.
		pKeypadTcpSocket = (KeypadTcpSocket)(sender);
		Module1.ODS_BASIC(128u, "KeypadTcpListsner::OnSocketDisconnected - Got disconnection from - " + pKeypadTcpSocket.IP + "\n", 0, 0u, 0, 0);
		//
		pEndPoint = (IPEndPoint)pKeypadTcpSocket.Socket.LocalEndPoint;
		sIP = pEndPoint.Address.ToString();
		RemoveExistingSocket(pKeypadTcpSocket.Socket);
	}
	/// <summary>
	/// IDisposable_Dispose has an empty body, so disposing leaves the listener, thread and sockets
	/// as they are; shutting those down is Stop's job.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			IDisposable_Dispose();
		}
	}
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	private void IDisposable_Dispose()
	{
	}
}
