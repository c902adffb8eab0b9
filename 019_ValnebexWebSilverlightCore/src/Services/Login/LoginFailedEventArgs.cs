/*
 * Event data for a failed login, carrying nothing beyond EventArgs.
 */
using System;

namespace Valnebex.Web.Silverlight.Core.Services.Login
{
    public class LoginFailedEventArgs : EventArgs
    {
    }
}
