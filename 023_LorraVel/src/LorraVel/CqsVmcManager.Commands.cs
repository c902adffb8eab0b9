/*
 * Checks each monitor command against the monitors manager and sends it to the recorder through
 * QsApi. When the reply comes back, it updates the shared CqsRect and CqsMonitor memory that the
 * state events are built from. Most commands go through Send, which registers the request under a
 * context, runs the state update only on success and then releases the request with the result.
 * StopAllSwitches, ChangeMaskingState and the recording commands handle their contexts themselves.
 * Rectangles are addressed to the receiver with PackRect, and each displayed stream gets a context
 * from m_nStreamCounter, by which ChangeLiveCameraParameters finds it again.
 */
using System;
using System.Collections.Generic;
using LorraVel.ManagedUtil;

namespace LorraVel
{
    namespace VirtualMatrix
    {
        // The monitor commands. Each answers at once whether it was sent (MQS_NOTREADY before the VMC is
        // initialized, MQS_NOTFOUND for an unknown monitor, MQS_PARAMERROR for a rectangle outside the
        // monitor's mode); its request then waits for the receiver's reply, which updates the rectangle,
        // tells the registered clients of the monitor's new state and reaches the request's callback.
        public partial class CqsVmcManager
        {
            /// <summary>
            /// The last stream context handed out. StartDisplay pre-increments it, so the first
            /// stream shown gets 1.
            /// </summary>
            private uint m_nStreamCounter;

            // The rectangles of a mode: the single modes show one (rectangle 0), a grid its tiles; 0 for
            // what is no monitor mode.
            public static uint GetNumberOfRects(MQS_MonitorMode eMode)
            {
                switch (eMode)
                {
                    case MQS_MonitorMode.SINGLE:
                    case MQS_MonitorMode.MQS_MONITOR_MODE_1xFULL:
                        return 1;
                    case MQS_MonitorMode.MQS_MONITOR_MODE_1x2:
                    case MQS_MonitorMode.MQS_MONITOR_MODE_2x1:
                        return 2;
                    case MQS_MonitorMode.MQS_MONITOR_MODE_2x2:
                        return 4;
                    case MQS_MonitorMode.MONITOR_MODE_1_PLUS_5:
                        return 6;
                    case MQS_MonitorMode.MQS_MONITOR_MODE_3x3:
                        return 9;
                    case MQS_MonitorMode.MONITOR_MODE_2_PLUS_8:
                        return 10;
                    case MQS_MonitorMode.MQS_MONITOR_MODE_4x4:
                        return 16;
                    case MQS_MonitorMode.MQS_MONITOR_MODE_5x5:
                        return 25;
                    case MQS_MonitorMode.MQS_MONITOR_MODE_6x6:
                        return 36;
                    case MQS_MonitorMode.MQS_MONITOR_MODE_8x8:
                        return 64;
                    default:
                        return 0;
                }
            }

            // e_QS_MonitorRect: the mode in the high 16 bits, the rectangle in the low; the single modes
            // carry the rectangle alone.
            internal static uint GetModeIndex(MQS_MonitorMode eMode)
            {
                // Example: MQS_MONITOR_MODE_1xFULL has one rectangle and gives 0. A grid mode
                // gives its own enum value, so PackRect of that mode and rectangle 3 is that value
                // shifted left 16 bits, with 3 in the low bits.
                return GetNumberOfRects(eMode) == 1 ? 0 : (uint)eMode;
            }

            internal static uint PackRect(MQS_MonitorMode eMode, uint nRect)
            {
                // nRect must fit in 16 bits; a larger index would spill into the mode bits.
                return (GetModeIndex(eMode) << 16) | nRect;
            }

