/*
 * Holds the payload of an alarms reply, which XmlSerializer reads as an array of Alarm elements.
 */
using System.Xml.Serialization;
using Valnebex.Web.Silverlight.Core.DomainModel.Alarms;

namespace Valnebex.Web.Silverlight.Core.Services.ServiceModel
{
	public class AlarmsData : ResponseData
	{
		[XmlArray]
		[XmlArrayItem(ElementName = "Alarm", Type = typeof(Alarm))]
		public AlarmCollection Alarms { get; set; }
	}
}
