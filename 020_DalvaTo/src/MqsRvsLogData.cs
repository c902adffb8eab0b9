/*
 * Builds a managed log record from a native remote-video-server record. The event time goes
 * through Converter and the two enum fields are cast. Each text field is read up to its
 * terminating zero. The sender, monitored and recording sites each become a site type plus a site
 * ID read from the native site.
 */
using System.Net;

namespace DalvaTo
{
	public partial class MqsRvsLogData
	{
		/// <summary>
		/// Reads a remote-video-server log record (the layout of s_QS_LogRecordRVS).
		/// </summary>
		internal unsafe MqsRvsLogData(s_QS_LogRecordRVS* pData)
		{
			this.eventTime = Converter.GetDateTimeFromQsTime(&pData->eventTime);
			this.errorType = (MqsRvsErrorType)pData->errorType;
			// When the text is not a valid IP address, TryParse returns false and leaves senderIP
			// null, and the rest of the record is still filled.
			IPAddress.TryParse(new string(pData->senderIP), out this.senderIP);
			this.senderSiteName = new string(pData->senderSiteName);
			this.senderSiteType = new MqsSiteType(pData->senderSite.eSiteType);
			this.senderSiteID = new MqsSiteID(&pData->senderSite.SiteID);
			this.monitoredSiteName = new string(pData->monitoredSiteName);
			this.monitoredSiteType = new MqsSiteType(pData->monitoredSite.eSiteType);
			this.monitoredSiteID = new MqsSiteID(&pData->monitoredSite.SiteID);
			this.txName = new string(pData->txName);
			this.devName = new string(pData->devName);
			this.recordingSiteType = new MqsSiteType(pData->recordingSite.eSiteType);
			this.recordingSiteID = new MqsSiteID(&pData->recordingSite.SiteID);
			this.recordingSiteName = new string(pData->recordingSiteName);
			this.rvsType = (MqsRvsType)pData->rvsType;
			this.macroName = new string(pData->macroName);
		}
	}
}
