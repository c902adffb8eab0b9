/*
 * Receives XML messages from a keypad over a TCP socket and turns each PTZ command into a request
 * to the host plus a keypress notice, and sends status replies back over the same socket. Each
 * call to HandleSocketReadEvent reads whatever is waiting, appends it to m_sXmlBuffer and lets
 * ParseRecievedData cut out every complete message, so a message split across reads is finished on
 * a later call. ParseXml checks the message type and records the Sequence and Vmc values, then
 * ParsePtzCommand maps the child elements to commands through SendPtzCallback. UpdateCurrentState
 * stores the monitor, rectangle and camera that PTZ requests target, then sends two replies that
 * echo the last Sequence. A zero-byte first read raises SocketDisconnected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public partial class KeypadTcpSocket : IDisposable {
    
    // Methods
    private void Cleanup() {
    }
    
    // Events
    public event EventHandler SocketConnected {
        // Synchronized accessors lock on this instance, so concurrent subscribe and unsubscribe
        // calls can't lose each other's changes to the combined delegate.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add {
            m_socketConnected = (EventHandler)Delegate.Combine(m_socketConnected, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            m_socketConnected = (EventHandler)Delegate.Remove(m_socketConnected, value);
        }
    }
    
    [SpecialName]
    protected void raise_SocketConnected(object value0, System.EventArgs value1) {
        EventHandler handler = null;
        // Copying the field to a local first means a handler removed on another thread after the
        // null check can't leave a null delegate to invoke.
        handler = m_socketConnected;
        if (handler != null) {
            handler(value0, value1);
        }
    }
    
    /// <summary>
    /// Raised by HandleSocketReadEvent when the first read of a call returns zero bytes, which
    /// Socket.Receive reports when the peer has closed the connection.
    /// </summary>
    public event EventHandler SocketDisconnected {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add {
            m_socketDisconnected = (EventHandler)Delegate.Combine(m_socketDisconnected, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            m_socketDisconnected = (EventHandler)Delegate.Remove(m_socketDisconnected, value);
        }
    }
    
    [SpecialName]
    protected void raise_SocketDisconnected(object value0, System.EventArgs value1) {
        EventHandler handler = null;
        // Same local-copy pattern as raise_SocketConnected, for the same reason.
        handler = m_socketDisconnected;
        if (handler != null) {
            handler(value0, value1);
        }
    }
    
    // Fields
    private System.EventHandler m_socketConnected;
    
    private System.EventHandler m_socketDisconnected;
    
    /// <summary>
    /// One socket serves both directions: HandleSocketReadEvent reads from it and both status
    /// senders write to it; reading returns at once while it is null.
    /// </summary>
    private Socket m_keypadSocket;
    
    /// <summary>
    /// Latched by HandleInitializeReply: once true it stays true.
    /// </summary>
    private bool m_bRecievedInitReply;
    
    private int m_nID;
    
    private string m_sIP;
    
    /// <summary>
    /// Sequence attribute from the latest PtzCommand that carried one, starting at 0; every
    /// CurrentStatus reply echoes it.
    /// </summary>
    private int m_nLastSequence;
    
    private IKeypadTcpListsnerCallbacks m_keypadTcpListsnerCallbacks;
    
    /// <summary>
    /// Text received but not yet consumed, holding any partial message until its end tag arrives in
    /// a later read.
    /// </summary>
    private string m_sXmlBuffer;
    
    /// <summary>
    /// m_nMonitor and m_nRectangle address every PTZ request in SendPtzCallback; all three values
    /// feed SendStatusUpdate, the monitor only when m_bVmc is true.
    /// </summary>
    private uint m_nMonitor;
    
    private uint m_nRectangle;
    
    private uint m_nCamera;
    
    /// <summary>
    /// Chooses Local or Matrix in the display-mode reply.
    /// </summary>
    private bool m_bIsLocalDisplayMode;
    
    /// <summary>
    /// Set from the Vmc attribute of incoming messages; keeps its last value when a message omits
    /// it.
    /// </summary>
    private bool m_bVmc;
    
    // Properties
    public Socket Socket {
        get {
             Socket socket = m_keypadSocket;
             return socket;
        }
        set {
            m_keypadSocket = value;
        }
    }
    
    public int ID {
        get {
             return m_nID;
        }
        set {
            m_nID = value;
        }
    }
    
    /// <summary>
    /// Included in the disconnect log and passed with every keypress notice so the host knows which
    /// keypad acted.
    /// </summary>
    public string IP {
        get {
             string str = m_sIP;
             return str;
        }
        set {
            m_sIP = value;
        }
    }
    
    /// <summary>
    /// The callbacks object receives both PTZ requests and keypress notices; the buffer starts
    /// empty so the first read appends to a valid string.
    /// </summary>
    public KeypadTcpSocket(IKeypadTcpListsnerCallbacks keypadTcpListsnerCallbacks) {
        m_keypadTcpListsnerCallbacks = keypadTcpListsnerCallbacks;
        m_sXmlBuffer = string.Empty;
    }
    
    // Initialization
    protected virtual void Dispose(bool disposing) {
        if (disposing) {
            Cleanup();
        }
    }
    
    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    
    // Member Functions
    
    unsafe public void HandleSocketReadEvent() {
        string s;
        Exception readException;
        byte[] buffer = null;
        readException = null;
        s = null;
        int nReceived;
        bool bFirst = true;
        // Without a socket the method returns quietly and raises no event.
        if (m_keypadSocket == null) {
            return;
        }
        // Data is read in 2048-byte chunks; a longer burst is taken over several loop passes, each
        // appended to the buffer and parsed before the next read.
        buffer = new byte[2048];
        do {
            try {
                // On a blocking socket this waits until at least one byte arrives or the peer
                // closes.
                nReceived = m_keypadSocket.Receive(buffer);
            }
            catch (Exception ex) {
                readException = ex;
                Module1.ODS_BASIC(1u, String.Concat(String.Concat("KeypadTcpSocket::HandleSocketReadEvent: Read data from the socket threw - ", readException.Message), "\n"), 0, 0, 0, null);
                // The error is logged and rethrown as a new Exception with the same message, so
                // the caller sees the failure; text appended in earlier passes stays in
                // m_sXmlBuffer.
                throw new Exception(readException.Message);
            }
            // Only a zero-byte first read counts as a disconnect; later passes run only after
            // Available reported waiting data. The event fires and the method returns without
            // parsing.
            if (nReceived <= 0 && bFirst) {
                Module1.ODS_BASIC(128u, String.Concat(String.Concat("KeypadTcpSocket::HandleSocketReadEvent: Socket disconnected - ", IP), "\n"), 0, 0, 0, null);
                this.raise_SocketDisconnected(this, new EventArgs());
                return;
            }
            bFirst = false;
            // Exactly nReceived bytes are decoded; the rest of the 2048-byte buffer, which may
            // hold stale data from an earlier pass, is ignored.
            s = Encoding.Default.GetString(buffer, 0, nReceived);
            Module1.ODS_BASIC(32u, String.Concat(String.Concat(String.Concat(String.Concat("KeypadTcpSocket::HandleSocketReadEvent: Received - ", s), " - Length: "), s.Length), "\n"), 0, 0, 0, null);
            m_sXmlBuffer = String.Concat(m_sXmlBuffer, s);
            // Parsing after each chunk consumes every message completed so far, while an
            // unfinished one waits in the buffer.
            ParseRecievedData();
        } while (m_keypadSocket != null && m_keypadSocket.Available > 0);
    }
    
    /// <summary>
    /// A result is stored only while no success has been recorded, so true followed by false leaves
    /// the flag true, and false followed by true sets it.
    /// </summary>
    public void HandleInitializeReply(bool bSuccess) {
        if (!m_bRecievedInitReply) {
            m_bRecievedInitReply = bSuccess;
        }
    }
    
    unsafe private void ParseRecievedData() {
        int nIndex;
        string sNextXml;
        string sEndTag = null;
        Exception parseEx;
        string sStartTag = null;
        sNextXml = null;
        parseEx = null;
        // Both tags come from the same element name; messages are found by the end tag alone, and
        // the start tag is used only to trim leading text.
        sEndTag = String.Format("</{0}>", "Control_Lorravel");
        sStartTag = String.Format("<{0}>", "Control_Lorravel");
        // Split buffer up into individual messages
        nIndex = m_sXmlBuffer.IndexOf(sEndTag);
        // Each pass cuts off one message ending in the end tag. Example: if the buffer holds 3
        // stray characters, one full message and half of another, the first pass takes the stray
        // characters plus the full message, and the next search finds no end tag, so the half
        // message stays buffered.
        while (nIndex != -1) {
            int nEndIndex = nIndex + sEndTag.Length;
            sNextXml = m_sXmlBuffer.Substring(0, nIndex + sEndTag.Length);
            // The message leaves the buffer before it is parsed, so one that fails to parse is
            // dropped rather than retried on every read.
            m_sXmlBuffer = m_sXmlBuffer.Remove(0, nEndIndex);
            // nIndex is reused for the start tag's position inside the cut message; if the start
            // tag is already first (0) or absent (-1), the text is parsed unchanged.
            nIndex = sNextXml.IndexOf(sStartTag);
            if (nIndex > 0) {
                // remove any garbage before start tag
                sNextXml = sNextXml.Remove(0, nIndex);
            }
            // A parse failure is logged and the loop moves on to the next buffered message.
            try {
                ParseXml(sNextXml);
            }
            catch (Exception ex) {
                parseEx = ex;
                Module1.ODS_BASIC(1u, String.Concat(String.Concat("KeypadTcpSocket::ParseRecievedData: Failed to parse xml - exception is - ", parseEx.Message), "\n"), 0, 0, 0, null);
            }
            // Searches the shortened buffer again; the loop ends once no end tag is left.
            nIndex = m_sXmlBuffer.IndexOf(sEndTag);
        }
    }
    
    /// <summary>
    /// Handles one Control_Lorravel message. Its child element names the message type and carries the
    /// keypad's Sequence number (echoed in status updates) and its Vmc flag (status then names the monitor).
    /// </summary>
    unsafe private void ParseXml(string sXml) {
        // Malformed text throws an XmlException here, which ParseRecievedData catches and logs.
        XmlDocument document = new XmlDocument();
        document.LoadXml(sXml);
        // Only the root's first child is examined; if it isn't an element, such as a comment, or
        // isn't named PtzCommand, the message is logged as unknown and ignored.
        XmlElement messageNode = document.DocumentElement.FirstChild as XmlElement;
        if (messageNode == null || messageNode.Name != "PtzCommand") {
            Module1.ODS_BASIC(1u, String.Concat("KeypadTcpSocket::ParseXml: Unknown message - ", sXml, "\n"), 0, 0, 0, null);
            return;
        }
        // A missing Sequence keeps the previous value; non-numeric text throws, and the command is
        // skipped.
        if (messageNode.HasAttribute("Sequence")) {
            m_nLastSequence = Convert.ToInt32(messageNode.GetAttribute("Sequence"));
        }
        if (messageNode.HasAttribute("Vmc")) {
            // XmlConvert.ToBoolean accepts true, false, 1 or 0; any other text throws, and the
            // command is skipped.
            m_bVmc = XmlConvert.ToBoolean(messageNode.GetAttribute("Vmc"));
        }
        // The element is passed as its own XML text, so in ParsePtzCommand it becomes the document
        // element and its children are selected directly by name.
        ParsePtzCommand(messageNode.OuterXml);
    }
    
    /// <summary>
    /// Keeps the host's current monitor, rectangle and camera (the target of PTZ requests) and sends them
    /// and the display mode to the keypad.
    /// </summary>
    public void UpdateCurrentState(uint nMonitor, uint nRectangle, uint nCamera, bool bIsLocalMonitorMode) {
        m_nMonitor = nMonitor;
        m_nRectangle = nRectangle;
        m_nCamera = nCamera;
        m_bIsLocalDisplayMode = bIsLocalMonitorMode;
        // Two separate replies go out, status first, then display mode, each echoing
        // m_nLastSequence; each catches its own send failure, so one failing doesn't stop the
        // other.
        SendStatusUpdate();
        SendDisplayModeStatusUpdate();
    }
    
    /// <summary>
    /// Decodes a PtzCommand element into at most one movement request chosen in priority order,
    /// then one request for each preset, focus, iris, auxiliary, auto-iris, lens-speed and stop
    /// child present. Every request is followed by a keypress text for the same keypad IP.
    /// </summary>
    unsafe void ParsePtzCommand(string sXml) {
        uint nPanSpeed = 0;
        uint nTiltSpeed = 0;
        XmlDocument document;
        bool bPanLeft;
        bool bPanRight;
        bool bTiltUp;
        bool bTiltDown;
        bool bZoomIn;
        bool bZoomOut;
        XmlNode panNode = null;
        XmlNode tiltNode = null;
        XmlNode zoomNode = null;
        XmlNode directionNode = null;
        XmlNode setPresetNode;
        XmlNode callPresetNode;
        XmlNode focusNode;
        XmlNode irisNode;
        XmlNode auxiliaryNode;
        XmlNode autoIrisNode = null;
        XmlNode lensSpeedNode;
        XmlNode stopNode;
        document = null;
        bPanLeft = false;
        bPanRight = false;
        bTiltUp = false;
        bTiltDown = false;
        bZoomIn = false;
        bZoomOut = false;
        bool bIsAutoPan = false;
        document = new XmlDocument();
        document.LoadXml(sXml);
        panNode = document.DocumentElement.SelectSingleNode("Pan");
        tiltNode = document.DocumentElement.SelectSingleNode("Tilt");
        zoomNode = document.DocumentElement.SelectSingleNode("Zoom");
        if (panNode != null) {
            // Pan must have exactly two child nodes; any other count logs and returns before any
            // request is made, so presets, stop and other children in the same message are ignored
            // too.
            if (panNode.ChildNodes.Count != 2) {
                Module1.ODS_BASIC(1u, String.Concat(String.Concat("KeypadTcpSocket::ParsePtzCommand: Malformed pan command - ", panNode.OuterXml), "\n"), 0, 0, 0, null);
                return;
            }
            directionNode = panNode.SelectSingleNode("Direction");
            // A direction other than Left or Right sets neither flag, so the speed is parsed but
            // no pan branch runs. A missing Direction or PanSpeed child throws, and
            // ParseRecievedData logs it.
            if (directionNode.InnerText == "Left")
                bPanLeft = true;
            else if (directionNode.InnerText == "Right")
                bPanRight = true;
            XmlNode panSpeedNode = panNode.SelectSingleNode("PanSpeed");
            // The number is cast to byte before scaling, so only 0 to 255 reaches
            // SpeedToSpeedPercent; for example, 40 becomes 20 percent.
            nPanSpeed = SpeedToSpeedPercent((byte)(Convert.ToUInt32(panSpeedNode.InnerText)));
        }
        if (tiltNode != null) {
            // Tilt follows the same two-child rule as pan, with Up or Down and a TiltSpeed child.
            if (tiltNode.ChildNodes.Count != 2) {
                Module1.ODS_BASIC(1u, String.Concat(String.Concat("KeypadTcpSocket::ParsePtzCommand: Malformed tilt command - ", tiltNode.OuterXml), "\n"), 0, 0, 0, null);
                return;
            }
            directionNode = tiltNode.SelectSingleNode("Direction");
            if (directionNode.InnerText == "Up")
                bTiltUp = true;
            else if (directionNode.InnerText == "Down")
                bTiltDown = true;
            XmlNode tiltSpeedNode = tiltNode.SelectSingleNode("TiltSpeed");
            nTiltSpeed = SpeedToSpeedPercent((byte)(Convert.ToUInt32(tiltSpeedNode.InnerText)));
        }
        XmlNode autoPanNode = document.DocumentElement.SelectSingleNode("AutoPan");
        // AutoPan only has to be present; its content is not read.
        if (autoPanNode != null) {
            bIsAutoPan = true;
        }
        if (zoomNode != null) {
            // Zoom carries its direction as plain text, In or Out, and has no speed.
            if (zoomNode.InnerText == "In")
                bZoomIn = true;
            else if (zoomNode.InnerText == "Out")
                bZoomOut = true;
        }
        // Auto pan outranks every other movement. With a pan direction, left and right both send
        // PAN_LEFT_SPEED with the pan speed; without one, a plain AUTO_PAN with no speed is sent.
        if (bIsAutoPan) {
            if (bPanLeft || bPanRight) {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT_SPEED, nPanSpeed, 0);
                // The keypress text names the action just requested, for the host to show or log
                // against this keypad's IP.
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "Auto Pan Speed");
            }
            else {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_AUTO_PAN, 0, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "Auto Pan");
            }
        }
        else if (bPanLeft) {
            
            // Pan with tilt uses combined commands carrying pan speed then tilt speed, and a zoom
            // flag picks the three-axis variant; pan with zoom only passes 0 as the second
            // parameter.
            if (bTiltUp) {
                if (bZoomIn) {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_TILT_ZOOM_LEFT_UP_IN, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanLeft - TiltUp - ZoomIn");
                }
                else if (bZoomOut) {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_TILT_ZOOM_LEFT_UP_OUT, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanLeft - TiltUp - ZoomOut");
                }
                else {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT_TILT_UP, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanLeft - TiltUp");
                }
            }
            else if (bTiltDown) {
                if (bZoomIn) {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_TILT_ZOOM_LEFT_DOWN_IN, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanLeft - TiltDown - ZoomIn");
                }
                else if (bZoomOut) {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_TILT_ZOOM_LEFT_DOWN_OUT, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanLeft - TiltDown - ZoomOut");
                }
                else {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT_TILT_DOWN, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanLeft - TiltDown");
                }
            }
            else if (bZoomIn) {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT_ZOOM_IN, nPanSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanLeft - ZoomIn");
            }
            else if (bZoomOut) {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT_ZOOM_OUT, nPanSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanLeft - ZoomOut");
            }
            else {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT, nPanSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanLeft");
            }
        }
        else if (bPanRight) {
            // Mirrors the left-pan branch for a right pan, with the same parameter order.
            if (bTiltUp) {
                if (bZoomIn) {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_TILT_ZOOM_RIGHT_UP_IN, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanRight - TiltUp - ZoomIn");
                }
                else if (bZoomOut) {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_TILT_ZOOM_RIGHT_UP_OUT, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanRight - TiltUp - ZoomOut");
                }
                else {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT_TILT_UP, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanRight - TiltUp");
                }
            }
            else if (bTiltDown) {
                if (bZoomIn) {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_TILT_ZOOM_RIGHT_DOWN_IN, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanRight - TiltDown - ZoomIn");
                }
                else if (bZoomOut) {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_TILT_ZOOM_RIGHT_DOWN_OUT, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanRight - TiltDown - ZoomOut");
                }
                else {
                    SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT_TILT_DOWN, nPanSpeed, nTiltSpeed);
                    m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanRight - TiltDown");
                }
            }
            else if (bZoomIn) {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT_ZOOM_IN, nPanSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanRight - ZoomIn");
            }
            else if (bZoomOut) {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT_ZOOM_OUT, nPanSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanRight - ZoomOut");
            }
            else {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT, nPanSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "PanRight");
            }
        }
        else if (bTiltUp) {
            // Tilt without pan passes the tilt speed as the first parameter, since there is no pan
            // speed to lead.
            if (bZoomIn) {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_TILT_ZOOM_UP_IN, nTiltSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "TiltUp - ZoomIn");
            }
            else if (bZoomOut) {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_TILT_ZOOM_UP_OUT, nTiltSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "TiltUp - ZoomOut");
            }
            else {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_TILT_UP, nTiltSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "TiltUp");
            }
        }
        else if (bTiltDown) {
            if (bZoomIn) {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_TILT_ZOOM_DOWN_IN, nTiltSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "TiltDown - ZoomIn");
            }
            else if (bZoomOut) {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_TILT_ZOOM_DOWN_OUT, nTiltSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "TiltDown - ZoomOut");
            }
            else {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_TILT_DOWN, nTiltSpeed, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "TiltDown");
            }
        }
        else if (bZoomIn) {
            // Zoom alone carries no speed, so both parameters are 0.
            SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_ZOOM_IN, 0, 0);
            m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "ZoomIn");
        }
        else if (bZoomOut) {
            SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_ZOOM_OUT, 0, 0);
            m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "ZoomOut");
        }
        // From here each child is handled on its own, so one message can request a move, a preset
        // call and a stop together; requests go out in this fixed order.
        setPresetNode = document.DocumentElement.SelectSingleNode("SetPreset");
        if (setPresetNode != null) {
            // The preset number is passed unscaled as the first parameter; non-numeric text
            // throws, so later children of the message are skipped while requests already sent
            // stand.
            SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_SET_PRESET, Convert.ToUInt32(setPresetNode.InnerText), 0);
            m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, String.Format("Set Preset: {0}", setPresetNode.InnerText));
        }
        callPresetNode = document.DocumentElement.SelectSingleNode("CallPreset");
        if (callPresetNode != null) {
            SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_CALL_PRESET, Convert.ToUInt32(callPresetNode.InnerText), 0);
            m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, String.Format("Call Preset: {0}", callPresetNode.InnerText));
        }
        focusNode = document.DocumentElement.SelectSingleNode("Focus");
        if (focusNode != null) {
            // Any text other than Near or Far sends nothing.
            if (focusNode.InnerText == "Near") {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_FOCUS_NEAR, 0, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "Focus Near");
            }
            else if (focusNode.InnerText == "Far") {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_FOCUS_FAR, 0, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "Focus Far");
            }
        }
        irisNode = document.DocumentElement.SelectSingleNode("Iris");
        if (irisNode != null) {
            // Any text other than Open or Close sends nothing.
            if (irisNode.InnerText == "Open") {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_IRIS_OPEN, 0, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "Open Iris");
            }
            else if (irisNode.InnerText == "Close") {
                SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_IRIS_CLOSE, 0, 0);
                m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "Close Iris");
            }
        }
        auxiliaryNode = document.DocumentElement.SelectSingleNode("Auxiliary");
        if (auxiliaryNode != null) {
            // The auxiliary number is passed unscaled, with the same throw-on-text rule as
            // presets.
            SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_CALL_AUXILIARY, Convert.ToUInt32(auxiliaryNode.InnerText), 0);
            m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, String.Format("Call Aux: {0}", auxiliaryNode.InnerText));
        }
        autoIrisNode = document.DocumentElement.SelectSingleNode("AutoIris");
        if (autoIrisNode != null) {
            SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_AUTO_IRIS, 0, 0);
            m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "Auto Iris");
        }

        lensSpeedNode = document.DocumentElement.SelectSingleNode("LensSpeed");
        if (lensSpeedNode != null) {
            // LensSpeed's content is not read; the request carries 0 for both parameters.
            SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_LENS_SPEED, 0, 0);
            m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "Lens Speed");
        }

        stopNode = document.DocumentElement.SelectSingleNode("Stop");
        if (stopNode != null) {
            // Stop is checked last, so in a message holding both a move and Stop, the stop request
            // is the final one sent.
            SendPtzCallback(e_QS_PtzCommand.PTZ_COMMAND_STOP, 0, 0);
            m_keypadTcpListsnerCallbacks.SendCommandKeypress(IP, "Stop All");
        }
    }
    
    /// <summary>
    /// Builds one reply: an empty root element gains a CurrentStatus child with the last Sequence,
    /// an optional Monitor, then Camera and Rectangle, and the whole document goes out in a single
    /// Send call.
    /// </summary>
    unsafe private void SendStatusUpdate() {
        XmlDocument document;
        XmlNode lorravelNode;
        XmlNode monitorNode;
        XmlNode cameraNode;
        XmlNode rectangleNode;
        XmlAttribute seqAttr;
        Exception sendException;
        byte[] buffer;
        XmlNode controlNode;
        string sResponse = null;
        
        document = null;
        controlNode = null;
        lorravelNode = null;
        seqAttr = null;
        monitorNode = null;
        cameraNode = null;
        rectangleNode = null;
        buffer = null;
        sendException = null;
        
        sResponse = String.Format("<{0}/>", "Lorravel_Control");

        document = new XmlDocument();
        document.LoadXml(sResponse);
        
        controlNode = document.DocumentElement;
        lorravelNode = document.CreateElement("CurrentStatus");
        seqAttr = document.CreateAttribute("Sequence");
        seqAttr.InnerText = m_nLastSequence.ToString();
        lorravelNode.Attributes.Append(seqAttr);
        
        // Monitor is included only when the latest message had Vmc true.
        if (m_bVmc) {
            monitorNode = document.CreateElement("Monitor");
            monitorNode.InnerText = m_nMonitor.ToString();
            lorravelNode.AppendChild(monitorNode);
        }
        
        cameraNode = document.CreateElement("Camera");
        cameraNode.InnerText = m_nCamera.ToString();
        lorravelNode.AppendChild(cameraNode);
        
        rectangleNode = document.CreateElement("Rectangle");
        rectangleNode.InnerText = m_nRectangle.ToString();
        lorravelNode.AppendChild(rectangleNode);
        
        controlNode.AppendChild(lorravelNode);
        // Encoding.Default matches the encoding HandleSocketReadEvent uses to decode incoming
        // data.
        buffer = Encoding.Default.GetBytes(document.InnerXml);
        try {
            // Send failures, including a null Socket, are logged and not rethrown, unlike read
            // failures.
            Socket.Send(buffer);
        }
        catch (Exception ex) {
            sendException = ex;
            Module1.ODS_BASIC(1u, String.Concat(String.Concat("KeypadTcpSocket::SendStatusUpdate: Socket->Send threw - ", sendException.Message), "\n"), 0, 0, 0, null);
        }
    }
    
    /// <summary>
    /// Uses the same envelope and Sequence attribute as SendStatusUpdate, with a single DisplayMode
    /// child instead of the position values.
    /// </summary>
    unsafe private void SendDisplayModeStatusUpdate() {
        XmlDocument document;
        XmlNode lorravelNode;
        XmlAttribute seqAttr;
        Exception sendException;
        byte[] buffer;
        XmlNode controlNode;
        XmlNode displayModeNode;
        string sResponse = null;
        
        document = null;
        controlNode = null;
        lorravelNode = null;
        seqAttr = null;
        displayModeNode = null;
        buffer = null;
        sendException = null;
        
        sResponse = String.Format("<{0}/>", "Lorravel_Control");
        document = new XmlDocument();
        document.LoadXml(sResponse);
        
        controlNode = document.DocumentElement;
        lorravelNode = document.CreateElement("CurrentStatus");
        seqAttr = document.CreateAttribute("Sequence");
        seqAttr.InnerText = m_nLastSequence.ToString();
        lorravelNode.Attributes.Append(seqAttr);
        
        displayModeNode = document.CreateElement("DisplayMode");
        // Local when the host reports local monitor mode, otherwise Matrix.
        if (m_bIsLocalDisplayMode) {
            displayModeNode.InnerText = "Local";
        }
        else {
            displayModeNode.InnerText = "Matrix";
        }
            
        lorravelNode.AppendChild(displayModeNode);
        
        controlNode.AppendChild(lorravelNode);
        
        buffer = Encoding.Default.GetBytes(document.InnerXml);

        try {
            Socket.Send(buffer);
        }
        catch (Exception ex) {
            sendException = ex;
            Module1.ODS_BASIC(1u, String.Concat(String.Concat("KeypadTcpSocket::SendStatusUpdate: Socket->Send threw - ", sendException.Message), "\n"), 0, 0, 0, null);
        }
    }
    
    /// <summary>
    /// Routes a request to the stored monitor and rectangle; the camera isn't passed. Does nothing
    /// when no callbacks object was given.
    /// </summary>
    private void SendPtzCallback(e_QS_PtzCommand command, uint nParam1, uint nParam2) {
        if (m_keypadTcpListsnerCallbacks != null) {
            m_keypadTcpListsnerCallbacks.RequestPerformPtzAction(m_nMonitor, m_nRectangle, command, nParam1, nParam2);
        }
    }
    
    /// <summary>
    /// Maps a keypad speed byte to a percentage by halving it, clamping to 5 through 100 and
    /// truncating any fraction. Examples: 0 gives 5, 10 gives 5.0 and so 5, 31 gives 15.5 and so
    /// 15, 199 gives 99.5 and so 99, and 255 gives 127.5 and so 100.
    /// </summary>
    private uint SpeedToSpeedPercent(byte nLogicalSpeed) {
        uint uRetVal;
        float fRetValFloat;
        uint nMinSpeedPercent = 5;
        float fMaxLogicalSpeed = 2f;
        // Zero maps straight to the minimum, so the result is never 0.
        if (0 == nLogicalSpeed) {
            uRetVal = nMinSpeedPercent;
            return uRetVal;
        }
        fRetValFloat = (float)((double)nLogicalSpeed / (double)fMaxLogicalSpeed);
        // Both bounds are inclusive: exactly 100.0 returns 100, and exactly 5.0 returns the
        // minimum.
        if (100 <= fRetValFloat)
            uRetVal = 100;
        else if (nMinSpeedPercent >= fRetValFloat)
            uRetVal = nMinSpeedPercent;
        else
            uRetVal = (uint)((double)fRetValFloat);
        return uRetVal;
    }
}
