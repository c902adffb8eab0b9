/*
 * Carries no data; it only signals that a logout has finished.
 */
using System;

namespace Valnebex.Web.Silverlight.Core.Services.Logout
{
    public class LogoutCompletedEventArgs : EventArgs
    {
        public LogoutCompletedEventArgs()
        {
        }
    }
}