            private unsafe MQS_RESULT FindMonitorAndRect(MQS_MonitorAndRectBuffer pMonitorAndRect, out CqsRect* pRect)
            {
                pRect = null;
                // The checks run in this order, so an uninitialized VMC answers MQS_NOTREADY
                // before any monitor is looked up. pRect stays null on every failure.
                if (VmcStatus != Status.Initialized)
                {
                    return MQS_RESULT.MQS_NOTREADY;
                }
                s_QS_MonitorAndRect monitorAndRect;
                pMonitorAndRect.Extract(&monitorAndRect);
                CqsMonitor* pMonitor = m_pMonitorsManager.FindMonitor(&monitorAndRect.monitor);
                if (pMonitor == null)
                {
                    return MQS_RESULT.MQS_NOTFOUND;
                }
                // Only the low 16 bits are taken as the rectangle, so a caller may pass a packed
                // e_QS_MonitorRect and its mode bits are ignored. The rectangle is checked against
                // the monitor's current mode, not against the mode in those bits.
                uint nRect = monitorAndRect.nRectIndex & 0xFFFF;
                if (!pMonitor->IsRectOfMode(nRect))
                {
                    return MQS_RESULT.MQS_PARAMERROR;
                }
                pRect = pMonitor->GetRect(nRect);
                return MQS_RESULT.MQS_OK;
            }

            // Registers the request and sends the receiver's request; its reply goes to onReply (on
            // success) and then to the request.
            private unsafe MQS_RESULT Send(CqsRequest pRequest, Func<QsApi.ResultReply, bool> send, Action onReply)
            {
                // The request is registered before sending, so its context already exists when the
                // reply arrives.
                uint nContext = m_pRequestsManager.AddRequest(pRequest);
                bool bSent = send(delegate(e_CQ_RESULT eResult)
                {
                    // Runs on every reply. onReply changes state only on success, and it runs
                    // before ReleaseRequest, so the request is answered after the state is
                    // updated.
                    m_pRecorder->SetLiveApplicationTimestamp();
                    if (eResult == e_CQ_RESULT.isS_OK && onReply != null)
                    {
                        onReply();
                    }
                    m_pRequestsManager.ReleaseRequest(nContext, (MQS_RESULT)eResult);
                });
                // If the send did not go out, the request is removed rather than released, and the
                // caller gets MQS_ERROR.
                if (!bSent)
                {
                    m_pRequestsManager.RemoveRequest(nContext);
                    return MQS_RESULT.MQS_ERROR;
                }
                return MQS_RESULT.MQS_OK;
            }

            private unsafe void RaiseMonitorStateChanged(CqsMonitor* pMonitor)
            {
                MQS_DeviceAddressBuffer pAddress = new MQS_DeviceAddressBuffer();
                // The monitor's address is copied into a managed buffer for the event.
                pAddress.Fill(&pMonitor->devAddr);
                m_pEventsHandler.OnMsgMonitorStateChanged(pAddress, MonitorState(pMonitor));
            }

            public unsafe MQS_RESULT ChangeMode(MQS_DeviceAddressBuffer pDeviceAddress, MQS_MonitorMode eMode, MQS_MonitorRect eRect, CqsRequest pRequest)
            {
                if (VmcStatus != Status.Initialized)
                {
                    return MQS_RESULT.MQS_NOTREADY;
                }
                s_QS_DeviceAddress devAddr;
                pDeviceAddress.Extract(&devAddr);
                CqsMonitor* pMonitor = m_pMonitorsManager.FindMonitor(&devAddr);
                if (pMonitor == null)
                {
                    return MQS_RESULT.MQS_NOTFOUND;
                }
                // A value with 0 rectangles is refused with MQS_PARAMERROR before anything is
                // sent.
                uint nRects = GetNumberOfRects(eMode);
                if (nRects == 0)
                {
                    return MQS_RESULT.MQS_PARAMERROR;
                }
                // Asking for the current mode sends nothing and registers no request, so the
                // request's callback is not reached.
                if (pMonitor->eMode == eMode)
                {
                    return MQS_RESULT.MQS_RESULT_MONITOR_SETTINGS_WERE_NOT_CHANGED;
                }
                // The mode goes out as PackRect(eMode, 0) together with the rectangle count. On
                // success every one of the CqsMonitor.NumberOfRects rectangles is cleared, not
                // only those of the new mode.
                return Send(pRequest, reply => QsApi.Rx_SetMode(m_pRecorder->pRecorder, &pMonitor->devAddr, PackRect(eMode, 0), nRects, reply), delegate
                {
                    pMonitor->eMode = eMode;
                    for (uint i = 0; i < CqsMonitor.NumberOfRects; i++)
                    {
                        ClearRect(pMonitor->pRects + i);
                    }
                    RaiseMonitorStateChanged(pMonitor);
                });
            }

