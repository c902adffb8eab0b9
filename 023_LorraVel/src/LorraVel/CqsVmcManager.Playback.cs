/*
 * Plays recordings on monitor rectangles and lets clients drive them. SwitchPlayback opens an SDK
 * playback and shows it on the rectangle. Once both replies succeed, it files the stream in
 * m_Playbacks under a new stream context, which it also keeps in the rectangle. The commands, the
 * frame flags and GetFrame all look the stream up by that context, and ClosePlayback drops it when
 * the rectangle is switched again. Each async call takes a request from the requests manager and
 * releases it with the SDK's result when the reply comes.
 */
using System;
using System.Collections.Generic;
using LorraVel.ManagedUtil;

namespace LorraVel
{
    namespace VirtualMatrix
    {
        // A frame of a VMC playback stream as a client polls it: the stream, the frame's details (its
        // time), whether the recording's end is reached, and the SDK playback that draws it.
        public unsafe struct PlaybackFrame
        {
            public uint nPlaybackHandle;
            public s_QS_FrameDetails details;
            public bool bEndOfFile;
            public void* pPlayback;
        }

        // Playback on a monitor rectangle: the VMC opens the camera's recording in the database of its
        // site (the SDK's playback), shows it on the receiver's rectangle, and names the stream by its
        // context; play, pause, frame moves and the frames go to that playback.
        public partial class CqsVmcManager
        {
            /// <summary>
            /// Per-stream state: the native playback pointer, whether a client polls frames, and
            /// the end flag that the playback's end callback raises and Play clears.
            /// </summary>
            private sealed class CqsPlaybackStream
            {
                public IntPtr pPlayback;
                public bool bGettingFrames;
                public bool bEndOfFile;
            }

            /// <summary>
            /// Keyed by stream context; every read and write takes a lock on the dictionary itself.
            /// </summary>
            private readonly Dictionary<uint, CqsPlaybackStream> m_Playbacks = new Dictionary<uint, CqsPlaybackStream>();

            private CqsPlaybackStream FindPlayback(uint nStreamContext)
            {
                CqsPlaybackStream pStream;
                lock (m_Playbacks)
                {
                    m_Playbacks.TryGetValue(nStreamContext, out pStream);
                }
                return pStream;
            }

            /// <summary>
            /// MQS_OK means the switch is under way. An error from FindMonitorAndRect comes back at
            /// once; every later result goes through pRequest.
            /// </summary>
            public unsafe MQS_RESULT SwitchPlayback(CwsPlaybackItem pItem, MQS_TimeBuffer pStartTime, MQS_TimeBuffer pEndTime, MQS_TimeBuffer pInitTime, CqsRequest pRequest)
            {
                CqsRect* pRect;
                MQS_RESULT eResult = FindMonitorAndRect(pItem.pMonitorAndRect, out pRect);
                if (eResult != MQS_RESULT.MQS_OK)
                {
                    return eResult;
                }
                s_QS_DeviceAddress camera;
                s_QS_SiteAddress site;
                s_QS_DBInformation dbInfo;
                s_QS_Time initTime;
                pItem.devAddr.Extract(&camera);
                pItem.pAssistant.Extract(&site);
                pItem.pDbInfo.Extract(&dbInfo);
                (pInitTime ?? pStartTime).Extract(&initTime);
                // This copy is for the lambdas: a local captured by a lambda cannot have its
                // address taken, while camera's address is passed to Playback_Activate below.
                s_QS_DeviceAddress shownCamera = camera;

                CqsPlaybackStream pStream = new CqsPlaybackStream();
                CqxAVPlayback* pPlayback = QsApi.Playback_Create(m_pRecorder->pRecorder, delegate { pStream.bEndOfFile = true; }, null);
                pStream.pPlayback = (IntPtr)pPlayback;
                CqsMonitor* pMonitor = pRect->pMonitor;
                // The request gets its context before the SDK call, so every reply path can
                // release it.
                uint nContext = m_pRequestsManager.AddRequest(pRequest);
                QsApi.Playback_Activate(pPlayback, &site, null, &dbInfo, &camera, QsApi.GetTime(&initTime), delegate(e_CQ_RESULT eOpened)
                {
                    if (eOpened != e_CQ_RESULT.isS_OK)
                    {
                        // Neither failure path touches the rectangle, so it keeps showing what it
                        // showed before.
                        QsApi.Release(pPlayback);
                        m_pRequestsManager.ReleaseRequest(nContext, (MQS_RESULT)eOpened);
                        return;
                    }
                    s_QS_DeviceAddress source = shownCamera;
                    QsApi.Rx_StartDisplay(m_pRecorder->pRecorder, &pMonitor->devAddr, PackRect(pMonitor->eMode, pRect->nIndex), GetNumberOfRects(pMonitor->eMode), &source, 0, 0, delegate(e_CQ_RESULT eShown)
                    {
                        if (eShown == e_CQ_RESULT.isS_OK)
                        {
                            // The old stream is closed only now that the new one is shown. A
                            // rectangle showing live video or nothing has no entry, and
                            // ClosePlayback then does nothing.
                            ClosePlayback(pRect->nStreamContext);
                            pRect->bDisplaying = true;
                            pRect->eStreamType = MQS_StreamType.PLAYBACK;
                            pRect->source = shownCamera;
                            pRect->SourceName = "";
                            // With a fresh context, commands still sent with the old one find no
                            // stream.
                            pRect->nStreamContext = ++m_nStreamCounter;
                            lock (m_Playbacks)
                            {
                                m_Playbacks[pRect->nStreamContext] = pStream;
                            }
                            RaiseMonitorStateChanged(pMonitor);
                        }
                        else
                        {
                            QsApi.Release(pPlayback);
                        }
                        m_pRequestsManager.ReleaseRequest(nContext, (MQS_RESULT)eShown);
                    });
                });
                return MQS_RESULT.MQS_OK;
            }

