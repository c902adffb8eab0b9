/*
 * Gives the XML shape of an alarms reply: a Response root holding Header and Data; the constructor
 * pre-fills both.
 */
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.Services.ServiceModel
{
	[XmlRoot("Response")]
	public class AlarmsResponseData
	{
		public AlarmsResponseData()
		{
			Header = new Header();
			Data = new AlarmsData();
		}

		[XmlElement(ElementName = "Header")]
		public Header Header { get; set; }

		[XmlElement(ElementName = "Data")]
		public AlarmsData Data { get; set; }
	}
}
