/*
 * Empty event data that marks a successful login.
 */
using System;

namespace Valnebex.Web.Silverlight.Core.Services.Login
{
    public sealed class LoginSucceedEventArgs : EventArgs
    {}
}