            public unsafe MQS_RESULT SwitchLive(MQS_DeviceAddressBuffer pCameraAddress, MQS_MonitorAndRectBuffer pMonitorAndRect, uint nQuality, uint nMode, CqsRequest pRequest)
            {
                CqsRect* pRect;
                MQS_RESULT eResult = FindMonitorAndRect(pMonitorAndRect, out pRect);
                if (eResult != MQS_RESULT.MQS_OK)
                {
                    return eResult;
                }
                s_QS_DeviceAddress camera;
                pCameraAddress.Extract(&camera);
                return StartDisplay(pRect, camera, nQuality, nMode, MQS_StreamType.LIVEVIDEO, pRequest);
            }

            // Once the receiver shows the source, its list of connections gives the source's name.
            private unsafe MQS_RESULT StartDisplay(CqsRect* pRect, s_QS_DeviceAddress source, uint nQuality, uint nMode, MQS_StreamType eStreamType, CqsRequest pRequest)
            {
                CqsMonitor* pMonitor = pRect->pMonitor;
                // sName is shared by both delegates: the connections callback sets it before
                // calling reply, and reply runs the state update that stores it.
                string sName = "";
                return Send(pRequest, delegate(QsApi.ResultReply reply)
                {
                    // A local copy, because the recorder is given the address of the source.
                    s_QS_DeviceAddress sent = source;
                    return QsApi.Rx_StartDisplay(m_pRecorder->pRecorder, &pMonitor->devAddr, PackRect(pMonitor->eMode, pRect->nIndex), GetNumberOfRects(pMonitor->eMode), &sent, nQuality, nMode, delegate(e_CQ_RESULT eShown)
                    {
                        // If the display failed, or the list of connections could not be asked
                        // for, reply goes out at once and the name stays empty.
                        if (eShown != e_CQ_RESULT.isS_OK || !QsApi.CqNucleus_GetListOfConnections(m_pRecorder->pRecorder, delegate(e_CQ_RESULT eListed, s_QS_MoreInfoGetListOfConnections* pList)
                        {
                            s_QS_DeviceAddress shown = source;
                            for (uint i = 0; eListed == e_CQ_RESULT.isS_OK && i < pList->nConnections; i++)
                            {
                                // Each connection record is read at fixed offsets: the device
                                // address at 284 is compared with the source, and on a match the
                                // string at 304 becomes the name. With several matches, the last
                                // one wins.
                                byte* pRecord = (byte*)(pList->pConnections + i);
                                if (CqsMonitorsManager.IsSameDevice((s_QS_DeviceAddress*)(pRecord + 284), &shown))
                                {
                                    sName = new string((sbyte*)(pRecord + 304));
                                }
                            }
                            reply(eShown);
                        }))
                        {
                            reply(eShown);
                        }
                    });
                }, delegate
                {
                    s_QS_DeviceAddress shown = source;
                    // Showing the same source again with the same stream type keeps
                    // nStreamContext; anything else, including a rectangle not yet displaying,
                    // gets the next counter value. Example: with the counter at 4, switching a
                    // rectangle to a new camera sets its context to 5, while changing only quality
                    // and mode keeps 5.
                    bool bSameStream = pRect->bDisplaying && CqsMonitorsManager.IsSameDevice(&pRect->source, &shown) && pRect->eStreamType == eStreamType;
                    pRect->bDisplaying = true;
                    pRect->eStreamType = eStreamType;
                    pRect->source = source;
                    pRect->SourceName = sName;
                    pRect->nQuality = nQuality;
                    pRect->nMode = nMode;
                    if (!bSameStream)
                    {
                        pRect->nStreamContext = ++m_nStreamCounter;
                    }
                    RaiseMonitorStateChanged(pMonitor);
                });
            }

