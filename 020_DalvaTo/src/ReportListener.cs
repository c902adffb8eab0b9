/*
 * Each SDK report reply is converted into an array of managed reply arguments and handed to
 * ReplyManager.PerformReply under its matching kind and the default context. Because every reply
 * uses the default context, at most one request of each kind can wait here at a time. A missing
 * native info block never stops a reply. It becomes empty lists, zero counts, false flags or null
 * text, and the reply still goes out with the converted result.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace DalvaTo
{
    /// <summary>
    /// The report's listener: it turns the SDK's report replies into the managed replies that
    /// CvnReport's requests wait for. Replies to requests that CvnReport does not make are dropped.
    /// </summary>
    public unsafe partial class ReportListener : ReplyManager, CqxiReport.IReportListener
    {
        /// <summary>
        /// Each value is the reply ID given to PerformReply; a request must register under the same
        /// value for its reply to reach it.
        /// </summary>
        internal enum ReplyKind
        {
            Activate = 1,
            Deactivate = 2,
            GetAlarmList = 3,
            GetRecordingStatus = 4,
            GetTxStatus = 5,
            GetLogRecords = 6,
            GetBookmarkList = 7,
        }

        public virtual void OnActivateReply(e_CQ_RESULT result)
        {
            PerformReply((int)ReplyKind.Activate, DefaultContextID, new object[] { ResultBuilder.ToManaged(result) });
        }

        public virtual void OnDeactivateReply(e_CQ_RESULT result)
        {
            PerformReply((int)ReplyKind.Deactivate, DefaultContextID, new object[] { ResultBuilder.ToManaged(result) });
        }

        public virtual void OnGetAlarmListReply(e_CQ_RESULT eResult, s_QS_MoreInfoDBGetAlarmEvents* pMoreInfo)
        {
            var alarms = new List<MqsAlarm>();
            bool reachedBeginning = false, reachedEnd = false;
            if (pMoreInfo != null)
            {
                // The alarms lie one after another in native memory; with numAlarms 3, the alarms
                // at pAlarms + 0, + 1 and + 2 are copied in that order.
                for (uint i = 0; i < pMoreInfo->numAlarms; i++)
                    alarms.Add(new MqsAlarm(pMoreInfo->pAlarms + i));
                reachedBeginning = pMoreInfo->reachedBeginningOfInterval != 0;
                reachedEnd = pMoreInfo->reachedEndOfInterval != 0;
            }
            // Argument order is result, alarms, reached-beginning flag, reached-end flag; the
            // waiting callback must take them in this order.
            PerformReply((int)ReplyKind.GetAlarmList, DefaultContextID, new object[] { ResultBuilder.ToManaged(eResult), alarms, reachedBeginning, reachedEnd });
        }

        public virtual void OnGetRecordingStatusReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetAssistantRecordingStatus* pMoreInfo)
        {
            var devices = new List<MqsRecordingDevice>();
            uint capacity = 0;
            if (pMoreInfo != null)
            {
                // Capacity is in seconds and stays 0 when no info arrives.
                capacity = pMoreInfo->estimatedCapacityRemainingInSeconds;
                for (uint i = 0; i < pMoreInfo->numDevices; i++)
                {
                    s_QS_RecordingDevice* p = pMoreInfo->pDevices + i;
                    var device = new MqsRecordingDevice();
                    device.devAddr = new MqsDeviceAddress(&p->devAddr);
                    device.deviceName = new string(p->deviceName);
                    device.siteName = new string(p->siteName);
                    device.userName = new string(p->userName);
                    // IP text that does not parse leaves the device's ip null instead of failing
                    // the whole reply.
                    IPAddress.TryParse(new string(p->ip), out device.ip);
                    devices.Add(device);
                }
            }
            PerformReply((int)ReplyKind.GetRecordingStatus, DefaultContextID, new object[] { ResultBuilder.ToManaged(eResult), capacity, devices });
        }

        public virtual void OnGetTxStatusReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetTxDeviceMap* pMoreInfo)
        {
            MqsResult result = ResultBuilder.ToManaged(eResult);
            // The map is built only for an OK result with info present; otherwise the callback
            // gets null in its place.
            MqsDeviceMap map = result == MqsResult.OK && pMoreInfo != null ? new MqsDeviceMap(&pMoreInfo->deviceMap) : null;
            PerformReply((int)ReplyKind.GetTxStatus, DefaultContextID, new object[] { result, map });
        }

        public virtual void OnGetLogRecordsReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetLogRecords* pMoreInfo)
        {
            var records = new List<MqsLogRecord>();
            if (pMoreInfo != null)
            {
                for (uint i = 0; i < pMoreInfo->numRecords; i++)
                    records.Add(new MqsLogRecord(pMoreInfo->pRecords + i));
            }
            PerformReply((int)ReplyKind.GetLogRecords, DefaultContextID, new object[] { ResultBuilder.ToManaged(eResult), records });
        }

        /// <summary>
        /// These bookmark query replies have no ReplyKind and empty bodies, so they reach no
        /// callback.
        /// </summary>
        public virtual void OnOpenBookmarkQueryReply(e_CQ_RESULT eResult) { }
        public virtual void OnCloseBookmarkQueryReply(e_CQ_RESULT eResult) { }
        public virtual void OnGetBookmarksByXmlQueryReply(e_CQ_RESULT eResult, s_QS_MoreInfoDBGetBookmarksByXMLQuery* pMoreInfo) { }
        public virtual void OnGetBookmarksReply(e_CQ_RESULT eResult, s_QS_MoreInfoDBGetBookmarks* pMoreInfo) { }
        public virtual void OnGetBookmarkListReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfBookmarks* pMoreInfo)
        {
            // With no info, the reply carries count 0, eof false and a null XML string.
            uint count = pMoreInfo == null ? 0 : pMoreInfo->numBookmarks;
            bool eof = pMoreInfo != null && pMoreInfo->isEof != 0;
            string xml = pMoreInfo == null ? null : new string(pMoreInfo->pszXml);
            PerformReply((int)ReplyKind.GetBookmarkList, DefaultContextID, new object[] { ResultBuilder.ToManaged(eResult), count, eof, xml });
        }
    }
}