            // Each recording of the group on its own rectangle; the request is answered with the last
            // failure, or MQS_OK once all are shown.
            public unsafe MQS_RESULT SwitchPlaybackGroup(CwsPlaybackItem[] aItems, MQS_TimeBuffer pStartTime, MQS_TimeBuffer pEndTime, MQS_TimeBuffer pInitTime, CqsRequest pRequest)
            {
                if (aItems == null || aItems.Length == 0)
                {
                    return MQS_RESULT.MQS_PARAMERROR;
                }
                uint nContext = m_pRequestsManager.AddRequest(pRequest);
                // Each item's own request counts nPending down once, whether it succeeded or not,
                // and the group's request is released on the last one with the last non-OK result.
                // With three items where the second fails with MQS_NOTFOUND, nPending goes 3, 2,
                // 1, 0 and the group ends with MQS_NOTFOUND.
                int nPending = aItems.Length;
                MQS_RESULT eWorst = MQS_RESULT.MQS_OK;
                foreach (CwsPlaybackItem pItem in aItems)
                {
                    CqsRequest pItemRequest = new CqsRequest();
                    pItemRequest.pUserCallback = delegate(object o)
                    {
                        MQS_RESULT eResult = ((CqsResult)o).eReturnValue;
                        if (eResult != MQS_RESULT.MQS_OK)
                        {
                            eWorst = eResult;
                        }
                        if (--nPending == 0)
                        {
                            m_pRequestsManager.ReleaseRequest(nContext, eWorst);
                        }
                    };
                    MQS_RESULT eSent = SwitchPlayback(pItem, pStartTime, pEndTime, pInitTime, pItemRequest);
                    // A switch refused at once never reaches its request, so its callback is
                    // called here with that result to keep the count right.
                    if (eSent != MQS_RESULT.MQS_OK)
                    {
                        pItemRequest.pUserCallback(new CqsResult { eReturnValue = eSent });
                    }
                }
                return MQS_RESULT.MQS_OK;
            }

            /// <summary>
            /// The entry is removed first, so commands on this context answer MQS_NOTFOUND at once.
            /// The native playback is released only in the deactivation reply.
            /// </summary>
            private unsafe void ClosePlayback(uint nStreamContext)
            {
                CqsPlaybackStream pStream = FindPlayback(nStreamContext);
                if (pStream == null)
                {
                    return;
                }
                lock (m_Playbacks)
                {
                    m_Playbacks.Remove(nStreamContext);
                }
                QsApi.Playback_Deactivate((CqxAVPlayback*)pStream.pPlayback, delegate(e_CQ_RESULT r) { QsApi.Release((void*)pStream.pPlayback); });
            }

