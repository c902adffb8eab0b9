/*
 * Holds the status block of a reply; callers treat Result 0 as success and show Description
 * otherwise.
 */
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.Services.ServiceModel
{
	public class Header
	{
		public int Result { get; set; }

		public string Description { get; set; }

		public int Context { get; set; }

		public Header()
		{

		}
	}
}
