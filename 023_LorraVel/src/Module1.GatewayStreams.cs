/*
 * Bridges gateway and query objects to handler routines by working directly on their raw memory.
 * Most Cgw callbacks read the int at offset 20 of the receiving object and forward it, with the
 * result code and any detail pointer, to a matching routine. The creation calls reinterpret the
 * wrapper as a CqGateway and pass their arguments on. The CqPlayback handlers do nothing. Small
 * helpers reset playback and database records, mark database positions invalid, own a device map
 * with move semantics, and signal a Win32 event when an awaited request number completes. The rest
 * reads and resets module-load state and raises load exceptions.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security;
using CrtImplementationDetails;

internal unsafe partial class Module1
{
    /// <summary>
    /// Reinterprets the pointer as the std.abi layout and returns whatever saz yields for it, typed
    /// as a DriveInfoBox pointer.
    /// </summary>
    internal static DriveInfoBox* sev(std.abj* e) => 
   saz((std.abi*)e);

    /// <summary>
    /// Runs sba on the same object viewed as std.abi, then returns the original pointer unchanged
    /// so calls can be chained.
    /// </summary>
    internal static std.abj* sew(std.abj* e)
    {
        sba((std.abi*)e);
        return e;
    }

    /// <summary>
    /// The U1 marshalling makes the bool cross the native boundary as a single byte; the comparison
    /// itself belongs to sfd.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool sex(std.abh* _Left, std.abh* _Right) => 
   sfd(_Left, _Right);

    internal static void sez(DbInfoBox* _Left, DbInfoBox* _Right) => 
   sfe(_Left, _Right);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool sfa(std.abk* _Left, std.abk* _Right) => 
   sff(_Left, _Right);

    internal static void sfc(DriveInfoBox* _Left, DriveInfoBox* _Right) => 
   sfg(_Left, _Right);

    /// <summary>
    /// Identity helper that returns its argument as given; sfi below does the same for
    /// DriveInfoBox.
    /// </summary>
    internal static DbInfoBox* sfh(DbInfoBox* _Arg) => 
   _Arg;

    internal static DriveInfoBox* sfi(DriveInfoBox* _Arg) => 
   _Arg;

    /// <summary>
    /// Creates a live video stream by treating this wrapper as a CqGateway and passing every
    /// argument to svk unchanged; the returned stream handle is svk's.
    /// </summary>
    internal static s_QS_Stream* sfn(CgwLiveVideoStream* e, s_QS_LinkToTx* hLinkToTx, s_QS_DeviceAddress* pDevAddr, s_QS_VideoFormat* pVideoFormat, s_QS_FpsRequest* pFpsRequest, uint nFlags, uint nMacroContextID, s_QS_ConvertToFrame* pConvertToFrame) => 
   svk((CqGateway*)e, hLinkToTx, pDevAddr, pVideoFormat, pFpsRequest, nFlags, nMacroContextID, pConvertToFrame);

    /// <summary>
    /// Reads the int at offset 20 of the stream object and passes it first, with the result, to
    /// shg. The sibling callbacks below follow the same pattern with different target routines and
    /// detail pointers.
    /// </summary>
    internal static void sfy(CgwLiveVideoStream* e, e_QS_RESULT result)
    {
        shg(*(int*)((long)e + 20L), result);
    }

    internal static void sfz(CgwLiveVideoStream* e, e_QS_RESULT result)
    {
        shh(*(int*)((long)e + 20L), result);
    }

    internal static void sga(CgwLiveVideoStream* e, e_QS_RESULT eResult, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo)
    {
        shz(*(int*)((long)e + 20L), eResult, pMoreInfo);
    }

    internal static void sgb(CgwLiveVideoStream* e, e_QS_RESULT Result, s_QS_MoreInfoGotRequestToBeMaster* pMoreInfoGotRequestToBeMaster)
    {
        shy(*(int*)((long)e + 20L), Result, pMoreInfoGotRequestToBeMaster);
    }

    internal static void sgc(CgwLiveVideoStream* e, e_QS_RESULT result, s_QS_MoreInfoStartLiveCamera* pMoreInfo)
    {
        shf(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void sgd(CgwLiveVideoStream* e, e_QS_RESULT result)
    {
        shi(*(int*)((long)e + 20L), result);
    }

    internal static void sge(CgwLiveVideoStream* e, e_QS_RESULT result)
    {
        shj(*(int*)((long)e + 20L), result);
    }

    internal static void sgf(CgwLiveVideoStream* e, e_QS_RESULT result, s_QS_MoreInfoLiveFrame* pMoreInfo)
    {
        shu(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void sgg(CgwLiveVideoStream* e, e_QS_RESULT result, s_QS_MoreInfoConvertToFrame* pMoreInfo)
    {
        shv(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void sgh(CgwLiveVideoStream* e, e_QS_RESULT result, s_QS_MoreInfoSetPictureSettings* pMoreInfo)
    {
        shl(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void sgi(CgwLiveVideoStream* e, e_QS_RESULT result, s_QS_MoreInfoChangeLiveCameraParameters* pMoreInfo)
    {
        shm(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void sgj(CgwLiveVideoStream* e, e_QS_RESULT result, s_QS_Stream* hStream, s_QS_MoreInfoStartRecording* pMoreInfo)
    {
        shn(*(int*)((long)e + 20L), result, hStream, pMoreInfo);
    }

    internal static void sgk(CgwLiveVideoStream* e, e_QS_RESULT result, s_QS_Stream* hStream, s_QS_MoreInfoStopRecording* pMoreInfo)
    {
        sho(*(int*)((long)e + 20L), result, hStream, pMoreInfo);
    }

    internal static void sgl(CgwLiveVideoStream* e, e_QS_RESULT result, s_QS_DeviceAddress* pDevAddr, s_QS_MoreInfoPictureSettingsChanged* pMoreInfo)
    {
        shp(*(int*)((long)e + 20L), result, pDevAddr, pMoreInfo);
    }

    internal static void sgm(CgwLiveVideoStream* e, e_QS_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo)
    {
        shq(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void sgn(CgwLiveVideoStream* e, e_QS_RESULT result, s_QS_MoreInfoControlModeChanged* pMoreInfo)
    {
        shr(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    /// <summary>
    /// Unlike its siblings, this takes the raw message and pulls the detail pointer out itself; no
    /// result code is forwarded.
    /// </summary>
    internal static void sgo(CgwLiveVideoStream* e, s_QS_MSG* pQsMsg)
    {
        s_QS_MoreInfoRecordingDown* pMoreInfo;
        // The detail pointer is read as a 32-bit int from offset 60 of the message and converted
        // back to a pointer.
        pMoreInfo = (s_QS_MoreInfoRecordingDown*)*(int*)((long)pQsMsg + 60L);
        // A missing detail pointer drops the notification entirely, so shs never receives null.
        if (pMoreInfo != null) shs(*(int*)((long)e + 20L), pMoreInfo);
    }

    internal static void sgp(CgwLiveVideoStream* e, e_QS_RESULT eResult)
    {
        sht(*(int*)((long)e + 20L), eResult);
    }

    /// <summary>
    /// The CqPlayback notification handlers from here on have empty bodies: each accepts its
    /// arguments and returns without effect. Changing behaviour means filling in the handler, not
    /// redirecting a call.
    /// </summary>
    internal static void sij(CqPlayback* e, uint nMsgData)
    {
    }

    internal static void sik(CqPlayback* e, e_CQ_RESULT result, s_QS_MoreInfoDBGetTimeLimits* pMoreInfo, uint nContextID)
    {
    }

    internal static void sil(CqPlayback* e, e_CQ_RESULT result, s_QS_MoreInfoDBPointMap* pMoreInfo)
    {
    }

    internal static void sim(CqPlayback* e)
    {
    }

    internal static void sin(CqPlayback* e, e_CQ_RESULT result, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
    {
    }

    internal static void sio(CqPlayback* e, e_CQ_RESULT result)
    {
    }

    internal static void sip(CqPlayback* e, e_CQ_RESULT result)
    {
    }

    internal static void siq(CqPlayback* e, e_CQ_RESULT result, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo)
    {
    }

    internal static void sir(CqPlayback* e)
    {
    }

    internal static void sis(CqPlayback* e, s_QS_MoreInfoPlaybackFrame* pMoreInfo)
    {
    }

    internal static void sit(CqPlayback* e, s_QS_MoreInfoConvertToFrame* pMoreInfo)
    {
    }

    internal static void siu(CqPlayback* e, e_CQ_RESULT result)
    {
    }

    internal static void siv(CqPlayback* e, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo)
    {
    }

    internal static void siw(CqPlayback* e, e_CQ_RESULT result, s_QS_MoreInfoEpisodeProgress* pMoreInfo)
    {
    }

    internal static void six(CqPlayback* e, e_CQ_RESULT result)
    {
    }

    internal static void siy(CqPlayback* e, e_CQ_RESULT result)
    {
    }

    internal static void siz(CqPlayback* e, e_CQ_RESULT result)
    {
    }

    internal static void sja(CqPlayback* e, e_CQ_RESULT result)
    {
    }

    internal static void sjb(CqPlayback* e, e_CQ_RESULT result)
    {
    }

    internal static void sjc(CqPlayback* e, e_CQ_RESULT result)
    {
    }

    internal static void sjd(CqPlayback* e)
    {
    }

    /// <summary>
    /// Opens a database query by inserting 0 as the argument between the device address and the
    /// start time, and passes the rest to swe through the gateway view.
    /// </summary>
    internal static s_QS_DBQuery* sjg(CgwPlayback* e, s_QS_DB* hDB, s_QS_DeviceAddress* pDevAddr, s_QS_Time* pStartTime, s_QS_Time* pEndTime) => 
   swe((CqGateway*)e, hDB, pDevAddr, 0, pStartTime, pEndTime);

    /// <summary>
    /// Starts playback of a query by forwarding every argument unchanged to sxe; the bool is
    /// marshalled as one byte.
    /// </summary>
    internal static s_QS_Stream* sjp(CgwPlayback* e, s_QS_DeviceAddress* pDevAddr, s_QS_DBQuery* hQuery, int nPlaybackStep, uint nSpeedPercent, s_QS_DBPosition* pPos, e_QS_GetFrameData eGetFrameData, [MarshalAs(UnmanagedType.U1)] bool bEpisodesOnly, s_QS_ConvertToFrame* pFrame) => 
   sxe((CqGateway*)e, pDevAddr, hQuery, nPlaybackStep, nSpeedPercent, pPos, eGetFrameData, bEpisodesOnly, pFrame);

    /// <summary>
    /// Like the live-stream callbacks, this reads the int at offset 20 and forwards it with the
    /// result and device address to smm.
    /// </summary>
    internal static void sjx(CgwPlayback* e, e_QS_RESULT result, s_QS_DeviceAddress* pDevAddress)
    {
        smm(*(int*)((long)e + 20L), result, pDevAddress);
    }

    internal static void sjy(CgwPlayback* e, e_QS_RESULT result)
    {
        smn(*(int*)((long)e + 20L), result);
    }

    internal static void sjz(CgwPlayback* e, e_QS_RESULT result, s_QS_MoreInfoDBGetTimeLimits* pMoreInfo, uint nContextID)
    {
        smp(*(int*)((long)e + 20L), result, pMoreInfo, nContextID);
    }

    /// <summary>
    /// Reports failures only. A zero result produces no call at all. A nonzero result goes to smq,
    /// the same routine skb uses, with a null point map, so smq must accept null there.
    /// </summary>
    internal static void ska(CgwPlayback* e, e_QS_RESULT result, uint nNewContextID)
    {
        if (result != 0)
        {
            smq(*(int*)((long)e + 20L), result, null);
        }
    }

    internal static void skb(CgwPlayback* e, e_QS_RESULT result, s_QS_MoreInfoDBPointMap* pMoreInfo)
    {
        smq(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void skc(CgwPlayback* e, e_QS_RESULT result)
    {
        smo(*(int*)((long)e + 20L), result);
    }

    internal static void skd(CgwPlayback* e, e_QS_RESULT result, s_QS_MoreInfoDBGetFrame* pMoreInfo)
    {
        smu(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void ske(CgwPlayback* e, e_QS_RESULT result)
    {
        smr(*(int*)((long)e + 20L), result);
    }

    internal static void skf(CgwPlayback* e, e_QS_RESULT result, s_QS_MoreInfoDBGetFrameByPosition* pMoreInfo)
    {
        smv(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void skg(CgwPlayback* e, e_QS_RESULT result, s_QS_MoreInfoDBGetFrameByTime* pMoreInfo)
    {
        smw(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void skh(CgwPlayback* e, e_QS_RESULT result, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
    {
        smi(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void ski(CgwPlayback* e, e_QS_RESULT result)
    {
        smj(*(int*)((long)e + 20L), result);
    }

    internal static void skj(CgwPlayback* e, e_QS_RESULT result)
    {
        smk(*(int*)((long)e + 20L), result);
    }

    internal static void skk(CgwPlayback* e, e_QS_RESULT result)
    {
        sml(*(int*)((long)e + 20L), result);
    }

    internal static void skl(CgwPlayback* e, e_QS_RESULT eResult, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo)
    {
        smz(*(int*)((long)e + 20L), eResult, pMoreInfo);
    }

    /// <summary>
    /// Frame delivery carries no result code; only the detail pointer goes on to sms.
    /// </summary>
    internal static void skm(CgwPlayback* e, s_QS_MoreInfoPlaybackFrame* pMoreInfo)
    {
        sms(*(int*)((long)e + 20L), pMoreInfo);
    }

    internal static void skn(CgwPlayback* e, e_QS_RESULT result, s_QS_MoreInfoConvertToFrame* pMoreInfo)
    {
        smt(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void sko(CgwPlayback* e, e_QS_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo)
    {
        smx(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void skp(CgwPlayback* e, e_QS_RESULT result, s_QS_MoreInfoEpisodeProgress* pMoreInfo)
    {
        smy(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void skw(CgwPlayback* e, e_QS_RESULT result)
    {
        smc(*(int*)((long)e + 20L), result);
    }

    internal static void skx(CgwPlayback* e, e_QS_RESULT result)
    {
        smd(*(int*)((long)e + 20L), result);
    }

    internal static void sky(CgwPlayback* e, e_QS_RESULT result)
    {
        sme(*(int*)((long)e + 20L), result);
    }

    internal static void skz(CgwPlayback* e, e_QS_RESULT result)
    {
        smf(*(int*)((long)e + 20L), result);
    }

    internal static void sla(CgwPlayback* e, e_QS_RESULT result)
    {
        smg(*(int*)((long)e + 20L), result);
    }

    internal static void slb(CgwPlayback* e, e_QS_RESULT result)
    {
        smh(*(int*)((long)e + 20L), result);
    }

    /// <summary>
    /// Reads the int at offset 8 of the playback object and hands it to tfn with the message data
    /// and a fixed false flag; the answer returns as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool slg(CqPlayback* e, uint nMsgData) => 
   tfn(*(int*)((long)e + 8L), nMsgData, false);

    /// <summary>
    /// Resets a playback record in place. The scalar fields at 16, 28, 36, 40 and 44 are zeroed
    /// outright. The fields at 20, 24 and 32 are treated as pointers: their targets are cleared but
    /// the pointers themselves stay set.
    /// </summary>
    internal static void sll(CqPlayback* e)
    {
        *(int*)((long)e + 16L) = 0;
        *(int*)((long)e + 28L) = 0;
        *(int*)((long)e + 36L) = 0;
        *(int*)((long)e + 40L) = 0;
        *(int*)((long)e + 44L) = 0;
        // A non-null position is marked invalid with the empty-status flag, so afterwards
        // IsDbPositionValid reports false and GetDbPositionStatus returns 7.
        if (*(int*)((long)e + 20L) != 0)
        {
            SetDbPositionInvalid(*(int*)((long)e + 20L), true);
        }

        if (*(int*)((long)e + 24L) != 0)
        {
            // Zeroes 136 bytes at the address stored at offset 24, so that block must be at least
            // that large.
            memset(*(int*)((long)e + 24L), 0, 136u);
        }

        // Without a device address there is nothing left to clear, so the method ends here.
        if (*(int*)((long)e + 32L) == 0)
        {
            return;
        }

        QSR_ClearDevAddr(*(int*)((long)e + 32L));
    }

    /// <summary>
    /// Writes fixed values into a position record: 16 at offset 0, -1 at offsets 4 and 8, and 7 or
    /// 0 at offset 12. A null pointer is ignored.
    /// </summary>
    internal static void SetDbPositionInvalid(s_QS_DBPosition* pPos, [MarshalAs(UnmanagedType.U1)] bool bSetDbEmptyStatus)
    {
        if (pPos == null)
        {
            return;
        }

        *(int*)pPos = 16;
        *(int*)((long)pPos + 4L) = -1;
        *(int*)((long)pPos + 8L) = -1;
        // The flag only chooses the value at offset 12: true stores 7, false stores 0. The two -1
        // fields are written either way.
        if (!bSetDbEmptyStatus)
        {
            *(int*)((long)pPos + 12L) = 0;
        }
        else
        {
            *(int*)((long)pPos + 12L) = 7;
        }
    }

    /// <summary>
    /// A position is valid only when it is non-null, the int at offset 4 is at least 0 and the int
    /// at offset 8 is above 0. After SetDbPositionInvalid both fields hold -1, so the first test
    /// fails. For example, 3 and 1 pass, while 3 and 0 fail.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDbPositionValid(s_QS_DBPosition* pPos)
    {
        return (pPos == null) ? false : ((*(int*)((long)pPos + 4L) < 0) ? false : (*(int*)((long)pPos + 8L) > 0));
    }

    /// <summary>
    /// Null yields 0. Otherwise the int at offset 12 is cast to the enum, so this reports the 0 or
    /// 7 that SetDbPositionInvalid last wrote, or any value stored there elsewhere.
    /// </summary>
    internal static e_QS_DBPositionStatus GetDbPositionStatus(s_QS_DBPosition* pPos) => 
   (e_QS_DBPositionStatus)((pPos == null) ? 0 : *(int*)((long)pPos + 12L));

    /// <summary>
    /// Each nucleus callback forwards the int at offset 20, with the result and its list detail, to
    /// a matching routine.
    /// </summary>
    internal static void snq(CgwNucleus* e, e_QS_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo)
    {
        sol(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void snr(CgwNucleus* e, e_QS_RESULT result, s_QS_MoreInfoGetListOfConductors* pMoreInfo)
    {
        som(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void sns(CgwNucleus* e, e_QS_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
    {
        son(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void snt(CgwNucleus* e, e_QS_RESULT result, s_QS_MoreInfoGetListOfWorkstations* pMoreInfo)
    {
        soo(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void snu(CgwNucleus* e, e_QS_RESULT result, s_QS_MoreInfoGetListOfTxs* pMoreInfo)
    {
        sop(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void snv(CgwNucleus* e, e_QS_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo)
    {
        soq(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    /// <summary>
    /// Unpacks a raw message: the result code comes from offset 4 and the payload from offset 60,
    /// the same payload offset sgo reads, before both go to sor.
    /// </summary>
    internal static void snw(CgwNucleus* e, s_QS_MSG* pMsg)
    {
        sor(*(int*)((long)e + 20L), (e_QS_RESULT)(*(int*)((long)pMsg + 4L)), *(int*)((long)pMsg + 60L));
    }

    internal static void snx(CgwNucleus* e, e_QS_RESULT eResult, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
    {
        sos(*(int*)((long)e + 20L), eResult, pMoreInfo);
    }

    internal static void sny(CgwNucleus* e, e_QS_RESULT eResult, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo)
    {
        sot(*(int*)((long)e + 20L), eResult, pMoreInfo);
    }

    /// <summary>
    /// Calls the two-argument soc overload with uint.MaxValue as the second argument.
    /// </summary>
    internal static e_CQ_RESULT soc(CqNucleus* e) => 
   soc(e, uint.MaxValue);

    /// <summary>
    /// Queries site information through sva using the int at offset 4 of the nucleus, then casts
    /// the result code to the CQ enum.
    /// </summary>
    internal static e_CQ_RESULT sou(CqNucleus* e, s_QS_MySiteInfo* pMySiteInfo) => 
   ConvertToCqResult(sva(*(int*)((long)e + 4L), pMySiteInfo));

    /// <summary>
    /// Returns the int stored at offset 764 of the site, reinterpreted as an assistant link
    /// pointer; it is not checked.
    /// </summary>
    internal static s_QS_LinkToAssistant* sow(CqSite* e) => 
   (s_QS_LinkToAssistant*)*(int*)((long)e + 764L);

    /// <summary>
    /// Opens a database through the gateway view of the wrapper; the returned handle comes from
    /// tbs.
    /// </summary>
    internal static s_QS_DB* spb(CgwDatabase* e, s_QS_LinkToAssistant* hAssistantLink, s_QS_DBInformation* pDBInformation) => 
   tbs((CqGateway*)e, hAssistantLink, pDBInformation);

    /// <summary>
    /// Database callbacks forward the int at offset 20, plus the result and details, to their
    /// matching routines.
    /// </summary>
    internal static void spt(CgwDatabase* e, e_QS_RESULT result, s_QS_DeviceAddress* pDevAddr, s_QS_MoreInfoOpenDB* pMoreInfoOpenDB)
    {
        sre(*(int*)((long)e + 20L), result, pDevAddr, pMoreInfoOpenDB);
    }

    internal static void spu(CgwDatabase* e, e_QS_RESULT result)
    {
        srf(*(int*)((long)e + 20L), result);
    }

    internal static void spv(CgwDatabase* e, e_QS_RESULT result, s_QS_DB* hDatabase)
    {
        srg(*(int*)((long)e + 20L), result, hDatabase);
    }

    internal static void spw(CgwDatabase* e, e_QS_RESULT result, s_QS_MoreInfoDBGetListOfTxs* pMoreInfo)
    {
        srh(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    /// <summary>
    /// The new context ID passes through untouched, after the detail pointer.
    /// </summary>
    internal static void spx(CgwDatabase* e, e_QS_RESULT result, s_QS_MoreInfoDBGetListOfDevices* pMoreInfo, uint nNewContextID)
    {
        sri(*(int*)((long)e + 20L), result, pMoreInfo, nNewContextID);
    }

    internal static void spy(CgwDatabase* e, e_QS_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo)
    {
        srk(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void spz(CgwDatabase* e, e_QS_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
    {
        srl(*(int*)((long)e + 20L), eResult, pMoreInfo);
    }

    internal static void sqa(CgwDatabase* e, e_QS_RESULT eResult)
    {
        srm(*(int*)((long)e + 20L), eResult);
    }

    internal static void sqb(CgwDatabase* e, e_QS_RESULT eResult)
    {
        srn(*(int*)((long)e + 20L), eResult);
    }

    internal static void sqc(CgwDatabase* e, e_QS_RESULT eResult)
    {
        sro(*(int*)((long)e + 20L), eResult);
    }

    internal static void sqd(CgwDatabase* e, e_QS_RESULT eResult)
    {
        srp(*(int*)((long)e + 20L), eResult);
    }

    internal static void sqe(CgwDatabase* e, e_QS_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible)
    {
        srq(*(int*)((long)e + 20L), eResult, pMoreInfoIsBookmarkDBAccessible);
    }

    internal static void sqf(CgwDatabase* e, e_QS_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields)
    {
        srt(*(int*)((long)e + 20L), eResult, pMoreInfoGetBookmarkCurrentFields);
    }

    internal static void sqg(CgwDatabase* e, e_QS_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark)
    {
        srr(*(int*)((long)e + 20L), eResult, pMoreInfoAddBookmark);
    }

    internal static void sqh(CgwDatabase* e, e_QS_RESULT eResult)
    {
        srs(*(int*)((long)e + 20L), eResult);
    }

    /// <summary>
    /// Zeroes the two ints at offsets 16 and 20 of the database record; nothing they might refer to
    /// is released here.
    /// </summary>
    internal static void srd(CqDatabase* e)
    {
        *(int*)((long)e + 16L) = 0;
        *(int*)((long)e + 20L) = 0;
    }

    /// <summary>
    /// Builds a synchronization over nQueryCount query handles from ahQueries via sxi, so the array
    /// must hold at least that many entries.
    /// </summary>
    internal static s_QS_Synchronize* ssf(CgwSync* e, uint nQueryCount, s_QS_DBQuery** ahQueries) => 
   sxi((CqGateway*)e, nQueryCount, ahQueries);

    /// <summary>
    /// Sync callbacks forward the int at offset 20 and the result to a routine matching each event.
    /// </summary>
    internal static void ssj(CgwSync* e, e_QS_RESULT result)
    {
        ssv(*(int*)((long)e + 20L), result);
    }

    internal static void ssk(CgwSync* e, e_QS_RESULT result)
    {
        ssw(*(int*)((long)e + 20L), result);
    }

    internal static void ssl(CgwSync* e, e_QS_RESULT result)
    {
        ssx(*(int*)((long)e + 20L), result);
    }

    internal static void ssm(CgwSync* e, e_QS_RESULT result)
    {
        ssy(*(int*)((long)e + 20L), result);
    }

    /// <summary>
    /// Starts a live audio stream. Here nFlags comes before the device address, unlike the video
    /// call, and the arguments reach tcq in this order.
    /// </summary>
    internal static s_QS_Stream* stf(CgwLiveAudioStream* e, s_QS_LinkToTx* hLinkToTx, uint nFlags, s_QS_DeviceAddress* pDevAddr, s_QS_AudioFormat* pAudioFormat, uint nMacroContextID) => 
   tcq((CqGateway*)e, hLinkToTx, nFlags, pDevAddr, pAudioFormat, nMacroContextID);

    /// <summary>
    /// Audio callbacks follow the same offset-20 forwarding as the video ones.
    /// </summary>
    internal static void stk(CgwLiveAudioStream* e, e_QS_RESULT result, s_QS_MoreInfoStartLiveMicrophone* pMoreInfo)
    {
        suc(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void stl(CgwLiveAudioStream* e, e_QS_RESULT result)
    {
        sud(*(int*)((long)e + 20L), result);
    }

    internal static void stm(CgwLiveAudioStream* e, e_QS_RESULT result)
    {
        sue(*(int*)((long)e + 20L), result);
    }

    internal static void stn(CgwLiveAudioStream* e, e_QS_RESULT result, s_QS_MoreInfoLiveFrame* pMoreInfo)
    {
        suh(*(int*)((long)e + 20L), result, pMoreInfo);
    }

    internal static void sto(CgwLiveAudioStream* e, e_QS_RESULT result, s_QS_Stream* hStream, s_QS_MoreInfoStartRecording* pMoreInfo)
    {
        suf(*(int*)((long)e + 20L), result, hStream, pMoreInfo);
    }

    internal static void stp(CgwLiveAudioStream* e, e_QS_RESULT result, s_QS_Stream* hStream, s_QS_MoreInfoStopRecording* pMoreInfo)
    {
        sug(*(int*)((long)e + 20L), result, hStream, pMoreInfo);
    }

    /// <summary>
    /// A plain numeric cast: each QS result keeps its integer value, so 0 stays 0. The two enums
    /// must therefore share their numbering.
    /// </summary>
    internal static e_CQ_RESULT ConvertToCqResult(e_QS_RESULT res) => 
   (e_CQ_RESULT)res;

    /// <summary>
    /// Accepts the logging switch and ignores it.
    /// </summary>
    internal static void SetLogging([MarshalAs(UnmanagedType.U1)] bool bLogging)
    {
    }

    /// <summary>
    /// Constructs an empty box holding a zero pointer, which tfs treats as nothing to free.
    /// </summary>
    internal static DeviceMapBox* tfr(DeviceMapBox* e)
    {
        *(int*)e = 0;
        return e;
    }

    /// <summary>
    /// Stores a fresh copy made by CopyDeviceMap, so the box owns that copy rather than the
    /// caller's map.
    /// </summary>
    internal static DeviceMapBox* tfr(DeviceMapBox* e, s_QS_DeviceMap* pDeviceMap)
    {
        *(int*)e = CopyDeviceMap(pDeviceMap);
        return e;
    }

    /// <summary>
    /// Move construction: takes dmb's pointer and zeroes dmb. Only this box will then free the map
    /// in tfs, and the source is left empty.
    /// </summary>
    internal static DeviceMapBox* tfr(DeviceMapBox* e, DeviceMapBox* dmb)
    {
        *(int*)e = *(int*)dmb;
        *(int*)dmb = 0;
        return e;
    }

    /// <summary>
    /// Frees the owned map when the pointer is nonzero. The pointer is left as it is, so a box must
    /// be destroyed only once.
    /// </summary>
    internal static void tfs(DeviceMapBox* e)
    {
        if (*(int*)e == 0)
        {
            return;
        }

        FreeDeviceMap(*(int*)e);
    }

    /// <summary>
    /// Sets up a waiter. The awaited request number at offset 0 starts at 0. Offset 4 receives a
    /// Win32 event created with default security, auto-reset, initially unsignaled and unnamed.
    /// </summary>
    internal static RequestSyncer* tfu(RequestSyncer* e)
    {
        *(int*)e = 0;
        *(int*)((long)e + 4L) = 0;
        *(int*)((long)e + 4L) = CreateEventA(0, 0, 0, 0);
        return e;
    }

    /// <summary>
    /// Closes the event handle when one was created; a zero handle is skipped.
    /// </summary>
    internal static void tfv(RequestSyncer* e)
    {
        if (*(int*)((long)e + 4L) == 0)
        {
            return;
        }

        CloseHandle(*(int*)((long)e + 4L));
    }

    /// <summary>
    /// Signals the event only when a request is being awaited and its number matches. For example,
    /// stored 5 with requestNumber 5 sets the event, requestNumber 6 does nothing, and a stored 0
    /// ignores every completion.
    /// </summary>
    internal static void tfx(RequestSyncer* e, uint requestNumber)
    {
        if (*(int*)e == 0)
        {
            return;
        }
        // The unsigned number is compared as an int, so values above int.MaxValue match their
        // negative stored counterparts.
        if ((int)requestNumber != *(int*)e)
        {
            return;
        }

        SetEvent(*(int*)((long)e + 4L));
    }

    /// <summary>
    /// Forwards to mnp with the same string object and character pointer.
    /// </summary>
    internal static std.ec* rvs(std.ec* e, sbyte* _Ptr) => 
   mnp(e, _Ptr);

    /// <summary>
    /// Views the string as std.ft and returns the character pointer that mnw yields.
    /// </summary>
    internal static sbyte* tfy(std.ec* e) => 
   mnw((std.ft*)e);

    /// <summary>
    /// True unless the reason field still holds uint.MaxValue.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool tgh() => 
   __native_dllmain_reason != uint.MaxValue;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool tgi() => 
   __native_dllmain_reason == 1u;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool tgj() => 
   __native_dllmain_reason == 0u;

    /// <summary>
    /// True when the reason is uint.MaxValue or is neither 1 nor 0. For example, 2 gives true, and
    /// 1 or 0 give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool tgk() => 
   tgh() ? (!tgi() && !tgj()) : true;

    /// <summary>
    /// Always throws, wrapping both the primary and the nested exception so neither is lost.
    /// </summary>
    internal static void tgl(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Always throws; the overload below also attaches the inner exception.
    /// </summary>
    internal static void tgm(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void tgm(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to the module uninitializer's handler list.
    /// </summary>
    internal static void tgn(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Copies a native GUID into a managed Guid field by field: a uint at offset 0, two ushorts at
    /// 4 and 6, then the eight bytes at 8 through 15 in order, matching the native GUID layout.
    /// </summary>
    [SecuritySafeCritical]
    internal static Guid tgo(_GUID* guid)
    {
        Guid guid1 = new Guid((uint)(*(int*)guid), *(ushort*)((long)guid + 4L), *(ushort*)((long)guid + 6L), *(byte*)((long)guid + 8L + 1 * 0), *(byte*)((long)guid + 9L), *(byte*)((long)guid + 8L + 1 * 2), *(byte*)((long)guid + 8L + 1 * 3), *(byte*)((long)guid + 8L + 1 * 4), *(byte*)((long)guid + 8L + 1 * 5), *(byte*)((long)guid + 8L + 1 * 6), *(byte*)((long)guid + 8L + 1 * 7));
        return guid1;
    }

    /// <summary>
    /// Ignores the cookie and returns 0; the KeepAlive call only keeps a boxed value reachable.
    /// </summary>
    [SecuritySafeCritical]
    internal static int tgr(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// When tgs() is true and mip is false, the answer is true at once. Otherwise it is true only
    /// if tgt() is true, mir is false and the native startup state is 0. tgt() is consulted only on
    /// that second path.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool tgu() => 
   (!tgs() || mip) ? ((!tgt() || mir || (int)__native_startup_state != 0) ? false : true) : true;

    /// <summary>
    /// Reports the miq flag as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool tgv() => 
   miq;

    /// <summary>
    /// The reset helpers from here on each clear one static: counters to 0, a flag to false, or a
    /// progress state back to Uninitialized.
    /// </summary>
    internal static void tgx()
    {
        mih = 0;
    }

    internal static void tgy()
    {
        mhx = 0;
    }

    internal static void tgz()
    {
        mic = false;
    }

    internal static void tha()
    {
        mik = Progress.State.Uninitialized;
    }

    internal static void thb()
    {
        mif = Progress.State.Uninitialized;
    }

    internal static void thc()
    {
        min = Progress.State.Uninitialized;
    }

    internal static void thd()
    {
        mia = Progress.State.Uninitialized;
    }

    /// <summary>
    /// Reports the default-appdomain load failure through thv with a fixed message, then continues
    /// with tgw.
    /// </summary>
    [SecurityCritical]
    internal static void thf(LanguageSupport* e)
    {
        thv((ady*)e, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        tgw();
    }
}