            public unsafe MQS_RESULT StopSwitchByOutput(MQS_MonitorAndRectBuffer pMonitorAndRect, CqsRequest pRequest)
            {
                CqsRect* pRect;
                MQS_RESULT eResult = FindMonitorAndRect(pMonitorAndRect, out pRect);
                if (eResult != MQS_RESULT.MQS_OK)
                {
                    return eResult;
                }
                CqsMonitor* pMonitor = pRect->pMonitor;
                // The rectangle is cleared and the event raised only on a successful reply.
                return Send(pRequest, reply => QsApi.Rx_StopDisplay(m_pRecorder->pRecorder, &pMonitor->devAddr, PackRect(pMonitor->eMode, pRect->nIndex), reply), delegate
                {
                    ClearRect(pRect);
                    RaiseMonitorStateChanged(pMonitor);
                });
            }

            // The rectangle shows nothing any more; a playback it showed is closed.
            private unsafe void ClearRect(CqsRect* pRect)
            {
                // The playback is closed with the context the rectangle holds when ClearRect is
                // entered.
                ClosePlayback(pRect->nStreamContext);
                pRect->Clear();
            }

            // Stops every showing rectangle of every monitor; the request is answered once all have
            // replied, with the last failure if any.
            public unsafe MQS_RESULT StopAllSwitches(CqsRequest pRequest)
            {
                if (VmcStatus != Status.Initialized)
                {
                    return MQS_RESULT.MQS_NOTREADY;
                }
                // The displaying rectangles are collected first, so the number of pending replies
                // is known before any stop is sent.
                List<IntPtr> aRects = new List<IntPtr>();
                foreach (IntPtr p in m_pMonitorsManager.GetMonitors())
                {
                    for (uint i = 0; i < CqsMonitor.NumberOfRects; i++)
                    {
                        if (((CqsMonitor*)p)->pRects[i].bDisplaying)
                        {
                            aRects.Add((IntPtr)(((CqsMonitor*)p)->pRects + i));
                        }
                    }
                }
                // The request is registered even when there is nothing to stop; it is then
                // released at once with MQS_OK.
                uint nContext = m_pRequestsManager.AddRequest(pRequest);
                if (aRects.Count == 0)
                {
                    m_pRequestsManager.ReleaseRequest(nContext, MQS_RESULT.MQS_OK);
                    return MQS_RESULT.MQS_OK;
                }
                // nPending and eWorst are shared by every stop callback, and the callback that
                // brings nPending to 0 releases the request. Example: with three rectangles where
                // the second reply fails, the count goes 2, 1, 0 and the release carries the
                // second reply's result.
                int nPending = aRects.Count;
                MQS_RESULT eWorst = MQS_RESULT.MQS_OK;
                foreach (IntPtr p in aRects)
                {
                    CqsRect* pRect = (CqsRect*)p;
                    CqsMonitor* pMonitor = pRect->pMonitor;
                    QsApi.Rx_StopDisplay(m_pRecorder->pRecorder, &pMonitor->devAddr, PackRect(pMonitor->eMode, pRect->nIndex), delegate(e_CQ_RESULT eResult)
                    {
                        // A failed stop leaves its rectangle unchanged and raises no event for it.
                        if (eResult == e_CQ_RESULT.isS_OK)
                        {
                            ClearRect(pRect);
                            RaiseMonitorStateChanged(pMonitor);
                        }
                        else
                        {
                            eWorst = (MQS_RESULT)eResult;
                        }
                        if (--nPending == 0)
                        {
                            m_pRequestsManager.ReleaseRequest(nContext, eWorst);
                        }
                    });
                }
                // The outcome reaches the request when the last reply arrives.
                return MQS_RESULT.MQS_OK;
            }

