/*
 * Exposes members of dialog, site, database, playback and ATL helper objects as static functions
 * that read and write fixed byte offsets from a self pointer, so every offset must match the
 * object layout exactly. Dialog code follows a common path: DoDataExchange runs the base exchange
 * and then binds control IDs to embedded control members, and button or command handlers send a
 * numbered message with a value to a parent or owner window. The playback time selection dialog
 * forwards its site, database and device settings to a CqxPlayback embedded at offset 432.
 * CqxPlayback reaches its enclosing object by stepping back 1204 bytes from self. Allocator and
 * placement new helpers pass pointers on unchanged, and the ATL helpers wrap BSTR, VARIANT, trace
 * and critical section calls.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Forwards to AllocatorDestroyAutoStartControlPointer with the same allocator and slot, so a
    /// change to destruction only needs to be made there.
    /// </summary>
    internal static void DestroyAutoStartControlPointer(std.md* _Al, s_QS_MoreInfoAutoStartControl** _Ptr)
    {
        AllocatorDestroyAutoStartControlPointer(_Al, _Ptr);
    }

    internal static void DestroyContainerProxy(std.lv* _Al, std._Container_proxy* _Ptr)
    {
        atps(_Al, _Ptr);
    }

    /// <summary>
    /// Constructs the proxy slot at _Ptr from value, which is passed through atqt before atpr
    /// receives it.
    /// </summary>
    internal static void ConstructContainerProxy(std.lv* _Al, std._Container_proxy* _Ptr, std._Container_proxy* value)
    {
        atpr(_Al, _Ptr, atqt(value));
    }

    /// <summary>
    /// Identity pass-through: the pointer comes back unchanged, and ConstructElementPointer uses it
    /// to hand value on to atrf.
    /// </summary>
    internal static std.kr** ForwardElementPointer(std.kr** argument)
    {
        return argument;
    }

    internal static void ConstructElementPointer(std.md* _Al, std.kr** _Ptr, std.kr** value)
    {
        atrf(_Al, _Ptr, ForwardElementPointer(value));
    }

    internal static void DestroyStringPointer(std.kj* allocator, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// Reinterprets the lr allocator as md so it can reuse the md-based
    /// AllocatorConstructAutoStartControlPointer; value goes through atqr first.
    /// </summary>
    internal static void ConstructAutoStartControlPointer(std.lr* allocator, s_QS_MoreInfoAutoStartControl** _Ptr, s_QS_MoreInfoAutoStartControl** value)
    {
        AllocatorConstructAutoStartControlPointer((std.md*)allocator, _Ptr, atqr(value));
    }

    internal static void AllocatorDestroyElementPointer(std.md* allocator, std.kr** _Ptr)
    {
    }

    internal static void AllocatorDestroyAutoStartControlPointer(std.md* allocator, s_QS_MoreInfoAutoStartControl** _Ptr)
    {
    }

    /// <summary>
    /// Takes the same path as ConstructAutoStartControlPointer: value passes through atqr and then
    /// atrh fills the slot at _Ptr.
    /// </summary>
    internal static void AllocatorConstructAutoStartControlPointer(std.md* _Al, s_QS_MoreInfoAutoStartControl** _Ptr, s_QS_MoreInfoAutoStartControl** value)
    {
        atrh(_Al, _Ptr, atqr(value));
    }

    internal static void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// Placement form: size is ignored and the caller's storage _Where is returned unchanged, so
    /// the caller owns and sizes that memory.
    /// </summary>
    internal static void* @new(uint size, void* _Where)
    {
        return _Where;
    }

    internal static void CqmDialogBox_OnChildDialogClosed(CqmDialogBox* self, CqmDialogBox* pWhoHasBeenClosed)
    {
    }

    /// <summary>
    /// Passes self on as a CDialog to bkle, and does nothing else of its own.
    /// </summary>
    internal static void CmxDialogBox_OnOK(CmxDialogBox* self)
    {
        bkle((CDialog*)self);
    }

    /// <summary>
    /// Returns the class's static message map from atrr; self is not read.
    /// </summary>
    internal static AFX_MSGMAP* CqwFullScreen_GetMessageMap(CqwFullScreen* self)
    {
        return atrr();
    }

    /// <summary>
    /// Runs the base CqmDialogBox exchange first and then binds control 49507 to the control member
    /// embedded at offset 436.
    /// </summary>
    internal static void CqwFullScreen_DoDataExchange(CqwFullScreen* self, CDataExchange* pDX)
    {
        bdeu((CqmDialogBox*)self, pDX);
        DDX_Control(pDX, 49507, (CWnd*)((byte*)self + 436));
    }

    /// <summary>
    /// bklu gets the size first, and atrv runs only when the byte flag at offset 432 is nonzero.
    /// </summary>
    internal static void CqwFullScreen_OnSize(CqwFullScreen* self, uint nType, int cx, int cy)
    {
        bklu((CWnd*)self, nType, cx, cy);
        if (*((byte*)self + 432) != 0)
        {
            atrv(self);
        }
    }

    /// <summary>
    /// The result of bklq is discarded here.
    /// </summary>
    internal static void CqwFullScreen_OnClose(CqwFullScreen* self)
    {
        bklq((CWnd*)self);
        // The int at 1236 is checked for zero, so nothing is restored when none is stored; the int
        // at 1232 is passed alongside it.
        int hostedWindow = *(int*)((byte*)self + 1236);
        if (hostedWindow != 0)
        {
            int originalParent = *(int*)((byte*)self + 1232);
            bklw(hostedWindow, originalParent);
            bklv(hostedWindow, originalParent);
            // The CRect stored at 1240 provides left (offset 0) and top (offset 4) directly, and
            // bkkw and bkkx derive the other two values from it. All of them go to bkky together
            // with flag 4.
            CRect* originalRect = (CRect*)((byte*)self + 1240);
            bkky(hostedWindow, 0, *(int*)originalRect, *(int*)((byte*)originalRect + 4), bkkw(originalRect), bkkx(originalRect), 4u);
        }
        // bdfl is called last, after any restore above, whether or not a window was stored.
        bdfl((CqmDialogBox*)self);
    }

    /// <summary>
    /// Reads the status enum stored at offset 24.
    /// </summary>
    internal static CqSite.Status CqSite_GetStatus(CqSite* self)
    {
        return *(CqSite.Status*)((byte*)self + 24);
    }

    /// <summary>
    /// Reads the link pointer at offset 776; CqxPlayback_GetLinkToSite reaches it through the
    /// enclosing object.
    /// </summary>
    internal static s_QS_LinkToSite* CqSite_GetLinkToSite(CqSite* self)
    {
        return *(s_QS_LinkToSite**)((byte*)self + 776);
    }

    internal static void CqSite_OnGetTxDeviceMap(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfoDeviceMap)
    {
    }

    internal static void CqSite_OnGetSiteDeviceMap(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoGetSiteDeviceMap* pMoreInfoDeviceMap)
    {
    }

    internal static void CqSite_OnGetListOfControls(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoGetListOfControls* pMoreInfo)
    {
    }

    internal static void CqSite_OnGetListOfDBs(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoGetListOfDBs* pMoreInfo)
    {
    }

    internal static void CqSite_OnGetDriveInformation(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoGetDriveInformation* pMoreInfo, uint requestContextId)
    {
    }

    internal static void CqSite_OnGetListOfMacros(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoGetListOfMacros* pMoreInfo)
    {
    }

    internal static void CqSite_OnGetTxInputSettings(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoGetTxInputSettings* pMoreInfo)
    {
    }

    internal static void CqSite_OnUserChanged(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoUserChanged* pMoreInfo)
    {
    }

    internal static void CqSite_OnGroupChanged(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoGroupChanged* pMoreInfo)
    {
    }

    internal static void CqSite_OnActionListChanged(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoActionListChanged* pMoreInfo)
    {
    }

    internal static void CqSite_OnGroupActionsChanged(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoGroupActionsChanged* pMoreInfo)
    {
    }

    internal static void CqSite_OnTxDeviceMapChanged(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo, s_QS_DeviceAddress* pDeviceAddress)
    {
    }

    internal static void CqSite_OnMonitorStopped(CqSite* self, s_QS_MoreInfoMonitorStopped* pMoreInfo)
    {
    }

    internal static void CqSite_OnDBStatusChanged(CqSite* self, e_CQ_RESULT result, s_QS_MoreInfoDBStatusChanged* pMoreInfo)
    {
    }

    /// <summary>
    /// Status at offset 16 and the DB pointer at offset 20 are stored side by side in the object.
    /// </summary>
    internal static CqDatabase.Status CqDatabase_GetStatus(CqDatabase* self)
    {
        return *(CqDatabase.Status*)((byte*)self + 16);
    }

    internal static s_QS_DB* CqDatabase_GetDB(CqDatabase* self)
    {
        return *(s_QS_DB**)((byte*)self + 20);
    }

    internal static void CqDatabase_OnDBGetListOfTxs(CqDatabase* self, e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfTxs* pMoreInfo)
    {
    }

    internal static void CqDatabase_OnDBListOfDevicesChanged(CqDatabase* self, e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo)
    {
    }

    internal static void CqDatabase_OnGetBookmarkDatabaseConfiguration(CqDatabase* self, e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
    {
    }

    internal static void CqDatabase_OnSetBookmarkDatabaseConfiguration(CqDatabase* self, e_CQ_RESULT eResult)
    {
    }

    internal static void CqDatabase_OnTestBookmarkDatabaseConnection(CqDatabase* self, e_CQ_RESULT eResult)
    {
    }

    internal static void CqDatabase_OnAddBookmark(CqDatabase* self, e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark)
    {
    }

    internal static void CqDatabase_OnGetBookmarkCurrentFields(CqDatabase* self, e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields)
    {
    }

    internal static void CqDatabase_OnModifyBookmark(CqDatabase* self, e_CQ_RESULT eResult)
    {
    }

    internal static void CqDatabase_OnDeleteBookmark(CqDatabase* self, e_CQ_RESULT eResult)
    {
    }

    internal static void CqDatabase_OnSetBookmarkCurrentFields(CqDatabase* self, e_CQ_RESULT eResult)
    {
    }

    internal static void CqDatabase_OnIsBookmarkDBAccessible(CqDatabase* self, e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible)
    {
    }

    /// <summary>
    /// Reads the status at offset 16; the stream pointer follows at offset 36.
    /// </summary>
    internal static CqPlayback.Status CqPlayback_GetStatus(CqPlayback* self)
    {
        return *(CqPlayback.Status*)((byte*)self + 16);
    }

    internal static s_QS_Stream* CqPlayback_GetStream(CqPlayback* self)
    {
        return *(s_QS_Stream**)((byte*)self + 36);
    }

    internal static void CqPlayback_OnRequestCompleted(CqPlayback* self, e_CQ_RESULT result)
    {
    }

    /// <summary>
    /// self sits 1204 bytes into an enclosing object, so this reads the status at offset 1156 of
    /// that object, for a net offset of -48 from self.
    /// </summary>
    internal static CqxStream.e_Status CqxPlayback_GetStreamStatus(CqxPlayback* self)
    {
        return *(CqxStream.e_Status*)((byte*)self - 1204 + 1156);
    }

    /// <summary>
    /// Treats offset 1084 of the enclosing object as a CqPlayback and reads its stream pointer at
    /// +36, for a net offset of -120 + 36 = -84 from self.
    /// </summary>
    internal static s_QS_Stream* CqxPlayback_GetStream(CqxPlayback* self)
    {
        return CqPlayback_GetStream((CqPlayback*)((byte*)self - 1204 + 1084));
    }

    /// <summary>
    /// The enclosing object starts with a CqSite, so its link pointer at offset 776 is returned.
    /// </summary>
    internal static s_QS_LinkToSite* CqxPlayback_GetLinkToSite(CqxPlayback* self)
    {
        return CqSite_GetLinkToSite((CqSite*)((byte*)self - 1204));
    }

    /// <summary>
    /// Every call reports the Playback type, whatever the object's state.
    /// </summary>
    internal static CqxStream.e_QS_StreamType CqxPlayback_GetStreamType(CqxPlayback* self)
    {
        return CqxStream.e_QS_StreamType.Playback;
    }

    /// <summary>
    /// Both format getters return null, so callers must handle a missing format.
    /// </summary>
    internal static s_QS_VideoFormat* CqxPlayback_GetVideoFormat(CqxPlayback* self)
    {
        return null;
    }

    internal static s_QS_AudioFormat* CqxPlayback_GetAudioFormat(CqxPlayback* self)
    {
        return null;
    }

    internal static void CqxPlayback_OnDBPointMap(CqxPlayback* self, e_CQ_RESULT result, s_QS_MoreInfoDBPointMap* pmi)
    {
    }

    internal static void CqxPlayback_OnFindEpisode(CqxPlayback* self, e_CQ_RESULT result, s_QS_Frame* hFrame, s_QS_DBPosition* pFoundPos, s_QS_Time* pEpisodeEndTime)
    {
    }

    internal static void CqxPlayback_OnSeekFrame(CqxPlayback* self, e_CQ_RESULT result, s_QS_Frame* hFrame, [MarshalAs(UnmanagedType.U1)] bool bFoundExact, s_QS_DBPosition* pFoundPos)
    {
    }

    internal static void CqxPlayback_OnStepFrame(CqxPlayback* self, e_CQ_RESULT result, s_QS_Frame* hFrame, [MarshalAs(UnmanagedType.U1)] bool bFoundExact, s_QS_DBPosition* pFoundPos)
    {
    }

    internal static void CqxPlayback_OnGetRecordingSite(CqxPlayback* self, e_CQ_RESULT result, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
    {
    }

    internal static void CqxPlayback_OnPlay(CqxPlayback* self, e_CQ_RESULT result)
    {
    }

    internal static void CqxPlayback_OnPause(CqxPlayback* self, e_CQ_RESULT result)
    {
    }

    internal static void CqxPlayback_OnGetCurrentBitmap(CqxPlayback* self, e_CQ_RESULT result, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo)
    {
    }

    internal static void CqxPlayback_OnFrame(CqxPlayback* self, s_QS_Frame* hFrame)
    {
    }

    internal static void CqxPlayback_OnStop(CqxPlayback* self, e_CQ_RESULT result)
    {
    }

    internal static void CqxPlayback_OnClose(CqxPlayback* self, e_CQ_RESULT result)
    {
    }

    /// <summary>
    /// Returns the flag word at offset 24 unchanged.
    /// </summary>
    internal static uint CmxAttributes_GetFlags(CmxAttributes* self)
    {
        return *(uint*)((byte*)self + 24);
    }

    /// <summary>
    /// atuc runs on the dialog before atti is called on the CqxStream embedded at offset 2724.
    /// </summary>
    internal static void CqwPlaybackTimeSelection_Destroy(CqwPlaybackTimeSelection* self)
    {
        atuc(self);
        atti((CqxStream*)((byte*)self + 2724));
    }

    /// <summary>
    /// Returns the static message map from atui.
    /// </summary>
    internal static AFX_MSGMAP* CqwPlaybackTimeSelection_GetMessageMap(CqwPlaybackTimeSelection* self)
    {
        return atui();
    }

    /// <summary>
    /// The base exchange runs first, and then control 48207 is bound to the member at 1640, the
    /// first control that EnableControls toggles.
    /// </summary>
    internal static void CqwPlaybackTimeSelection_DoDataExchange(CqwPlaybackTimeSelection* self, CDataExchange* pDX)
    {
        bdeu((CqmDialogBox*)self, pDX);
        DDX_Control(pDX, 48207, (CWnd*)((byte*)self + 1640));
    }

    /// <summary>
    /// Each setter passes its argument straight to the CqxPlayback embedded at offset 432 and
    /// stores nothing in the dialog itself.
    /// </summary>
    internal static void CqwPlaybackTimeSelection_SetSiteType(CqwPlaybackTimeSelection* self, e_QS_SiteType eSiteType)
    {
        avvm((CqxPlayback*)((byte*)self + 432), eSiteType);
    }

    internal static void CqwPlaybackTimeSelection_SetSiteID(CqwPlaybackTimeSelection* self, s_QS_SiteID* pSiteID)
    {
        avvn((CqxPlayback*)((byte*)self + 432), pSiteID);
    }

    internal static void CqwPlaybackTimeSelection_SetSiteIP(CqwPlaybackTimeSelection* self, byte* ipSite)
    {
        avvo((CqxPlayback*)((byte*)self + 432), ipSite);
    }

    internal static void CqwPlaybackTimeSelection_SetDBInformation(CqwPlaybackTimeSelection* self, s_QS_DBInformation* pDbInfo)
    {
        avvp((CqxPlayback*)((byte*)self + 432), pDbInfo);
    }

    internal static void CqwPlaybackTimeSelection_SetDeviceAddress(CqwPlaybackTimeSelection* self, s_QS_DeviceAddress* pDevAddr)
    {
        avvq((CqxPlayback*)((byte*)self + 432), pDevAddr);
    }

    /// <summary>
    /// The device name string member at 2700 and the Tx name member at 2704 are set through bkmm
    /// and read back through bklj.
    /// </summary>
    internal static void CqwPlaybackTimeSelection_SetDeviceName(CqwPlaybackTimeSelection* self, sbyte* pDeviceName)
    {
        bkmm((ATL.fd*)((byte*)self + 2700), pDeviceName);
    }

    internal static void CqwPlaybackTimeSelection_SetTxName(CqwPlaybackTimeSelection* self, sbyte* pTxName)
    {
        bkmm((ATL.fd*)((byte*)self + 2704), pTxName);
    }

    /// <summary>
    /// The getters read from the same CqxPlayback at 432 that the setters write to, so a value set
    /// here is read back from there.
    /// </summary>
    internal static e_QS_SiteType CqwPlaybackTimeSelection_GetSiteType(CqwPlaybackTimeSelection* self)
    {
        return avvx((CqxPlayback*)((byte*)self + 432));
    }

    internal static s_QS_SiteID* CqwPlaybackTimeSelection_GetSiteID(CqwPlaybackTimeSelection* self)
    {
        return avvy((CqxPlayback*)((byte*)self + 432));
    }

    internal static byte* CqwPlaybackTimeSelection_GetSiteIP(CqwPlaybackTimeSelection* self)
    {
        return avvz((CqxPlayback*)((byte*)self + 432));
    }

    internal static s_QS_DBInformation* CqwPlaybackTimeSelection_GetDBInformation(CqwPlaybackTimeSelection* self)
    {
        return avwc((CqxPlayback*)((byte*)self + 432));
    }

    /// <summary>
    /// avwg fills the caller's address buffer from offset 1636, and that same buffer pointer is
    /// returned so the call can be chained.
    /// </summary>
    internal static s_QS_DeviceAddress* CqwPlaybackTimeSelection_GetDeviceAddress(CqwPlaybackTimeSelection* self, s_QS_DeviceAddress* address)
    {
        avwg((CqxPlayback*)((byte*)self + 1636), address);
        return address;
    }

    internal static sbyte* CqwPlaybackTimeSelection_GetDeviceName(CqwPlaybackTimeSelection* self)
    {
        return bklj((ATL.fe*)((byte*)self + 2700));
    }

    internal static sbyte* CqwPlaybackTimeSelection_GetTxName(CqwPlaybackTimeSelection* self)
    {
        return bklj((ATL.fe*)((byte*)self + 2704));
    }

    /// <summary>
    /// A null pTime is ignored; otherwise the 8-byte time stored at 2684 is copied into it.
    /// </summary>
    internal static void CqwPlaybackTimeSelection_GetTime(CqwPlaybackTimeSelection* self, s_QS_Time* pTime)
    {
        if (pTime != null)
        {
            memcpy(pTime, (byte*)self + 2684, 8u);
        }
    }

    /// <summary>
    /// Passes bEnable to bkme for each of the controls at offsets 1640, 2436 and 2552.
    /// </summary>
    internal static void CqwPlaybackTimeSelection_EnableControls(CqwPlaybackTimeSelection* self, int bEnable)
    {
        bkme((CWnd*)((byte*)self + 1640), bEnable);
        bkme((CWnd*)((byte*)self + 2436), bEnable);
        bkme((CWnd*)((byte*)self + 2552), bEnable);
    }

    /// <summary>
    /// Reads the PTZ status at offset 1112.
    /// </summary>
    internal static CqxPtz.PTZStatus CqxPtz_GetStatus(CqxPtz* self)
    {
        return *(CqxPtz.PTZStatus*)((byte*)self + 1112);
    }

    internal static AFX_MSGMAP* CqwPtzContainer_GetMessageMap(CqwPtzContainer* self)
    {
        return atwv();
    }

    /// <summary>
    /// Reads the int at offset 12 of self.
    /// </summary>
    internal static int CList_GetCount(ms* self)
    {
        return *(int*)((byte*)self + 12);
    }

    /// <summary>
    /// Both overloads read the pointer at offset 4 of self.
    /// </summary>
    internal static __POSITION* CList_GetHeadPosition(ms* self)
    {
        return *(__POSITION**)((byte*)self + 4);
    }

    internal static __POSITION* CList_GetHeadPosition(mw* self)
    {
        return *(__POSITION**)((byte*)self + 4);
    }

    /// <summary>
    /// Skips the 4-byte link field at the start of the block and returns the address where the data
    /// begins.
    /// </summary>
    internal static void* CPlex_Data(CPlex* self)
    {
        return (byte*)self + 4;
    }

    /// <summary>
    /// Lock writes 1 and Unlock writes 0 to the int at offset 140, so calling either one twice has
    /// the same effect as calling it once.
    /// </summary>
    internal static void CmxShadeButton_Lock(CmxShadeButton* self)
    {
        *(int*)((byte*)self + 140) = 1;
    }

    internal static void CmxShadeButton_Unlock(CmxShadeButton* self)
    {
        *(int*)((byte*)self + 140) = 0;
    }

    internal static void CQualityDialog_Initialize(CQualityDialog* self)
    {
    }

    internal static void CQualityDialog_Cleanup(CQualityDialog* self)
    {
    }

    internal static AFX_MSGMAP* CQualityDialog_GetMessageMap(CQualityDialog* self)
    {
        return atyv();
    }

    /// <summary>
    /// The result of bklq is kept as parent and checked for null before anything is sent.
    /// </summary>
    internal static void CQualityDialog_OnQualityButton(CQualityDialog* self, uint uID)
    {
        CWnd* parent = bklq((CWnd*)self);
        uint quality;
        // Maps button IDs to quality values that do not follow ID order. For example, 49010 gives
        // 2 and 49013 gives 8. Any ID outside 49006..49013 returns without sending.
        switch (uID)
        {
            case 49006u:
                quality = 1u;
                break;
            case 49007u:
                quality = 5u;
                break;
            case 49008u:
                quality = 6u;
                break;
            case 49009u:
                quality = 7u;
                break;
            case 49010u:
                quality = 2u;
                break;
            case 49011u:
                quality = 3u;
                break;
            case 49012u:
                quality = 4u;
                break;
            case 49013u:
                quality = 8u;
                break;
            default:
                return;
        }
        if (parent != null)
        {
            // Sends message 5010 with the quality value and the bknj result for the button at
            // 6804.
            bkko(parent, 5010u, quality, bknj((CButton*)((byte*)self + 6804)));
        }
    }

    /// <summary>
    /// The eight shade buttons are 796 bytes apart starting at 436, so i = 7 is at 436 + 5572 =
    /// 6008.
    /// </summary>
    internal static void CQualityDialog_LockButtons(CQualityDialog* self, [MarshalAs(UnmanagedType.U1)] bool bLock)
    {
        for (int i = 0; i < 8; i++)
        {
            CmxShadeButton* button = (CmxShadeButton*)((byte*)self + 436 + i * 796);
            if (bLock)
            {
                CmxShadeButton_Lock(button);
            }
            else
            {
                CmxShadeButton_Unlock(button);
            }
        }
    }

    /// <summary>
    /// Checks only button i where i + 1 equals nQuality. For example, nQuality 3 checks the button
    /// at 436 + 2*796 = 2028. A value of 0 or above 8 unchecks all eight buttons.
    /// </summary>
    internal static void CQualityDialog_SetQuality(CQualityDialog* self, uint nQuality)
    {
        for (int i = 0; i < 8; i++)
        {
            int check = i + 1 == (int)nQuality ? 1 : 0;
            bknk((CButton*)((byte*)self + 436 + i * 796), check);
        }
    }

    /// <summary>
    /// The eight quality buttons and then the extra button at 6804 all get the same bEnable value.
    /// </summary>
    internal static void CQualityDialog_EnableControls(CQualityDialog* self, int bEnable)
    {
        for (int i = 0; i < 8; i++)
        {
            bkme((CWnd*)((byte*)self + 436 + i * 796), bEnable);
        }
        bkme((CWnd*)((byte*)self + 6804), bEnable);
    }

    /// <summary>
    /// True when the byte at 6920 is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CQualityDialog_IsActive(CQualityDialog* self)
    {
        return *((byte*)self + 6920) != 0;
    }

    internal static void CRectsDialog_Initialize(CRectsDialog* self)
    {
    }

    internal static void CRectsDialog_Cleanup(CRectsDialog* self)
    {
    }

    /// <summary>
    /// After the base exchange, eleven controls are bound to members spaced 796 bytes apart from
    /// 436 to 7600. The IDs do not follow member order, and the control with ID 49513 sits at 8396.
    /// </summary>
    internal static void CRectsDialog_DoDataExchange(CRectsDialog* self, CDataExchange* pDX)
    {
        bdeu((CqmDialogBox*)self, pDX);
        DDX_Control(pDX, 5536, (CWnd*)((byte*)self + 436));
        DDX_Control(pDX, 5537, (CWnd*)((byte*)self + 1232));
        DDX_Control(pDX, 5544, (CWnd*)((byte*)self + 2028));
        DDX_Control(pDX, 5538, (CWnd*)((byte*)self + 2824));
        DDX_Control(pDX, 5545, (CWnd*)((byte*)self + 3620));
        DDX_Control(pDX, 5539, (CWnd*)((byte*)self + 4416));
        DDX_Control(pDX, 5540, (CWnd*)((byte*)self + 5212));
        DDX_Control(pDX, 5541, (CWnd*)((byte*)self + 6008));
        DDX_Control(pDX, 5542, (CWnd*)((byte*)self + 6804));
        DDX_Control(pDX, 5543, (CWnd*)((byte*)self + 7600));
        DDX_Control(pDX, 49513, (CWnd*)((byte*)self + 8396));
    }

    internal static AFX_MSGMAP* CRectsDialog_GetMessageMap(CRectsDialog* self)
    {
        return atzk();
    }

    /// <summary>
    /// Each OnLayoutN handler sends message 5011 with its own count N and the bknj result for the
    /// control at 8396; nothing is sent when bklq returns null.
    /// </summary>
    internal static void CRectsDialog_OnLayout1(CRectsDialog* self)
    {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null)
        {
            bkko(parent, 5011u, 1u, bknj((CButton*)((byte*)self + 8396)));
        }
    }

    internal static void CRectsDialog_OnLayout4(CRectsDialog* self)
    {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null)
        {
            bkko(parent, 5011u, 4u, bknj((CButton*)((byte*)self + 8396)));
        }
    }

    internal static void CRectsDialog_OnLayout6(CRectsDialog* self)
    {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null)
        {
            bkko(parent, 5011u, 6u, bknj((CButton*)((byte*)self + 8396)));
        }
    }

    internal static void CRectsDialog_OnLayout9(CRectsDialog* self)
    {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null)
        {
            bkko(parent, 5011u, 9u, bknj((CButton*)((byte*)self + 8396)));
        }
    }

    internal static void CRectsDialog_OnLayout10(CRectsDialog* self)
    {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null)
        {
            bkko(parent, 5011u, 10u, bknj((CButton*)((byte*)self + 8396)));
        }
    }

    internal static void CRectsDialog_OnLayout16(CRectsDialog* self)
    {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null)
        {
            bkko(parent, 5011u, 16u, bknj((CButton*)((byte*)self + 8396)));
        }
    }

    internal static void CRectsDialog_OnLayout25(CRectsDialog* self)
    {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null)
        {
            bkko(parent, 5011u, 25u, bknj((CButton*)((byte*)self + 8396)));
        }
    }

    internal static void CRectsDialog_OnLayout36(CRectsDialog* self)
    {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null)
        {
            bkko(parent, 5011u, 36u, bknj((CButton*)((byte*)self + 8396)));
        }
    }

    internal static void CRectsDialog_OnLayout64(CRectsDialog* self)
    {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null)
        {
            bkko(parent, 5011u, 64u, bknj((CButton*)((byte*)self + 8396)));
        }
    }

    /// <summary>
    /// Unlike the numbered layouts, this sends message 5012 with zero values and does not read the
    /// control at 8396.
    /// </summary>
    internal static void CRectsDialog_OnCustomLayout(CRectsDialog* self)
    {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null)
        {
            bkko(parent, 5012u, 0u, 0);
        }
    }

    /// <summary>
    /// Reads the allowed-layout mask at 8512. Each test needs every bit of its constant to be set,
    /// and all the constants share bit 65536. For example, a mask of 66048 enables the pair at 2028
    /// and 2824 but fails the 65792 test, because bit 256 is missing.
    /// </summary>
    internal static void CRectsDialog_EnableLayouts(CRectsDialog* self, int bUnresrictedMonitor)
    {
        int allowedLayouts = *(int*)((byte*)self + 8512);
        // The control at 1232 depends only on the mask, so it is set the same way whatever
        // bUnresrictedMonitor is.
        bkme((CWnd*)((byte*)self + 1232), (allowedLayouts & 65792) == 65792 ? 1 : 0);
        if (bUnresrictedMonitor != 0)
        {
            // The controls at 2028 and 2824 share one test, as do the controls at 3620 and 4416;
            // the last three each have their own bit (2048, 4096, 8192).
            int enable = (allowedLayouts & 66048) == 66048 ? 1 : 0;
            bkme((CWnd*)((byte*)self + 2028), enable);
            bkme((CWnd*)((byte*)self + 2824), enable);

            enable = (allowedLayouts & 66560) == 66560 ? 1 : 0;
            bkme((CWnd*)((byte*)self + 3620), enable);
            bkme((CWnd*)((byte*)self + 4416), enable);

            bkme((CWnd*)((byte*)self + 5212), (allowedLayouts & 67584) == 67584 ? 1 : 0);
            bkme((CWnd*)((byte*)self + 6008), (allowedLayouts & 69632) == 69632 ? 1 : 0);
            bkme((CWnd*)((byte*)self + 6804), (allowedLayouts & 73728) == 73728 ? 1 : 0);
        }
        else
        {
            // When bUnresrictedMonitor is 0, all seven of these controls are disabled whatever the
            // mask holds.
            bkme((CWnd*)((byte*)self + 2028), 0);
            bkme((CWnd*)((byte*)self + 2824), 0);
            bkme((CWnd*)((byte*)self + 3620), 0);
            bkme((CWnd*)((byte*)self + 4416), 0);
            bkme((CWnd*)((byte*)self + 5212), 0);
            bkme((CWnd*)((byte*)self + 6008), 0);
            bkme((CWnd*)((byte*)self + 6804), 0);
        }
    }

    /// <summary>
    /// Passes bEnable to bkme for the control at 8396, whose bknj result every layout message
    /// carries.
    /// </summary>
    internal static void CRectsDialog_EnableFullScreenCheck(CRectsDialog* self, int bEnable)
    {
        bkme((CWnd*)((byte*)self + 8396), bEnable);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CqwSiteMapInterface_GetTxName(CqwSiteMapInterface* self, e_QS_SiteType eTxType, s_QS_SiteID* pTxID, ATL.fd* sName)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CqwSiteMapInterface_IsDeviceAvailable(CqwSiteMapInterface* self, s_QS_DeviceAddress* pDeviceAddress)
    {
        return true;
    }

    internal static int CqwSiteMapInterface_GetSelectedCount(CqwSiteMapInterface* self)
    {
        return 0;
    }

    internal static void CqwSiteMapInterface_ExecuteCommand(CqwSiteMapInterface* self, uint nCmd)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CqwSiteMapInterface_IsBusy(CqwSiteMapInterface* self)
    {
        return false;
    }

    internal static void CqwSiteMapInterface_OnSelectTransmitters(CqwSiteMapInterface* self, uint nTxNum, s_QS_DeviceAddress* arrTxAddress)
    {
    }

    internal static void CqwSiteMapInterface_OnTreeItemSelected(CqwSiteMapInterface* self, CxTreeItem* pTreeItem, tagRECT* pRectVisibleArea)
    {
        // self - 116 + 120 is a net offset of +4 from self, where the owner pointer is read; each
        // of these four handlers sends only when that pointer is non-null.
        CWnd* owner = *(CWnd**)((byte*)self - 116 + 120);
        if (owner != null)
        {
            // The tree item pointer travels as the message's unsigned parameter.
            bkko(owner, 4996u, (uint)pTreeItem, 0);
        }
    }

    internal static void CqwSiteMapInterface_OnTreeEmptyChanged(CqwSiteMapInterface* self, [MarshalAs(UnmanagedType.U1)] bool bEmpty, CmxDialogBox* pTreeDlg)
    {
        CWnd* owner = *(CWnd**)((byte*)self - 116 + 120);
        if (owner != null)
        {
            bkko(owner, 4999u, 0u, 0);
        }
    }

    internal static void CqwSiteMapInterface_OnTreeDialogClosed(CqwSiteMapInterface* self, CmxDialogBox* pTreeDlg)
    {
        CWnd* owner = *(CWnd**)((byte*)self - 116 + 120);
        if (owner != null)
        {
            bkko(owner, 5000u, 0u, 0);
        }
    }

    internal static void CqwSiteMapInterface_OnRefresh(CqwSiteMapInterface* self)
    {
        CWnd* owner = *(CWnd**)((byte*)self - 116 + 120);
        if (owner != null)
        {
            bkko(owner, 4767u, 0u, 0);
        }
    }

    /// <summary>
    /// bknn receives the command first. Only the low 16 bits of wParam select the case, so
    /// 0x00012C62 and 11362 (0x2C62) both set the interval to 10.
    /// </summary>
    internal static int CqwSiteMapInterface_OnCommand(CqwSiteMapInterface* self, uint wParam, int lParam)
    {
        bool intervalChanged = false;
        bool refreshRequested = false;
        bknn((CWnd*)self, wParam, lParam);
        // The interval int at 656 is overwritten before any message is sent, so the owner sees the
        // new value.
        int* interval = (int*)((byte*)self + 656);
        switch (wParam & 65535u)
        {
            case 11362u:
                *interval = 10;
                intervalChanged = true;
                break;
            case 11363u:
                *interval = 30;
                intervalChanged = true;
                break;
            case 11364u:
                *interval = 60;
                intervalChanged = true;
                break;
            case 11365u:
                *interval = 120;
                intervalChanged = true;
                break;
            case 11366u:
                *interval = 300;
                intervalChanged = true;
                break;
            case 11367u:
                *interval = 600;
                intervalChanged = true;
                break;
            case 11368u:
                *interval = 1800;
                intervalChanged = true;
                break;
            case 44009u:
                refreshRequested = true;
                break;
        }
        // Messages 5002 and 5003 both carry the address of offset 124. The owner pointer is read
        // again before the second message.
        CWnd* owner = *(CWnd**)((byte*)self + 120);
        if (intervalChanged && owner != null)
        {
            bkko(owner, 5002u, (uint)((byte*)self + 124), 0);
        }
        owner = *(CWnd**)((byte*)self + 120);
        if (refreshRequested && owner != null)
        {
            bkko(owner, 5003u, (uint)((byte*)self + 124), 0);
        }
        // Returns 0 whatever the command was.
        return 0;
    }

    /// <summary>
    /// strcpy_s limits the copy to 256 bytes including the terminator, so a source of 256 or more
    /// characters is not copied as is and a nonzero error is returned.
    /// </summary>
    internal static int CopyToNameBuffer(a.ub* _Dest, sbyte* _Source)
    {
        return strcpy_s((sbyte*)_Dest, 256u, _Source);
    }

    /// <summary>
    /// Passes the trace module value stored at offset 4, together with the caller's arguments, to
    /// AtlTraceVA.
    /// </summary>
    internal static void CTrace_TraceV(ATL.CTrace* self, sbyte* pszFileName, int nLine, uint dwCategory, uint nLevel, sbyte* pszFmt, sbyte* args)
    {
        AtlTraceVA(*(uint*)((byte*)self + 4), pszFileName, nLine, dwCategory, nLevel, pszFmt, args);
    }

    /// <summary>
    /// Stores the caller's file name pointer itself, not a copy, so that string must outlive this
    /// object; the line number goes at offset 4.
    /// </summary>
    internal static ATL.CTraceFileAndLineInfo* CTraceFileAndLineInfo_Construct(ATL.CTraceFileAndLineInfo* self, sbyte* pszFileName, int nLineNo)
    {
        *(sbyte**)self = pszFileName;
        *(int*)((byte*)self + 4) = nLineNo;
        return self;
    }

    internal static uint CTraceCategory_GetCategory(ATL.CTraceCategory* self)
    {
        return *(uint*)self;
    }

    /// <summary>
    /// Deletes the critical section at the start of self and returns 0 in every case.
    /// </summary>
    internal static int CComCriticalSection_Term(ATL.CComCriticalSection* self)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }

    /// <summary>
    /// Passes the first int of lp, the interface pointer word, to audm and returns self to allow
    /// chained assignment.
    /// </summary>
    internal static ATL.uc* ComPtr_Assign(ATL.uc* self, ATL.uc* lp)
    {
        audm((ATL.vo*)self, *(int*)lp);
        return self;
    }

    internal static ATL.ud* ComPtr_Assign(ATL.ud* self, ATL.ud* lp)
    {
        audo((ATL.ue*)self, *(int*)lp);
        return self;
    }

    internal static void ComPtr_Release(ATL.ue* self)
    {
        audp((ATL.vp*)self);
    }

    internal static ATL.CComBSTR* CComBSTR_Assign(ATL.CComBSTR* self, ATL.CComBSTR* src)
    {
        // Skips self-assignment; otherwise the old string is freed before the copy replaces it.
        if (*(char**)self != *(char**)src)
        {
            SysFreeString(*(char**)self);
            *(char**)self = CComBSTR_Copy(src);
            // Only a copy that comes back null from a non-null source counts as a failure, so
            // assigning a null source silently leaves self null.
            if (!CComBSTR_IsNull(src) && CComBSTR_IsNull(self))
            {
                aubj(-2147024882);
            }
        }
        return self;
    }

    /// <summary>
    /// A null BSTR copies to null. Otherwise SysAllocStringByteLen copies exactly SysStringByteLen
    /// bytes, so embedded nulls and odd byte lengths are kept.
    /// </summary>
    internal static char* CComBSTR_Copy(ATL.CComBSTR* self)
    {
        if (CComBSTR_IsNull(self))
        {
            return null;
        }
        char* text = *(char**)self;
        if (text != null)
        {
            return SysAllocStringByteLen((sbyte*)text, SysStringByteLen(text));
        }
        return SysAllocStringByteLen(null, 0u);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CComBSTR_IsNull(ATL.CComBSTR* self)
    {
        return *(char**)self == null;
    }

    /// <summary>
    /// Sets the VARIANT type to 0 (VT_EMPTY) so self starts as an empty variant before aucz
    /// receives it.
    /// </summary>
    internal static ATL.CComVariant* CComVariant_Construct(ATL.CComVariant* self, ATL.CComVariant* varSrc)
    {
        *(short*)self = 0;
        aucz(self, (tagVARIANT*)varSrc);
        return self;
    }

    /// <summary>
    /// VariantCopy clears the destination before copying and returns its HRESULT unchanged.
    /// </summary>
    internal static int CComVariant_Copy(ATL.CComVariant* self, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)self, pSrc);
    }
}