            // A playback command on the stream's SDK playback; an unknown stream answers MQS_NOTFOUND.
            private unsafe MQS_RESULT PlaybackCommand(uint nStreamContext, CqsRequest pRequest, Func<CqsPlaybackStream, QsApi.ResultReply, bool> send)
            {
                CqsPlaybackStream pStream = FindPlayback(nStreamContext);
                if (pStream == null)
                {
                    return MQS_RESULT.MQS_NOTFOUND;
                }
                // The stream is looked up once, when the command is made, and its SDK call goes
                // out through Send with pRequest.
                return Send(pRequest, reply => send(pStream, reply), null);
            }

            public unsafe MQS_RESULT Play(uint nStreamContext, int nPlayStep, uint nSpeedPercent, CqsRequest pRequest)
            {
                return PlaybackCommand(nStreamContext, pRequest, delegate(CqsPlaybackStream pStream, QsApi.ResultReply reply)
                {
                    // Cleared before playing again, so GetFrame stops reporting the end.
                    pStream.bEndOfFile = false;
                    return QsApi.Playback_StartPlay((CqxAVPlayback*)pStream.pPlayback, nPlayStep, nSpeedPercent, true, false, reply);
                });
            }

            public unsafe MQS_RESULT Pause(uint nStreamContext, CqsRequest pRequest)
            {
                return PlaybackCommand(nStreamContext, pRequest, (pStream, reply) => QsApi.Playback_StopPlay((CqxAVPlayback*)pStream.pPlayback, reply));
            }

            public unsafe MQS_RESULT NextFrame(uint nStreamContext, MQS_MoveType eMoveType, CqsRequest pRequest)
            {
                // The move reply's second value is dropped; only the result reaches the request.
                return PlaybackCommand(nStreamContext, pRequest, (pStream, reply) => QsApi.Playback_Move((CqxAVPlayback*)pStream.pPlayback, (int)eMoveType, (r, pEnd) => reply(r)));
            }

            public MQS_RESULT StartGettingFrames(uint nStreamContext, CqsRequest pRequest)
            {
                return SetGettingFrames(nStreamContext, true, pRequest);
            }

            public MQS_RESULT StopGettingFrames(uint nStreamContext, CqsRequest pRequest)
            {
                return SetGettingFrames(nStreamContext, false, pRequest);
            }

            private MQS_RESULT SetGettingFrames(uint nStreamContext, bool bGettingFrames, CqsRequest pRequest)
            {
                CqsPlaybackStream pStream = FindPlayback(nStreamContext);
                if (pStream == null)
                {
                    return MQS_RESULT.MQS_NOTFOUND;
                }
                pStream.bGettingFrames = bGettingFrames;
                // No SDK call is needed, so the request is added and released with MQS_OK at once.
                // The flag only gates GetFrame.
                m_pRequestsManager.ReleaseRequest(m_pRequestsManager.AddRequest(pRequest), MQS_RESULT.MQS_OK);
                return MQS_RESULT.MQS_OK;
            }

            // The stream's present frame, for a client that gets its frames; MQS_NOTFOUND for an unknown
            // stream, MQS_NOTVALID while its frames are not asked for.
            public unsafe MQS_RESULT GetFrame(uint nStreamContext, PlaybackFrame* pFrame)
            {
                CqsPlaybackStream pStream = FindPlayback(nStreamContext);
                if (pStream == null)
                {
                    return MQS_RESULT.MQS_NOTFOUND;
                }
                if (!pStream.bGettingFrames)
                {
                    return MQS_RESULT.MQS_NOTVALID;
                }
                QsPlayback pPlayback = QsApi.Playback_Get((void*)pStream.pPlayback);
                // The handle is the stream context itself, and the frame time is the playback's
                // present position.
                pFrame->nPlaybackHandle = nStreamContext;
                QsApi.PutTime(&pFrame->details.time, pPlayback.Position);
                pFrame->bEndOfFile = pStream.bEndOfFile;
                // The native playback pointer is handed to the client as it stands.
                pFrame->pPlayback = (void*)pStream.pPlayback;
                return MQS_RESULT.MQS_OK;
            }
        }
    }
}
