/*
 * Request delegate that takes device type flags and a reply callback; its bool return is marshaled
 * as one byte.
 */
using System.Runtime.InteropServices;

[return: MarshalAs(UnmanagedType.U1)]
internal delegate bool GetListOfSitesRequestFunc(DalvaTo.MqsDeviceTypeFlag p0, DalvaTo.GetListOfSitesReplyCallback p1);
