/*
 * Wraps the logout request in a GUI control and attaches a second click handler to its button.
 * That handler runs an optional end-of-process callback. Test passes its StopAllPollRequests
 * method here, so a logout click also stops the polling of every request control.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

namespace TestApplication
{
    public delegate void EndOfProcessHookDelegate(Object obj);
    class LogoutRequestGuiControl: WebRequestGuiControl<LogoutRequest>
    {
        protected EndOfProcessHookDelegate m_delgDoAtEnd;

        public LogoutRequestGuiControl(Point location, SessionContext sessionContext): base(location, sessionContext)
        {
            var button = m_bButton as Button;
            button.Click += this.but_AfterClick;
        }
        /// <summary>
        /// Unlike the first constructor, this one stores the end hook and also assigns
        /// GlobalSessionContext itself.
        /// </summary>
        public LogoutRequestGuiControl(Point location, SessionContext sessionContext, EndOfProcessHookDelegate EndOfProcessHook) : base(location, sessionContext)
        {
            GlobalSessionContext = sessionContext;
            m_delgDoAtEnd = EndOfProcessHook;
            var button = m_bButton as Button;
            button.Click += this.but_AfterClick;
        }
        protected void but_AfterClick(object sender, EventArgs e)
        {
            // The hook runs only when the sender is a Button and a hook was supplied, and it
            // always receives null.
            if (sender is Button && m_delgDoAtEnd != null)
                m_delgDoAtEnd(null);
        }
    }
}
