/*
 * Describes a failed service reply. Create copies a response header's Result and Description and
 * stores its Context as Code. The parameterless constructor leaves all three at their defaults for
 * callers to set.
 */
using System;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;

namespace Valnebex.Web.Silverlight.Core.Services
{
    public sealed class RequestFailedEventArgs : EventArgs
    {
		public RequestFailedEventArgs() { }

		public RequestFailedEventArgs(int result, string description, int code)
		{
			Result = result;
			Description = description;
			Code = code;
		}

		public int Result { get; set; }
		public string Description { get; set; }
		public int Code { get; set; }

		public static RequestFailedEventArgs Create(Header header)
		{
			return new RequestFailedEventArgs(header.Result, header.Description, header.Context);
		}
	}
}
