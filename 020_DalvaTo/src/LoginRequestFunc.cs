/*
 * Login request delegate that takes a user name, a password and a reply callback; its bool return
 * is marshaled as one byte.
 */
using System.Runtime.InteropServices;

[return: MarshalAs(UnmanagedType.U1)]
internal delegate bool LoginRequestFunc(string sUserName, string sPassword, DalvaTo.LoginReplyCallback __unnamed002);
