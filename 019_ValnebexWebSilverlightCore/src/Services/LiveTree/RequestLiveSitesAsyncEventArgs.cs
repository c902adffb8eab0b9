/*
 * Event arguments carrying a LiveSiteCollection. The parameterless constructor supplies a new
 * empty one, and only the constructors can set Sites.
 */
using System;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;

namespace Valnebex.Web.Silverlight.Core.Services.LiveTree
{
	public class RequestLiveSitesAsyncEventArgs : EventArgs
	{
		public RequestLiveSitesAsyncEventArgs()
			: this(new LiveSiteCollection())
		{
		}

		public RequestLiveSitesAsyncEventArgs(LiveSiteCollection sites)
		{
			Sites = sites;
		}

		public LiveSiteCollection Sites { get; private set; }
	}
}