            // The live stream, named by its context, is shown again with the new quality and mode.
            public unsafe MQS_RESULT ChangeLiveCameraParameters(uint nStream, uint nQuality, uint nMode, CqsRequest pRequest)
            {
                if (VmcStatus != Status.Initialized)
                {
                    return MQS_RESULT.MQS_NOTREADY;
                }
                // The first displaying live rectangle with that context is used; any later
                // rectangle with the same context is not reached.
                foreach (IntPtr p in m_pMonitorsManager.GetMonitors())
                {
                    for (uint i = 0; i < CqsMonitor.NumberOfRects; i++)
                    {
                        CqsRect* pRect = ((CqsMonitor*)p)->pRects + i;
                        if (pRect->bDisplaying && pRect->nStreamContext == nStream && pRect->eStreamType == MQS_StreamType.LIVEVIDEO)
                        {
                            // The same source and type are passed, so StartDisplay keeps the
                            // rectangle's stream context and the client's stream number still
                            // names it.
                            return StartDisplay(pRect, pRect->source, nQuality, nMode, MQS_StreamType.LIVEVIDEO, pRequest);
                        }
                    }
                }
                // Also returned when the only rectangles with that context show a stream type
                // other than live video.
                return MQS_RESULT.MQS_NOTFOUND;
            }

            // A free text on the rectangle for nDuration seconds (0: until it is cleared).
            public unsafe MQS_RESULT DisplayFreeText(MQS_MonitorAndRectBuffer pMonitorAndRect, string sText, uint nDuration, CqsRequest pRequest)
            {
                CqsRect* pRect;
                MQS_RESULT eResult = FindMonitorAndRect(pMonitorAndRect, out pRect);
                if (eResult != MQS_RESULT.MQS_OK)
                {
                    return eResult;
                }
                CqsMonitor* pMonitor = pRect->pMonitor;
                return Send(pRequest, reply => QsApi.Rx_DisplayText(m_pRecorder->pRecorder, &pMonitor->devAddr, PackRect(pMonitor->eMode, pRect->nIndex), sText, nDuration, e_QS_DisplayedText.QS_TEXT_FREE_TEXT_SINGLE_LINE, reply), delegate
                {
                    pRect->eTextType = MQS_TextType.TEXTTYPE_FREE;
                    pRect->Text = sText;
                    RaiseMonitorStateChanged(pMonitor);
                    // A one-shot timer, due after nDuration times 1000 ms (5 seconds gives 5000)
                    // with an Infinite period.
                    if (nDuration != 0)
                    {
                        // The shown text is kept, so the timer clears it only if the rectangle
                        // still holds that free text; a text shown or cleared in between is left
                        // alone.
                        string sShown = pRect->Text;
                        System.Threading.Timer pTimer = null;
                        pTimer = new System.Threading.Timer(delegate(object o)
                        {
                            // The timer disposes of itself on its single run.
                            pTimer.Dispose();
                            if (pRect->Text == sShown && pRect->eTextType == MQS_TextType.TEXTTYPE_FREE)
                            {
                                // The timer passes a null request, so ClearText sends under a new
                                // CqsRequest.
                                ClearText(pRect, null);
                            }
                        }, null, nDuration * 1000, System.Threading.Timeout.Infinite);
                    }
                });
            }

            // Clears the rectangle's text of that type; a rectangle without such a text answers MQS_NOTFOUND.
            public unsafe MQS_RESULT ClearTextOffMonitor(MQS_MonitorAndRectBuffer pMonitorAndRect, MQS_TextType eTextType, CqsRequest pRequest)
            {
                CqsRect* pRect;
                MQS_RESULT eResult = FindMonitorAndRect(pMonitorAndRect, out pRect);
                if (eResult != MQS_RESULT.MQS_OK)
                {
                    return eResult;
                }
                // A rectangle with no text, or with a text of another type, answers at once and
                // nothing is sent.
                if (pRect->Text.Length == 0 || pRect->eTextType != eTextType)
                {
                    return MQS_RESULT.MQS_NOTFOUND;
                }
                return ClearText(pRect, pRequest);
            }

            private unsafe MQS_RESULT ClearText(CqsRect* pRect, CqsRequest pRequest)
            {
                CqsMonitor* pMonitor = pRect->pMonitor;
                // Clearing sends an empty free text with duration 0. On success only the stored
                // text is emptied; eTextType keeps its value.
                return Send(pRequest ?? new CqsRequest(), reply => QsApi.Rx_DisplayText(m_pRecorder->pRecorder, &pMonitor->devAddr, PackRect(pMonitor->eMode, pRect->nIndex), "", 0, e_QS_DisplayedText.QS_TEXT_FREE_TEXT_SINGLE_LINE, reply), delegate
                {
                    pRect->Text = "";
                    RaiseMonitorStateChanged(pMonitor);
                });
            }

