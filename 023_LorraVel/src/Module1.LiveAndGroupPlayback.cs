/*
 * Maps playback position and speed to a playback state, reads and writes fields of playback,
 * playback group, live audio, live video and recorder objects through raw pointers, and tears a
 * recorder down. qhr produces a PlaybackCurrentState, which IsPlaybackCurrentStateOfPlay (directly
 * or through qms) sorts into moving or not. The live audio and live video activation parameter
 * blocks are handled by fixed byte offsets: qnq and qqk zero them, the setters copy caller data
 * into those offsets, and the getters read them back, some after first stepping back a fixed
 * distance from the pointer they receive. qsx releases recorder resources in a fixed order,
 * starting with qsy, and then resets every lifecycle flag.
 */
using System;
using System.Runtime.InteropServices;
using unsigned = System.UInt32;

internal partial class Module1
{

/// <summary>
/// The position only matters when the step is zero. For steps of 1 or -1 the speed is checked, and
/// any other step is judged only by its sign. Traces: step 0 with eState OnFrame gives TX_OnFrame;
/// step -1 at 50 percent gives TX_SpeedLT100; step 1 at 150 percent gives TX_Forward; step 2 at 50
/// percent also gives TX_Forward; step -3 gives TX_Backward.
/// </summary>
internal static unsafe PlaybackCurrentState qhr(int nPlayStep, unsigned nPlaySpeedPercent, s_QS_DBPosition *pCurPos)
{
    PlaybackCurrentState calc_deref;
    // A null position gives Undefined for every step and speed, even though the non-zero steps
    // never read the position.
    if (pCurPos == null)
    {
        calc_deref = PlaybackCurrentState.Undefined;
        return calc_deref;
    }
    else
    {
        switch (nPlayStep)
        {
            case 0:
                switch (pCurPos->eState)
                {
                    case e_QS_DBPosState.QS_DBPOS_NotInDatabase:
                        calc_deref = PlaybackCurrentState.TX_NotInDatabase;
                        return calc_deref;
                        break;
                    case e_QS_DBPosState.QS_DBPOS_BeforeStartOfFile:
                        calc_deref = PlaybackCurrentState.TX_BeforeDataStartTime;
                        return calc_deref;
                        break;
                    case e_QS_DBPosState.QS_DBPOS_PastEndOfFile:
                        calc_deref = PlaybackCurrentState.TX_AtEndOfData;
                        return calc_deref;
                        break;
                    case e_QS_DBPosState.QS_DBPOS_WaitingForData:
                        calc_deref = PlaybackCurrentState.TX_WaitingForData;
                        return calc_deref;
                        break;
                    case e_QS_DBPosState.QS_DBPOS_WaitingForNextPacket:
                        calc_deref = PlaybackCurrentState.TX_WaitingForNextPacket;
                        return calc_deref;
                        break;
                    case e_QS_DBPosState.QS_DBPOS_OnFrame:
                        calc_deref = PlaybackCurrentState.TX_OnFrame;
                        return calc_deref;
                        break;
                }
                // Reached for any eState not listed above.
                calc_deref = PlaybackCurrentState.Undefined;
                return calc_deref;
                break;
            case 1:
                // Exactly 100 percent still counts as TX_SpeedLT100. Above 100, control falls
                // through to the sign test below.
                if (nPlaySpeedPercent <= 100)
                {
                    calc_deref = PlaybackCurrentState.TX_SpeedLT100;
                    return calc_deref;
                }
                break;
            case -1:
                if (nPlaySpeedPercent <= 100)
                {
                    calc_deref = PlaybackCurrentState.TX_SpeedLT100;
                    return calc_deref;
                }
                break;
        }
        // Step 0 never reaches this test, because every path in case 0 returns, so only non-zero
        // steps land here.
        if (nPlayStep > 0)
        {
            calc_deref = PlaybackCurrentState.TX_Forward;
        }
        else
        {
            calc_deref = PlaybackCurrentState.TX_Backward;
        }
    }
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static bool IsPlaybackCurrentStateOfPlay(PlaybackCurrentState state)
{
    bool calc_deref;
    switch (state)
    {
        case PlaybackCurrentState.TX_Forward:
        case PlaybackCurrentState.TX_Backward:
        case PlaybackCurrentState.TX_SpeedGT100:
        case PlaybackCurrentState.TX_SpeedLT100:
            calc_deref = true;
            return calc_deref;
            break;
    }
    calc_deref = false;
    return calc_deref;
}

/// <summary>
/// Runs qeu on the block first, then releases the block only when bit 0 of A_0 is set. For example,
/// A_0 = 1 cleans up and releases, while A_0 = 0 or 2 only cleans up. In both cases the same
/// address that came in is returned.
/// </summary>
internal static unsafe void* qhz(CqxPlayback.ActivateParams *e, unsigned A_0)
{
    // Code starts here
    qeu(e);
    if ((((uint)(A_0) & (uint)(1))) != 0)
    {
        delete((void*)e);
    }
    // '* Code ends here
    return (void*)e;
}

internal static unsafe CqSync.Status qiq(CqSync *e)
{
    // Converts the raw stored status field to the CqSync.Status enum without checking its range.
    CqSync.Status calc_deref = (CqSync.Status)(e->Status_mDelegate);
    return calc_deref;
}

internal static unsafe void qir(CqxPlaybackGroup *e, e_CQ_RESULT result)
{
}

internal static unsafe void qis(CqxPlaybackGroup *e, e_CQ_RESULT result)
{
}

internal static unsafe void qit(CqxPlaybackGroup *e, e_CQ_RESULT result)
{
}

internal static unsafe void qiu(CqxPlaybackGroup *e)
{
}

internal static unsafe void qiv(CqxPlaybackGroup *e, e_CQ_RESULT result)
{
}

internal static unsafe void qiw(CqxPlaybackGroup *e)
{
}

internal static unsafe void qix(CqxPlaybackGroup *e)
{
}

internal static unsafe void qiy(CqxPlaybackGroup *e, unsigned nPlaybackId)
{
}

internal static unsafe void qiz(CqxPlaybackGroup *e, unsigned nPlaybackId)
{
}

internal static unsafe void qja(CqxPlaybackGroup *e, unsigned nPlaybackId)
{
}

internal static unsafe void qjb(CqxPlaybackGroup *e)
{
}

internal static unsafe void qjc(CqxPlaybackGroup *e, CqxPlayback *pPlayback, e_CQ_RESULT result, s_QS_Frame *hPlaybackCurFrame, [MarshalAs(UnmanagedType.U1)] bool bFoundExact, s_QS_DBPosition *pFoundPos)
{
}

internal static unsafe void qjd(CqxPlaybackGroup *e, CqxPlayback *pPlayback, e_CQ_RESULT result)
{
}

internal static unsafe void qje(CqxPlaybackGroup *e, CqxPlayback *pPlayback, e_CQ_RESULT result)
{
}

internal static unsafe void qjf(CqxPlaybackGroup *e, CqxPlayback *pPlayback, e_CQ_RESULT result)
{
}

internal static unsafe s_QS_DBQuery* qji(CqPlayback *e)
{
    s_QS_DBQuery* calc_deref = (e->query_mDelegate);
    return calc_deref;
}

/// <summary>
/// Copies the step, speed percent, frame-data mode and episodes-only flag out through four
/// out-pointers in one call. All four are written unconditionally, so none of them may be null.
/// </summary>
internal static unsafe void qjj(CqPlayback *e, int *nStep, unsigned *nSpeedPercent, e_QS_GetFrameData *eGetFrameData, bool *bEpisodesOnly)
{
    *nStep = e->nPlayStep_mDelegate;
    *nSpeedPercent = e->nPlaySpeedPercent_mDelegate;
    *eGetFrameData = e->eGetFrameData_mDelegate;
    *bEpisodesOnly = e->bEpisodesOnly_mDelegate;
}

internal static unsafe void qjk(CqxPlayback *e, s_QS_VideoOutput *hOutput)
{
    e->hOutput_mDelegate = hOutput;
}

internal static unsafe void qjl(CqxPlayback *e, s_QS_AudioOutput *hOutput)
{
    e->hAudioOutput_mDelegate = hOutput;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qjm(CqxPlayback *e)
{
    // Any non-zero value in the stored flag counts as activated.
    bool calc_deref = ((e->bIOActivated_mDelegate != 0) ? true : false);
    return calc_deref;
}

internal static unsafe s_QS_VideoOutput* qjn(CqxPlayback *e)
{
    s_QS_VideoOutput* calc_deref = (e->hOutput_mDelegate);
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qkc(CqxPlaybackGroup *e)
{
    // qkc, qkh, qkj and qkl each test the group state against one value, so at most one of them is
    // true at a time.
    bool calc_deref = (((e->ePlaybackGroupState_mDelegate == ePlaybackGroupState.PBS_Deactivating)) ? true : false);
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qkh(CqxPlaybackGroup *e)
{
    bool calc_deref = (((e->ePlaybackGroupState_mDelegate == ePlaybackGroupState.PBS_Activating)) ? true : false);
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qkj(CqxPlaybackGroup *e)
{
    bool calc_deref = (((e->ePlaybackGroupState_mDelegate == ePlaybackGroupState.PBS_Activated)) ? true : false);
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qkl(CqxPlaybackGroup *e)
{
    bool calc_deref = (((e->ePlaybackGroupState_mDelegate == ePlaybackGroupState.PBS_Defaulted)) ? true : false);
    return calc_deref;
}

/// <summary>
/// Counts the entries by walking the list from begin to end, so the cost grows with list length. An
/// empty list, where begin equals end, gives 0.
/// </summary>
internal static unsafe unsigned qle(CqxPlaybackGroup *e)
{
    unsigned calc_deref;
    // Code starts here
    var node = QSR_ListBegin(e->hPlaybackList_mDelegate);
    var count = 0U;
    while (node != QSR_ListEnd(e->hPlaybackList_mDelegate))
    {
        count++;
        node = QSR_ListNext(e->hPlaybackList_mDelegate, node);
    }
    calc_deref = count;
    // '* Code ends here
    return calc_deref;
}

/// <summary>
/// Finds a playback by id through the linear search in qmv, so the result is null when no entry
/// matches.
/// </summary>
internal static unsafe CqxPlayback* qlo(CqxPlaybackGroup *e, unsigned nPlaybackId)
{
    CqxPlayback* calc_deref = qmv(e->hPlaybackList_mDelegate, nPlaybackId);
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qms(CqxPlaybackGroup *e)
{
    // Takes the state that qmr computes for the group and reports whether it is one of the four
    // moving states.
    bool calc_deref = IsPlaybackCurrentStateOfPlay(qmr(e));
    return calc_deref;
}

/// <summary>
/// Returns the first entry whose nys value equals the id. If ids repeat, later entries are never
/// found. With no match, or an empty list, the result stays null.
/// </summary>
internal static unsafe CqxPlayback* qmv(s_QS_List *hPlaybackList, unsigned nPlaybackId)
{
    CqxPlayback* calc_deref;
    // Code starts here
    calc_deref = null;
    var node = QSR_ListBegin(hPlaybackList);
    while (node != QSR_ListEnd(hPlaybackList))
    {
        var playback = (CqxPlayback*)QSR_ListGetItem(node);
        if (nys(playback) == nPlaybackId)
        {
            calc_deref = playback;
            break;
        }
        node = QSR_ListNext(hPlaybackList, node);
    }
    // '* Code ends here
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qmx(s_QS_List *hList)
{
    bool calc_deref;
    // Code starts here
    calc_deref = ((QSR_ListBegin(hList) == QSR_ListEnd(hList)) ? true : false);
    // '* Code ends here
    return calc_deref;
}

internal static unsafe CqLiveAudioStream.Status qni(CqLiveAudioStream *e)
{
    CqLiveAudioStream.Status calc_deref = (CqLiveAudioStream.Status)(e->Status_mDelegate);
    return calc_deref;
}

internal static unsafe s_QS_LinkToTx* qnj(CqSite *e)
{
    s_QS_LinkToTx* calc_deref = (e->hTxLink_mDelegate);
    return calc_deref;
}

internal static unsafe CqAudioOutput.Status qnm(CqAudioOutput *e)
{
    CqAudioOutput.Status calc_deref = (CqAudioOutput.Status)(e->Status_mDelegate);
    return calc_deref;
}

internal static unsafe void qnn(CqxLiveAudio *e, e_CQ_RESULT result)
{
}

internal static unsafe void qno(CqxLiveAudio *e, e_CQ_RESULT result)
{
}

internal static unsafe void qnp(CqxLiveAudio *e)
{
}

/// <summary>
/// Clears each region of the live audio activation block at the offsets its setters use: 16 bytes
/// at 0 (the site address from qny), 256 at 16 (device name), 256 at 272 (site name), the device
/// address at 528, and 20 bytes at 548 (audio format). It ends with bUseDefault cleared and returns
/// the same block.
/// </summary>
internal static unsafe CqxLiveAudio.ActivateParams* qnq(CqxLiveAudio.ActivateParams *e)
{
    // Code starts here
    memset(e, 0, 16);
    memset((sbyte*)e + 16, 0, 256);
    memset((sbyte*)e + 272, 0, 256);
    QSR_ClearDevAddr((s_QS_DeviceAddress*)((sbyte*)e + 528));
    memset((sbyte*)e + 548, 0, 20);
    e->bUseDefault = 0;
    // '* Code ends here
    return e;
}

internal static unsafe void qnr(CqxLiveAudio.ActivateParams *e)
{
}

/// <summary>
/// Clears the same regions as qnq in a different order and returns nothing. The result is the same,
/// because the regions do not overlap.
/// </summary>
internal static unsafe void qnt(CqxLiveAudio.ActivateParams *e)
{
    // Code starts here
    memset((sbyte*)e + 16, 0, 256);
    memset((sbyte*)e + 272, 0, 256);
    memset(e, 0, 16);
    memset((sbyte*)e + 548, 0, 20);
    QSR_ClearDevAddr((s_QS_DeviceAddress*)((sbyte*)e + 528));
    e->bUseDefault = 0;
    // '* Code ends here
}

/// <summary>
/// Runs qnx before mmo releases the embedded stream, so qnx still sees the stream intact.
/// </summary>
internal static unsafe void qnw(CqxLiveAudio *e)
{
    // Code starts here
    qnx(e);
    mmo(&e->Stream_mDelegate);
    // '* Code ends here
}

/// <summary>
/// Copies exactly 16 bytes from the caller into the start of the activation block. A null source
/// leaves the block unchanged, and the same null check applies to each setter below.
/// </summary>
internal static unsafe void qny(CqxLiveAudio *e, byte *ipSite)
{
    // Code starts here
    if (ipSite != null)
    {
        memcpy(e->pActivateParams_mDelegate, ipSite, 16);
    }
    // '* Code ends here
}

internal static unsafe void qnz(CqxLiveAudio *e, s_QS_DeviceAddress *pDevAddr)
{
    // Code starts here
    if (pDevAddr != null)
    {
        // Writes into the device address region at offset 528, the same one that qnq clears and
        // qow compares.
        QSR_CopyDevAddr((s_QS_DeviceAddress*)((sbyte*)e->pActivateParams_mDelegate + 528), pDevAddr);
    }
    // '* Code ends here
}

internal static unsafe void qoa(CqxLiveAudio *e, s_QS_AudioFormat *pAudioFormat)
{
    // Code starts here
    if (pAudioFormat != null)
    {
        // Copies a fixed 20 bytes into the region at offset 548, the one qnq clears as 20 bytes.
        memcpy(((sbyte*)e->pActivateParams_mDelegate + 548), pAudioFormat, 20);
    }
    // '* Code ends here
}

internal static unsafe void qob(CqxLiveAudio *e, sbyte *siteName)
{
    // Code starts here
    if (siteName != null)
    {
        // Copies the string, including its terminator, into the region at offset 272, which qnq
        // clears as 256 bytes and qoi reads back.
        strcpy((sbyte*)e->pActivateParams_mDelegate + 272, siteName);
    }
    // '* Code ends here
}

internal static unsafe void qoc(CqxLiveAudio *e, sbyte *deviceName)
{
    // Code starts here
    if (deviceName != null)
    {
        // Copies the string, including its terminator, into the region at offset 16, which qoh
        // reads back.
        strcpy((sbyte*)e->pActivateParams_mDelegate + 16, deviceName);
    }
    // '* Code ends here
}

internal static unsafe sbyte* qoh(CqxLiveAudio *e)
{
    // Treats the argument as lying 1152 bytes past the start of a CqxLiveAudio, steps back to that
    // object, and returns its device-name region at offset 16 of the activation block.
    sbyte* calc_deref = ((sbyte*)((CqxLiveAudio*)((sbyte*)e - 1152))->pActivateParams_mDelegate + 16);
    return calc_deref;
}

internal static unsafe sbyte* qoi(CqxLiveAudio *e)
{
    // Uses the same 1152-byte step back as qoh but returns the site-name region at offset 272.
    sbyte* calc_deref = ((sbyte*)((CqxLiveAudio*)((sbyte*)e - 1152))->pActivateParams_mDelegate + 272);
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qow(CqxLiveAudio *e, s_QS_DeviceAddress *pDeviceAddress)
{
    // Compares the caller's address with the one stored at offset 528, after the same 1152-byte
    // step back. Any non-zero result from QSR_IsDevAddrEqual counts as equal.
    bool calc_deref = ((0 != QSR_IsDevAddrEqual((s_QS_DeviceAddress*)((sbyte*)((CqxLiveAudio*)((sbyte*)e - 1152))->pActivateParams_mDelegate + 528), pDeviceAddress)) ? true : false);
    return calc_deref;
}

/// <summary>
/// Same pattern as qhz: qnr runs first, and the block is released only when bit 0 of A_0 is set.
/// </summary>
internal static unsafe void* qpe(CqxLiveAudio.ActivateParams *e, unsigned A_0)
{
    // Code starts here
    qnr(e);
    if ((((uint)(A_0) & (uint)(1))) != 0)
    {
        delete((void*)e);
    }
    // '* Code ends here
    return (void*)e;
}

internal static unsafe CqLiveVideoStream.Status qpw(CqLiveVideoStream *e)
{
    // Converts the raw status field to the live video stream's Status enum.
    CqLiveVideoStream.Status calc_deref = (CqLiveVideoStream.Status)(e->Status_mDelegate);
    return calc_deref;
}

internal static unsafe void qpz(CqxRxLiveVideo *e, e_CQ_RESULT result, s_QS_MoreInfoStartLiveCamera *pMoreInfo)
{
}

internal static unsafe void qqa(CqxRxLiveVideo *e, e_CQ_RESULT result)
{
}

internal static unsafe void qqb(CqxRxLiveVideo *e, e_CQ_RESULT result)
{
}

internal static unsafe void qqc(CqxRxLiveVideo *e, e_CQ_RESULT result, s_QS_DB *hDb)
{
}

internal static unsafe void qqd(CqxRxLiveVideo *e, e_CQ_RESULT result, s_QS_DB *hDb)
{
}

internal static unsafe void qqe(CqxRxLiveVideo *e, e_CQ_RESULT result, s_QS_MoreInfoChangeLiveCameraParameters *pMoreInfo)
{
}

internal static unsafe void qqf(CqxRxLiveVideo *e, e_CQ_RESULT result, s_QS_MoreInfoControlModeChanged *pMoreInfo)
{
}

internal static unsafe void qqg(CqxRxLiveVideo *e)
{
}

internal static unsafe void qqh(CqxRxLiveVideo *e, s_QS_DB *hDb)
{
}

internal static unsafe CqRecorder* qqi(CqxRxLiveVideo *e)
{
    // Returns whatever pzn gives for the site object embedded in this live video receiver.
    CqRecorder* calc_deref = pzn(&e->_Site);
    return calc_deref;
}

internal static unsafe void qqj(CqxRxLiveVideo *e, e_CQ_RESULT result, s_QS_MoreInfoGotRequestToBeMaster *pMoreInfoGotRequestToBeMaster)
{
}

/// <summary>
/// Sets up the receive activation block: the device address at 16 is cleared, and zeroes are
/// written to bytes 0 to 15, the video format (36 bytes at 36), the fps request (16 bytes at 72)
/// and two 256-byte regions at 96 and 352. The block starts with no user info and the stay-master
/// control mode.
/// </summary>
internal static unsafe CqxRxLiveVideo.ActivateParams* qqk(CqxRxLiveVideo.ActivateParams *e)
{
    // Code starts here
    QSR_ClearDevAddr((s_QS_DeviceAddress*)((sbyte*)e + 16));
    memset(e, 0, 16);
    memset((sbyte*)e + 36, 0, 36);
    memset((sbyte*)e + 72, 0, 16);
    memset((sbyte*)e + 96, 0, 256);
    memset((sbyte*)e + 352, 0, 256);
    e->hUserInfo_mDelegate = null;
    e->nUserInfoSize_mDelegate = 0;
    e->eControlCommunicationMode_mDelegate = e_QS_ControlCommunicationMode.QS_STAY_MASTER_BECOME_MASTER_IF_NO_BUSY_AND_STAY_SLAVE;
    // '* Code ends here
    return e;
}

/// <summary>
/// Unlike qqk, leaves bytes 0 to 15 as they are and sets the mode to QS_NOT_USED. The user info
/// buffer is freed only if present and then set to null, so a repeated call does not free it twice.
/// </summary>
internal static unsafe void qql(CqxRxLiveVideo.ActivateParams *e)
{
    // Code starts here
    QSR_ClearDevAddr((s_QS_DeviceAddress*)((sbyte*)e + 16));
    memset((sbyte*)e + 36, 0, 36);
    memset((sbyte*)e + 72, 0, 16);
    memset((sbyte*)e + 96, 0, 256);
    memset((sbyte*)e + 352, 0, 256);
    e->eControlCommunicationMode_mDelegate = e_QS_ControlCommunicationMode.QS_NOT_USED;
    if (e->hUserInfo_mDelegate != null)
    {
        delete(e->hUserInfo_mDelegate);
        e->hUserInfo_mDelegate = null;
    }
    // '* Code ends here
}

/// <summary>
/// Same order as qnw: qqq runs before mmo releases the embedded stream.
/// </summary>
internal static unsafe void qqp(CqxRxLiveVideo *e)
{
    // Code starts here
    qqq(e);
    mmo(&e->Stream_mDelegate);
    // '* Code ends here
}

internal static unsafe void qqr(CqxRxLiveVideo *e, s_QS_DeviceAddress *pDevAddr)
{
    // Code starts here
    if (pDevAddr != null)
    {
        // Writes the device address into offset 16, the region that qrr compares against.
        QSR_CopyDevAddr((s_QS_DeviceAddress*)((sbyte*)e->pActivateParams_mDelegate + 16), pDevAddr);
    }
    // '* Code ends here
}

internal static unsafe void qqs(CqxRxLiveVideo *e, s_QS_VideoFormat *pVideoFormat)
{
    // Code starts here
    if (pVideoFormat != null)
    {
        // Copies a fixed 36 bytes, matching the video format region that qqk clears and qrc
        // returns.
        memcpy(((sbyte*)e->pActivateParams_mDelegate + 36), pVideoFormat, 36);
    }
    // '* Code ends here
}

internal static unsafe void qqt(CqxRxLiveVideo *e, s_QS_FpsRequest *pfpsRequest)
{
    // Code starts here
    if (pfpsRequest != null)
    {
        // Copies a fixed 16 bytes into offset 72, the fps request region that qrd returns.
        memcpy(((sbyte*)e->pActivateParams_mDelegate + 72), pfpsRequest, 16);
    }
    // '* Code ends here
}

internal static unsafe sbyte* qra(CqxRxLiveVideo *e)
{
    // Steps back 1312 bytes to the containing CqxRxLiveVideo and returns the 256-byte region at
    // offset 96 of its activation block.
    sbyte* calc_deref = ((sbyte*)((CqxRxLiveVideo*)((sbyte*)e - 1312))->pActivateParams_mDelegate + 96);
    return calc_deref;
}

internal static unsafe s_QS_VideoFormat* qrc(CqxRxLiveVideo *e)
{
    // Uses the same 1312-byte step back and returns the video format region at offset 36.
    s_QS_VideoFormat* calc_deref = (s_QS_VideoFormat*)((sbyte*)((CqxRxLiveVideo*)((sbyte*)e - 1312))->pActivateParams_mDelegate + 36);
    return calc_deref;
}

internal static unsafe s_QS_FpsRequest* qrd(CqxRxLiveVideo *e)
{
    // Unlike qra and qrc, reads the activation block pointer from e directly, without stepping
    // back.
    s_QS_FpsRequest* calc_deref = (s_QS_FpsRequest*)((sbyte*)e->pActivateParams_mDelegate + 72);
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qrr(CqxRxLiveVideo *e, s_QS_DeviceAddress *pDeviceAddress)
{
    // Compares the caller's address with the one at offset 16, after the 1312-byte step back. A
    // non-zero comparison result means equal.
    bool calc_deref = ((0 != QSR_IsDevAddrEqual((s_QS_DeviceAddress*)((sbyte*)((CqxRxLiveVideo*)((sbyte*)e - 1312))->pActivateParams_mDelegate + 16), pDeviceAddress)) ? true : false);
    return calc_deref;
}

internal static unsafe int qsp(int* _Time)
{
    // Returns the time from _time32 as seconds since the Unix epoch, and also stores it through
    // _Time when that pointer is not null.
    int calc_deref = _time32(_Time);
    return calc_deref;
}

internal static unsafe int SetCurrentDirectory(sbyte* lpPathName)
{
    // Calls the ANSI Win32 variant, which returns non-zero on success and zero on failure.
    int calc_deref = SetCurrentDirectoryA(lpPathName);
    return calc_deref;
}

internal static unsafe unsigned GetCurrentDirectory(unsigned nBufferLength, sbyte* lpBuffer)
{
    // Per Win32, returns the number of characters written, excluding the terminator, or the
    // required size including the terminator when the buffer is too small, or 0 on failure.
    unsigned calc_deref = GetCurrentDirectoryA(nBufferLength, lpBuffer);
    return calc_deref;
}

/// <summary>
/// Releases resources in a fixed order: the two message-linked entries through qsy, the lock, the
/// DLL, the mutex, the site list, then the debug objects. Each released handle is set to null and
/// its flag cleared, so the guarded steps are skipped on a later call.
/// </summary>
internal static unsafe void qsx(CqRecorder *e)
{
    // Code starts here
    qsy(e);
    qwn(e->LockThis_mDelegate);
    e->LockThis_mDelegate = null;
    QS_UnloadDLL(&e->Dll_mDelegate, e->bDLLLoaded_mDelegate);
    e->bDLLLoaded_mDelegate = 0;
    if (e->hMutex_mDelegate != null)
    {
        CloseHandle(e->hMutex_mDelegate);
        e->hMutex_mDelegate = null;
    }
    if (e->hSites_mDelegate != null)
    {
        QSR_DestroyList(e->hSites_mDelegate);
        e->hSites_mDelegate = null;
    }
    if (e->bDebugInitialized_mDelegate != 0)
    {
        TerminateDebugEntity(&e->DebugEntity_mDelegate);
        // Passes the address found at byte offset 51600 of the recorder. DebugStream is then
        // cleared separately.
        TerminateDebugStream((s_DebugStream**)((sbyte*)e + 51600));
        e->DebugStream_mDelegate = null;
        e->bDebugInitialized_mDelegate = 0;
    }
    if (e->bDebugDllInitialized_mDelegate != 0)
    {
        DebugTerminateOnce();
        e->bDebugDllInitialized_mDelegate = 0;
    }
    // Clears every lifecycle flag, including bDestroyed and bTerminated, leaving the recorder
    // marked as never initialized.
    e->bInitialized_mDelegate = 0;
    e->bStarted_mDelegate = 0;
    e->bActivated_mDelegate = 0;
    e->bActivatedCompletly_mDelegate = 0;
    e->bDestroyed_mDelegate = 0;
    e->bAppInitialized_mDelegate = 0;
    e->bLibsInitialized_mDelegate = 0;
    e->bTerminated_mDelegate = 0;
    // '* Code ends here
}

internal static unsafe void qsy(CqRecorder *e)
{
    // Code starts here
    if (e->DbAddEntry_mDelegate != null)
    {
        // Hands each stored entry to qur with its own code, 204 here and 210 below, then clears
        // the field so the entry is passed only once.
        qur(e, 204U, e->DbAddEntry_mDelegate);
        e->DbAddEntry_mDelegate = null;
    }
    if (e->hLiveVideo_mDelegate != null)
    {
        qur(e, 210U, e->hLiveVideo_mDelegate);
        e->hLiveVideo_mDelegate = null;
    }
    // '* Code ends here
}

/// <summary>
/// Reads a path into szLorraVelDllPath, then copies into szValnebexDirPath the prefix up to and
/// including the third backslash from the end. Trace "C:\a\b\c\d.dll" (length 14): scanning back
/// from index 13 finds backslashes at 8, 6 and 4. The five bytes "C:\a\" are copied, with the
/// terminator at index 5, so the buffer needs at least 6 bytes.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qta(sbyte* szValnebexDirPath, unsigned nValnebexDirBufSize, sbyte* szLorraVelDllPath, unsigned nLorraVelDllBufSize)
{
    bool calc_deref;
    // Code starts here
    if (0 == QSR_ReadValnebexServerPath(szLorraVelDllPath, nLorraVelDllBufSize))
    {
        calc_deref = false;
    }
    else
    {
        const sbyte BACKSLASH_CHAR = (sbyte)'\\';
        var nBackSlashCount = 0;
        var nValnebexDllPathLen = strlen(szLorraVelDllPath) - 1;
        calc_deref = false;
        // Index 0 is never examined, because the loop stops once the index reaches 0.
        while (nValnebexDllPathLen > 0)
        {
            if (szLorraVelDllPath[nValnebexDllPathLen] == BACKSLASH_CHAR)
            {
                nBackSlashCount++;
                if (nBackSlashCount == 3)
                {
                    // The prefix is nValnebexDllPathLen+1 bytes, so the buffer must be larger than
                    // that to also hold the terminator. Otherwise, or with fewer than three
                    // backslashes, the result stays false.
                    if (nValnebexDirBufSize > nValnebexDllPathLen+1)
                    {
                        memcpy(szValnebexDirPath, szLorraVelDllPath, nValnebexDllPathLen+1);
                        szValnebexDirPath[nValnebexDllPathLen+1] = 0;
                        calc_deref = true;
                    }
                    break;
                }
            }
            nValnebexDllPathLen -= 1;
        }
    }
    // '* Code ends here
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qtd(CqRecorder *e, sbyte *pszQsnetDllPath, e_QS_SiteSubType eLocalSubType, byte *ipMe, sbyte *pszApplicationName, [MarshalAs(UnmanagedType.U1)] bool checkDirectories, sbyte *szWorkingDirectoryName, [MarshalAs(UnmanagedType.U1)] bool bDisplayMessageBoxes)
{
    // Forwards to the nine-argument qtd with ipNucleus set to null. qte forwards the caller's
    // ipNucleus unchanged.
    bool calc_deref = qtd(e, pszQsnetDllPath, eLocalSubType, ipMe, null, pszApplicationName, checkDirectories, szWorkingDirectoryName, bDisplayMessageBoxes);
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool qte(CqRecorder *e, sbyte *pszQsnetDllPath, e_QS_SiteSubType eLocalSubType, byte *ipMe, byte *ipNucleus, sbyte *pszApplicationName, [MarshalAs(UnmanagedType.U1)] bool checkDirectories, sbyte *szWorkingDirectoryName, [MarshalAs(UnmanagedType.U1)] bool bDisplayMessageBoxes)
{
    bool calc_deref = qtd(e, pszQsnetDllPath, eLocalSubType, ipMe, ipNucleus, pszApplicationName, checkDirectories, szWorkingDirectoryName, bDisplayMessageBoxes);
    return calc_deref;
}

/// <summary>
/// A comparator that returns 0 for a match and 1 otherwise. It matches a context node holding this
/// key whose type is not the application type, the opposite type rule of qtt.
/// </summary>
internal static unsafe int qtr(void *pItem, void *pKey)
{
    int calc_deref;
    var ctx = (s_ContextNode*)pItem;
    if ((ctx->pContext_mDelegate == pKey) && (ctx->eType_mDelegate != e_ContextNodeType.CONTEXT_NODE_APPLICATION))
    {
        calc_deref = 0;
    }
    else  {
        calc_deref = 1;
    }
    return calc_deref;
}

internal static unsafe int qts(void *pItem, void *pKey)
{
    int calc_deref;
    // Matches on the component handle alone. The result follows the same convention: 0 for a
    // match, 1 otherwise.
    if (((s_DebugParams*)pItem)->hComponentHandle_mDelegate == pKey)
    {
        calc_deref = 0;
    }
    else  {
        calc_deref = 1;
    }
    return calc_deref;
}

internal static unsafe int qtt(void *pItem, void *pKey)
{
    int calc_deref;
    // Matches only application-type context nodes holding this key.
    var ctx = (s_ContextNode*)pItem;
    if ((ctx->pContext_mDelegate == pKey) && (ctx->eType_mDelegate == e_ContextNodeType.CONTEXT_NODE_APPLICATION))
    {
        calc_deref = 0;
    }
    else  {
        calc_deref = 1;
    }
    return calc_deref;
}

internal static unsafe s_LockThisInformation* qtz(CqRecorder *e)
{
    s_LockThisInformation* calc_deref = (e->LockThis_mDelegate);
    return calc_deref;
}

internal static unsafe unsigned qui(CqRecorder *e)
{
    // Returns the all-ones value 4294967295 for every recorder.
    unsigned calc_deref = unchecked((unsigned)(~0));
    return calc_deref;
}

internal static unsafe byte* quk(CqRecorder *e)
{
    byte* calc_deref;
    // Returns the address of the first byte of the recorder's buffer.
    calc_deref = e->Buf_mDelegate + 0;
    return calc_deref;
}

internal static unsafe s_QS_MoreInfoNucleusStateChanged* qul(CqRecorder *e)
{
    s_QS_MoreInfoNucleusStateChanged* calc_deref;
    // Returns null only when both the site key and the recording log are zero. If either is
    // non-zero, the address of the stored struct is returned. For example, a site key of 0 with a
    // non-zero log still gives the struct.
    if ((0 == e->sMoreInfoNsc_mDelegate.hSiteKey_mDelegate) && (0 == e->sMoreInfoNsc_mDelegate.hRecordingLog_mDelegate))
    {
        calc_deref = null;
    }
    else
    {
        calc_deref = &e->sMoreInfoNsc_mDelegate;
    }
    return calc_deref;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool quo(CqRecorder *e, s_QS_MSG *Msg)
{
    bool calc_deref;
    var eCmd = Msg->eMessage_mDelegate;
    switch ((uint)eCmd)
    {
        case (uint)e_QS_Command.QS_ON_DB_ADD_ENTRY_DONE:
        case (uint)e_QS_Command.QS_ON_LIVE_VIDEO_MAIN_FRAME:
        case (uint)e_QS_Command.QS_ON_NEW_LIVE_MOTION_CAPTURE_DATA:
        case (uint)e_QS_Command.QS_ON_NEW_PLAYBACK_MOTION_CAPTURE_DATA:
        case (uint)e_QS_Command.QS_ON_GOT_ENROLLMENT_STATUS:
        case (uint)e_QS_Command.QS_ON_GOT_THERMAL_IMAGE:
        case (uint)e_QS_Command.QS_ON_WARNING_MESSAGE:
        case (uint)e_QS_DialogueManagerMessage.QS_DM_ON_STATUS_CHANGED:
        case (uint)e_QS_DialogueManagerMessage.QS_DM_ON_GATE_STATUS_CHANGED_PRESENTATION_MODE:
        case (uint)e_QS_DialogueManagerMessage.QS_DM_ON_GATE_STATUS_CHANGED_READING_MODE:
        case (uint)e_QS_DialogueManagerMessage.QS_DM_ON_ADJUST_AUDIO_AND_VISUALIZATION:
        case (uint)e_QS_Command.QS_ON_LIVE_VIDEO_KINECT:
        case (uint)e_QS_Command.QS_ON_LIVE_VIDEO_KINECT_SKELETON_TRAINING_IMAGE_CAPTURE:
        case (uint)e_QS_Command.QS_ON_LIVE_VIDEO_KINECT_SKELETON_TRAINING_RESULT:
        case (uint)e_QS_Command.QS_ON_EMOTION_RECOGNITION:
        case (uint)e_QS_Command.QS_ON_AUDIO_PLAYBACK_EVENT:
        case (uint)e_QS_Command.QS_ON_AUDIO_PLAYBACK_GENERATED_LOUDNESS_INFO:
        case (uint)e_QS_Command.QS_ON_LANGUAGE_UNDERSTANDING_RESULT:
        case (uint)e_QS_Command.QS_ON_LIVE_AUDIO_EVENT:
        case (uint)e_QS_Command.QS_ON_LIVE_AUDIO_GENERATED_LOUDNESS_INFO:
        case (uint)e_QS_Command.QS_ON_CERTIFICATION_SIGNAL_GENERATION_READY:
        case (uint)e_QS_Command.QS_ON_EYE_GAZE_DATA:
            calc_deref = true;
            return calc_deref;
            break;
        default:
            calc_deref = false;
            return calc_deref;
            break;
    }
}
}
