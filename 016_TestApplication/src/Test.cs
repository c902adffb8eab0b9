/*
 * Builds the test form. CreateFullTest creates the SessionContext, then stacks top to bottom: a
 * host text box, an SSL toggle beside it, a column of request controls, and a logout control.
 * While doing so it tracks the client size the controls need. LayoutTheControls then moves the
 * controls into a form and sizes the form. The session-ID hook disables the SSL toggle while a
 * session ID is set. Both entering a new host and clicking logout stop polling in every request
 * control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Net;

namespace TestApplication
{
    class Test
    {
        /// <summary>
        /// These are the pixel margins added to widths, to vertical gaps between controls, and to
        /// the final form size.
        /// </summary>
        const int width_extra = 10;
        const int height_extra = 10;

        protected Form m_Form;
        protected Control.ControlCollection m_Controls;
        protected WebRequestGuiControl<LoginRequest> m_Login;
        protected WebRequestGuiControl<LogoutRequest> m_Logout;
        protected TextBox m_textNucleusIP;
        protected ToolTip m_tooltipNucleusIP;
        protected CheckBox m_chkSecureConnection;
        protected IPHostEntry m_CurrentHost;
        /// <summary>
        /// These hold the client width and height needed so far, grown by each added control.
        /// </summary>
        protected int m_xSize, m_ySize;
        /// <summary>
        /// This is the top-left position where the next control is placed; only the Y value
        /// advances.
        /// </summary>
        protected int m_xCurrentTL, m_yCurrentTL;
        protected SessionContext m_SessionContext;

        public Size ControlLayoutSize
        {
            get { return new Size(m_xSize, m_ySize); }
        }
        public Test(Form form)
        {
            m_Form = form;
            m_Controls = m_Form.Controls;
        }
        public void Initialize()
        {
        }
        /// <summary>
        /// Requires CreateFullTest to have run first, because m_Logout is assigned there.
        /// </summary>
        public void Terminate()
        {
            Logout();
        }
        // special method to allow faster login !!
        protected void Login(string type,string username, string password)
        {
            // The order is type, username and password, matching the defaults CreateFullTest gives
            // the login control.
            string[] login_params = {type, username, password};
            m_Login.Request.SendRequest(login_params, null); // don't use GUI !!
        }
        protected void Logout()
        {
            m_Logout.Request.SendRequest(null, null);    // don't use GUI !!
        }
        protected object AddNucleusIPTextBox()
        {
            m_textNucleusIP = new TextBox();
            m_textNucleusIP.Location = new Point(m_xCurrentTL, m_yCurrentTL);
            m_textNucleusIP.Name = "textBox1";
            m_textNucleusIP.BackColor = Color.Black;
            m_textNucleusIP.ForeColor = Color.Red;
            m_textNucleusIP.Font = new Font(FontFamily.GenericMonospace, 11, FontStyle.Bold);
            if (m_SessionContext != null && m_SessionContext.NucleusIP != null)
                m_textNucleusIP.Text = (string)m_SessionContext.NucleusIP.Clone();
            m_textNucleusIP.Size = new System.Drawing.Size(150, 25);
            m_textNucleusIP.TabIndex = 3;
            m_textNucleusIP.KeyDown += new KeyEventHandler(txt_NucleusIPTextEntered);
            m_tooltipNucleusIP = new ToolTip();
            m_tooltipNucleusIP.ToolTipIcon = ToolTipIcon.Info;
            m_tooltipNucleusIP.InitialDelay = 10;
            m_tooltipNucleusIP.ReshowDelay = 500;
            m_tooltipNucleusIP.ShowAlways = true;
            m_tooltipNucleusIP.SetToolTip(m_textNucleusIP, "Press <enter> to modify host...");
            m_Controls.Add(m_textNucleusIP);
            // Example: starting at y=10 with a box 25 pixels high, the next control goes at
            // 10+25+20=55. The box's own height is then added once more, giving m_ySize=80; width
            // needs 150+10=160.
            m_xSize = Math.Max(m_xSize, m_textNucleusIP.Size.Width + width_extra);
            m_yCurrentTL += m_textNucleusIP.Size.Height + 2 * height_extra;
            m_ySize = m_yCurrentTL + m_textNucleusIP.Size.Height;
            return m_textNucleusIP;
        }
        protected void UpdateHostNameInCaption(string hostname)
        {
            // Writes the bell character to the console before updating the caption.
            Console.WriteLine("\u0007");
            string caption = String.Format("Valnebex Web Server Test Application   (will connect to server on {0})", hostname);
            TestConsole.Write(caption, TestConsole.StringType.eDefault);
            m_Form.Text = caption;
        }

        protected void txt_NucleusIPTextEntered(object sender, KeyEventArgs e)
        {
            if (sender is TextBox && e.KeyCode == Keys.Return)
            {
                m_tooltipNucleusIP.Show("Checking...", m_textNucleusIP, m_textNucleusIP.Location + m_textNucleusIP.Size);
                // Refresh paints the tooltip before the DNS lookup blocks the UI thread.
                m_Form.Refresh();
                try
                {
                    // Only Enter triggers this handler. GetHostEntry throws for a name it can't
                    // resolve, which sends control to the catch block.
                    IPHostEntry host = Dns.GetHostEntry(m_textNucleusIP.Text);
                    if (m_CurrentHost == null || !m_CurrentHost.Equals(host))
                    {
                        // Logout and the stopping of polling run while the context still holds the
                        // old host; the new text is stored afterwards.
                        Logout();
                        StopAllPollRequests(this);
                        if (m_SessionContext != null)
                            m_SessionContext.NucleusIP = (string)m_textNucleusIP.Text.Clone();
                        UpdateHostNameInCaption(host.HostName);
                    }
                }
                catch // illegal host IP !!
                {
                    string error = String.Format("Unknown host name <{0}> used!", m_textNucleusIP.Text);
                    // On failure the box reverts to the last stored host, so the text and
                    // NucleusIP stay in agreement.
                    if (m_SessionContext != null && m_SessionContext.NucleusIP != null)
                        m_textNucleusIP.Text = (string)m_SessionContext.NucleusIP.Clone();
                    TestConsole.Write(error, TestConsole.StringType.eError);
                    System.Windows.MessageBox.Show(error, "LorraVel WebServer Test application", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                }
                m_tooltipNucleusIP.Hide(m_textNucleusIP);
            }
        }
        protected object AddSecureConnectionCheckBox()
        {
            m_chkSecureConnection = new CheckBox();
            // Placed to the right of the widest control so far, on the text box's row. Requires
            // AddNucleusIPTextBox to have run first.
            m_chkSecureConnection.Location = new Point(m_xSize, m_textNucleusIP.Location.Y);
            m_chkSecureConnection.Appearance = Appearance.Button;
            m_chkSecureConnection.AutoSize = true;
            m_chkSecureConnection.BackColor = Color.Tomato;
            m_chkSecureConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, ((System.Drawing.FontStyle.Bold)),
                                               System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_chkSecureConnection.Name = "checkBox1";
            m_chkSecureConnection.Size = new Size(90, 27);
            m_chkSecureConnection.TabIndex = 4;
            m_chkSecureConnection.Text =  "Unsecure";
            m_chkSecureConnection.UseVisualStyleBackColor = false;
            m_chkSecureConnection.CheckedChanged += new EventHandler(chkBox_CheckedChanged);
            // Matches the unchecked initial state; m_SessionContext must already exist.
            m_SessionContext.SecureConnection = false;
            m_Controls.Add(m_chkSecureConnection);
            m_xSize += m_chkSecureConnection.Size.Width;
            return m_chkSecureConnection;
        }

        protected void chkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox chk = sender as CheckBox;
                if (chk.Checked)
                {
                    chk.Text = "Using SSL";
                    m_SessionContext.SecureConnection = true;
                    chk.BackColor = Color.LimeGreen;
                    chk.Refresh();
                    Console.WriteLine("\u0007");
                }
                else
                {
                    chk.Text = "Unsecure";
                    m_SessionContext.SecureConnection = false;
                    chk.BackColor = Color.Tomato;
                    chk.Refresh();
                    Console.WriteLine("\u0007");
                }
            }
        }
        public void SessionIDChangedCallBack(string sessionid)
        {
            if (m_chkSecureConnection == null) return;
            // A null session ID means no session, so the SSL choice may change again; any other
            // value locks it.
            if (sessionid == null)
                m_chkSecureConnection.Enabled = true; // allow change
            else
                m_chkSecureConnection.Enabled = false; // do not allow change
        }

        /// <summary>
        /// Places a request control at the cursor, gives it the shared context, and advances the
        /// cursor by its height plus a gap of twice height_extra.
        /// </summary>
        protected object Add<T>() where T: AbstractWebRequestGuiControl, new()
        {
            T item = new T();
            item.TLLocation = new Point(m_xCurrentTL, m_yCurrentTL);
            item.GlobalSessionContext = m_SessionContext;
            item.Initialize();
            m_Controls.Add(item);
            m_xSize = Math.Max(m_xSize, item.Size.Width + width_extra);
            m_yCurrentTL += item.Size.Height + 2 * height_extra;
            m_ySize = m_yCurrentTL + item.Size.Height;
            return item;
        }
        /// <summary>
        /// Same as Add&lt;T&gt;(), but it presets the request parameters and leaves only a single
        /// height_extra gap. Example: a 30-pixel control at y=55 moves the cursor to 95, not 105.
        /// </summary>
        protected object Add<T>(string[] url_params) where T : AbstractWebRequestGuiControl, new()
        {
            T item = new T();
            item.TLLocation = new Point(m_xCurrentTL, m_yCurrentTL);
            item.Params = url_params;
            item.GlobalSessionContext = m_SessionContext;
            item.Initialize();
            m_Controls.Add(item);
            m_xSize = Math.Max(m_xSize, item.Size.Width + width_extra);
            m_yCurrentTL += item.Size.Height + height_extra;
            m_ySize = m_yCurrentTL + item.Size.Height;
            return item;
        }
        public void CreateFullTest(string hostname)
        {
            m_SessionContext = new SessionContext();
            // A null hostname falls back to localhost.
            m_SessionContext.NucleusIP = hostname == null ? "localhost" : hostname;
            UpdateHostNameInCaption(m_SessionContext.NucleusIP);

            m_xCurrentTL = 10;
            m_yCurrentTL = 10;

            AddNucleusIPTextBox();
            AddSecureConnectionCheckBox();
            // The hook is set only after the checkbox exists, although SessionIDChangedCallBack
            // also returns early if it doesn't.
            m_SessionContext.SessionIDChangedHook = new SessionContext.SessionIDChangedDelegate(this.SessionIDChangedCallBack);
            // Login is prefilled with the parameters integration, admin and an empty password.
            m_Login = (WebRequestGuiControl<LoginRequest>)Add<WebRequestGuiControl<LoginRequest>>(new string[3] { "integration", "admin", "" });
            Add<WebRequestGuiControl<AckServer>>();
            Add<WebRequestGuiControl<ListOfSitesRequest>>();
            Add<WebRequestGuiControl<ListOfDevicesRequest>>();
            Add<WebRequestGuiControl<GetGroupDevicesRequest>>();
            Add<WebRequestGuiControl<GetListOfGroupsRequest>>();
            Add<WebRequestGuiControl<ListOfMacrosRequest>>();
            Add<WebRequestGuiControl<StartMacroRequest>>();
            Add<WebRequestGuiControl<StopMacroRequest>>();
            Add<WebRequestGuiControl<GetListOfPlaybackSitesRequest>>();
            Add<WebRequestGuiControl<PollEventsServer>>();
            Add<WebRequestGuiControl<AddEventsServer>>();
            // The logout control is built directly rather than through Add, so it can receive
            // StopAllPollRequests as its end hook. The cursor isn't advanced afterwards.
            m_Logout = new LogoutRequestGuiControl(new Point(m_xCurrentTL, m_yCurrentTL), m_SessionContext, this.StopAllPollRequests);
            m_Controls.Add(m_Logout);
            m_xSize = Math.Max(m_xSize, m_Logout.Size.Width + width_extra);
            m_ySize = m_yCurrentTL + m_Logout.Size.Height + height_extra;
        }
        public void LayoutTheControls(Form form)
        {
            // The controls are copied to an array first, because adding a control to another form
            // removes it from its current collection and would change m_Controls during iteration.
            Control[] controls = new Control[m_Controls.Count];
            m_Controls.CopyTo(controls, 0);
            form.Controls.AddRange(controls);
            // do the layout afterwards
            form.ClientSize = ControlLayoutSize;
            // Example: a needed size of 400x600 becomes a client area of 410x610.
            form.ClientSize += new Size(width_extra, height_extra);
        }
        /// <summary>
        /// Takes an object so it matches EndOfProcessHookDelegate. Calls StopActivity(false) on
        /// each request control and skips all other controls.
        /// </summary>
        private void StopAllPollRequests(object obj)
        {
            foreach (Control c in m_Controls)
            {
                if (c is AbstractWebRequestGuiControl)
                {
                    AbstractWebRequestGuiControl crw = c as AbstractWebRequestGuiControl;
                    crw.StopActivity(false);
                }
            }
        }
    }
}