            // The request waits under the rectangle's context, which the mask reply names (OnMsgChangeMaskState).
            public unsafe MQS_RESULT ChangeMaskingState(MQS_MonitorAndRectBuffer pMonitorAndRect, bool bMask, CqsRequest pRequest)
            {
                CqsRect* pRect;
                MQS_RESULT eResult = FindMonitorAndRect(pMonitorAndRect, out pRect);
                if (eResult != MQS_RESULT.MQS_OK)
                {
                    return eResult;
                }
                CqsMonitor* pMonitor = pRect->pMonitor;
                // The masked flag changes only on success, and either outcome goes to
                // OnMsgChangeMaskState with the context that AddRequest returned.
                uint nContext = m_pRequestsManager.AddRequest(pRequest, pRect->nContext);
                QsApi.Rx_ChangeMaskState(m_pRecorder->pRecorder, &pMonitor->devAddr, PackRect(pMonitor->eMode, pRect->nIndex), bMask, delegate(e_CQ_RESULT r)
                {
                    if (r == e_CQ_RESULT.isS_OK)
                    {
                        pRect->bMasked = bMask;
                        RaiseMonitorStateChanged(pMonitor);
                    }
                    OnMsgChangeMaskState(nContext, (MQS_RESULT)r);
                });
                return MQS_RESULT.MQS_OK;
            }

            // Recording goes to a database of the recording site of the settings; a site that is not set
            // answers MQS_NOTFOUND.
            public unsafe MQS_RESULT StartRecording(CqsRequest pRequest)
            {
                if (VmcStatus != Status.Initialized)
                {
                    return MQS_RESULT.MQS_NOTREADY;
                }
                CwsRecordingSiteSettings pSettings = null;
                GetRecordingSiteSettings(ref pSettings);
                // The checks run as: not initialized, then site missing or empty, then recording
                // not Stopped (MQS_BUSY). A start while Starting or Stopping is refused too.
                if (pSettings == null || pSettings.siteId == null || pSettings.siteId.IsEmpty())
                {
                    return MQS_RESULT.MQS_NOTFOUND;
                }
                if (m_pStreamsManager.RecordingStatus != CqsStreamsManager.Status.Stopped)
                {
                    return MQS_RESULT.MQS_BUSY;
                }
                s_QS_SiteAddress site;
                // The site address is built from the type and id in the settings.
                site.eSiteType = (e_QS_SiteType)pSettings.siteType;
                pSettings.siteId.Extract(&site.SiteID);
                uint nContext = m_pRequestsManager.AddRequest(pRequest);
                // OnReplyDatabaseActivated runs before ReleaseRequest, so the request is answered
                // only after the reply has been handled.
                m_pStreamsManager.StartRecording(m_pRecorder->pRecorder, site, nContext, delegate(MQS_RESULT eResult)
                {
                    OnReplyDatabaseActivated(eResult);
                    m_pRequestsManager.ReleaseRequest(nContext, eResult);
                });
                return MQS_RESULT.MQS_OK;
            }

            public unsafe MQS_RESULT StopRecording(CqsRequest pRequest)
            {
                // Only a Started recording can be stopped; any other status gives MQS_NOTVALID,
                // and VmcStatus is not checked.
                if (m_pStreamsManager.RecordingStatus != CqsStreamsManager.Status.Started)
                {
                    return MQS_RESULT.MQS_NOTVALID;
                }
                uint nContext = m_pRequestsManager.AddRequest(pRequest);
                // As with the start, the deactivation reply is handled before the request is
                // released.
                m_pStreamsManager.StopRecording(nContext, delegate(MQS_RESULT eResult)
                {
                    OnReplyDatabaseDeactivated(eResult);
                    m_pRequestsManager.ReleaseRequest(nContext, eResult);
                });
                return MQS_RESULT.MQS_OK;
            }
        }
    }
}
