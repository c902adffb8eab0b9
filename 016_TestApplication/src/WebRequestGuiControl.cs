/*
 * Each row wraps one request type T. Initialize builds the button, the parameter box and the
 * result label. A click either sends the request once or, for a BasePollRequest, toggles polling.
 * Replies from both paths pass through ReportResponse, which reads and logs the body and parses it
 * into a Response that ShowResult puts on the label. The session context set on the control is
 * also handed to its request, so a LoginRequest's session id reaches requests sent later.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace TestApplication
{
    // A button that sends the request, a box for its parameters (separated by '|') and a label with the result.
    // The reply itself goes to the console.
    class WebRequestGuiControl<T> : AbstractWebRequestGuiControl where T : BaseRequest, new()
    {
        /// <summary>
        /// One request object per control, built through the new() constraint and reused for every
        /// click.
        /// </summary>
        protected T m_Request = new T();
        protected Control m_bButton;
        protected TextBox m_textParams;
        protected Label m_labelResult;
        protected ToolTip m_tooltipHelp;

        public T Request
        {
            get { return m_Request; }
        }
        public override SessionContext GlobalSessionContext
        {
            get { return base.GlobalSessionContext; }
            // Pushing the context into the request lets LoginRequest store the session id where
            // other controls sharing that context read it.
            set { base.GlobalSessionContext = value; m_Request.GlobalSessionContext = value; }
        }

        public WebRequestGuiControl() { }
        public WebRequestGuiControl(Point location, SessionContext sessionContext)
        {
            TLLocation = location;
            GlobalSessionContext = sessionContext;
            Initialize();
        }

        public override void Initialize()
        {
            Button button = new Button();
            button.Text = m_Request.Name;
            button.Size = new Size(200, 25);
            button.Click += new EventHandler(but_Click);
            m_bButton = button;
            m_textParams = new TextBox();
            m_textParams.Location = new Point(205, 2);
            m_textParams.Size = new Size(400, 25);
            m_textParams.Text = Params == null ? "" : String.Join("|", Params);
            m_labelResult = new Label();
            m_labelResult.Location = new Point(610, 5);
            m_labelResult.Size = new Size(300, 20);
            m_tooltipHelp = new ToolTip();
            m_tooltipHelp.SetToolTip(button, m_Request.Help);
            m_tooltipHelp.SetToolTip(m_textParams, "Parameters, separated by '|'");
            Controls.AddRange(new Control[] { button, m_textParams, m_labelResult });
            Size = new Size(910, 27);
        }

        public override void StopActivity(bool bWaitForEnd)
        {
            BasePollRequest poll = m_Request as BasePollRequest;
            if (poll == null)
                return;
            poll.StopPolling(bWaitForEnd);
            m_bButton.Text = m_Request.Name;
        }

        protected void but_Click(object sender, EventArgs e)
        {
            // Empty text gives null parameters; "a|b" gives two parameters, "a" and "b".
            string[] url_params = m_textParams.Text.Length == 0 ? null : m_textParams.Text.Split('|');
            BasePollRequest poll = m_Request as BasePollRequest;
            // A click on a request that is already polling stops it, and StopActivity puts the
            // button's text back.
            if (poll != null && poll.IsPolling)
                StopActivity(false);
            else if (poll != null)
            {
                poll.StartPolling(url_params, response =>
                {
                    Response result = ReportResponse(response);
                    // BeginInvoke needs a window handle; before the handle exists the label is not
                    // updated, though the reply is still logged.
                    if (IsHandleCreated)
                        BeginInvoke(new Action(() => ShowResult(result)));
                    return result;
                });
                m_bButton.Text = "stop " + m_Request.Name;
            }
            else
                ShowResult(ReportResponse(m_Request.SendRequest(url_params, GlobalSessionContext == null ? null : GlobalSessionContext.SessionID)));
        }

        protected Response ReportResponse(HttpWebResponse response)
        {
            // Null becomes an error response, so ShowResult still has a header to show.
            if (response == null)
                return ResponseHelper.CreateErrorResponse("Not sent, or no reply");
            string reply;
            // The using blocks close the reader and the response once the whole body is read.
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                reply = reader.ReadToEnd();
            Response result = ResponseHelper.GetResponseFromString(reply);
            TestConsole.Write(reply, ResponseHelper.IsResponseOk(result) ? TestConsole.StringType.eDefault : TestConsole.StringType.eError);
            return result;
        }

        protected void ShowResult(Response result)
        {
            // For example, Result 0 with Description "OK" shows "0: OK", in green when
            // IsResponseOk accepts the reply.
            m_labelResult.Text = String.Format("{0}: {1}", result.Header.Result, result.Header.Description);
            m_labelResult.ForeColor = ResponseHelper.IsResponseOk(result) ? Color.Green : Color.Red;
        }
    }
}
