/*
 * Static helpers that let managed code work on native objects by reading and writing fields at
 * fixed byte offsets from the object pointer. They cover a settings dialog, playback and
 * live-video activation parameters, PTZ, site and tree items. Settings dialog helpers bind, reset
 * and message the dialog's embedded controls, posting only while the window handle is still valid.
 * Several slots hold a GCHandle stored as a 32-bit int: an Init method allocates an empty handle,
 * an Assign method sets its Target, a Get method reads it back, and for the ke slot a Free method
 * releases it. Playback and live-video setters and getters work on an activation-parameter block
 * reached through a pointer held in the owning object, using the byte layout that the matching
 * Init method zeroes.
 */
using System;

unsafe partial class Module1
{

    /// <summary>
    /// Returns AfxGetStringManager's pointer unchanged.
    /// </summary>
    internal static ATL.IAtlStringMgr* GetStringManager()
    {
        ATL.IAtlStringMgr* stringManager;
        stringManager = AfxGetStringManager();
        return stringManager;
    }

    /// <summary>
    /// Reads the 32-bit int at byte offset 32 of the site object; there is no null test, so the
    /// caller must pass a live object.
    /// </summary>
    internal static int GetSiteId(CqSite* _this)
    {
        int siteId;
        siteId = *(int*)((byte*)_this + 32);
        return siteId;
    }

    /// <summary>
    /// Empty body; the object is not touched.
    /// </summary>
    internal static void SettingsMainScreenNoOp(CqwSettingsMainScreen* _this)
    {
    }

    /// <summary>
    /// Empty body; the object is not touched.
    /// </summary>
    internal static void SettingsMainScreenNoOp2(CqwSettingsMainScreen* _this)
    {
    }

    /// <summary>
    /// Calls bdeu with the same exchange object first, then binds 22 control IDs to CWnd members
    /// embedded in the dialog. The members lie 796 bytes apart from offset 1528 through 18244, so
    /// member n sits at 1528 + 796·n; for example n = 2 gives 3120.
    /// </summary>
    internal static void SettingsMainScreenDoDataExchange(CqwSettingsMainScreen* _this, CDataExchange* pDX)
    {
        bdeu((CqmDialogBox*)_this, pDX);
        // Each offset here must stay paired with its control ID. ResetSettingsMainScreenControls
        // uses the same offsets, so a layout change has to be made in both places.
        DDX_Control(pDX, 5524, (CWnd*)((byte*)_this + 1528));
        DDX_Control(pDX, 48026, (CWnd*)((byte*)_this + 2324));
        DDX_Control(pDX, 48020, (CWnd*)((byte*)_this + 3120));
        DDX_Control(pDX, 48021, (CWnd*)((byte*)_this + 3916));
        DDX_Control(pDX, 48022, (CWnd*)((byte*)_this + 4712));
        DDX_Control(pDX, 48027, (CWnd*)((byte*)_this + 5508));
        DDX_Control(pDX, 48028, (CWnd*)((byte*)_this + 6304));
        DDX_Control(pDX, 48029, (CWnd*)((byte*)_this + 7100));
        DDX_Control(pDX, 48023, (CWnd*)((byte*)_this + 7896));
        DDX_Control(pDX, 48030, (CWnd*)((byte*)_this + 8692));
        DDX_Control(pDX, 48024, (CWnd*)((byte*)_this + 9488));
        DDX_Control(pDX, 48025, (CWnd*)((byte*)_this + 10284));
        DDX_Control(pDX, 48031, (CWnd*)((byte*)_this + 11080));
        DDX_Control(pDX, 48032, (CWnd*)((byte*)_this + 11876));
        DDX_Control(pDX, 5501, (CWnd*)((byte*)_this + 12672));
        DDX_Control(pDX, 5503, (CWnd*)((byte*)_this + 13468));
        DDX_Control(pDX, 5504, (CWnd*)((byte*)_this + 14264));
        DDX_Control(pDX, 48033, (CWnd*)((byte*)_this + 15060));
        DDX_Control(pDX, 48034, (CWnd*)((byte*)_this + 15856));
        DDX_Control(pDX, 48035, (CWnd*)((byte*)_this + 16652));
        DDX_Control(pDX, 48036, (CWnd*)((byte*)_this + 17448));
        DDX_Control(pDX, 48037, (CWnd*)((byte*)_this + 18244));
    }

    /// <summary>
    /// Returns avsk's result; the dialog pointer is not used.
    /// </summary>
    internal static AFX_MSGMAP* SettingsMainScreenGetMessageMap(CqwSettingsMainScreen* _this)
    {
        AFX_MSGMAP* messageMap;
        messageMap = avsk();
        return messageMap;
    }

    /// <summary>
    /// Returns eBlackIcon for every site selection, including null.
    /// </summary>
    internal static CqmDialogBox.e_ColorSet SettingsMainScreenGetColorSet(CqwSettingsMainScreen* _this, CqmSiteSelection* pSiteSelection)
    {
        CqmDialogBox.e_ColorSet colorSet;
        colorSet = CqmDialogBox.e_ColorSet.eBlackIcon;
        return colorSet;
    }

    /// <summary>
    /// Returns the constant 40001 whatever the arguments are.
    /// </summary>
    internal static int SettingsMainScreenGetFirstCommandId(CqwSettingsMainScreen* _this, CqmSiteSelection* pSiteSelection)
    {
        int commandId;
        commandId = 40001;
        return commandId;
    }

    /// <summary>
    /// Returns the constant 40002 whatever the arguments are.
    /// </summary>
    internal static int SettingsMainScreenGetSecondCommandId(CqwSettingsMainScreen* _this, CqmSiteSelection* pSiteSelection)
    {
        int commandId;
        commandId = 40002;
        return commandId;
    }

    /// <summary>
    /// _this points 436 bytes into the object that owns the window, so subtracting 436 gives the
    /// CWnd base. The int at offset 32 of that base is passed to IsWindow. bkko runs only when
    /// IsWindow returns nonzero, with message 3174 and the result cast to uint. On a destroyed
    /// window nothing is sent.
    /// </summary>
    internal static void PostSettingsResult(CqwSettingsMainScreen* _this, e_CQ_RESULT result)
    {
        if (IsWindow(*(int*)((byte*)_this - 436 + 32)) != 0)
        {
            bkko((CWnd*)((byte*)_this - 436), 3174, (uint)result, 0);
        }
    }

    /// <summary>
    /// Same window test and base adjustment as PostSettingsResult, but sends message 3175 with the
    /// result.
    /// </summary>
    internal static void PostSettingsResultAlt(CqwSettingsMainScreen* _this, e_CQ_RESULT result)
    {
        if (IsWindow(*(int*)((byte*)_this - 436 + 32)) != 0)
        {
            bkko((CWnd*)((byte*)_this - 436), 3175, (uint)result, 0);
        }
    }

    /// <summary>
    /// Same window test and base adjustment as PostSettingsResult; sends message 3165 with both
    /// parameters zero.
    /// </summary>
    internal static void PostSettingsNotify(CqwSettingsMainScreen* _this)
    {
        if (IsWindow(*(int*)((byte*)_this - 436 + 32)) != 0)
        {
            bkko((CWnd*)((byte*)_this - 436), 3165, 0, 0);
        }
    }

    /// <summary>
    /// Calls bkme with 0 on 20 of the 22 members bound in SettingsMainScreenDoDataExchange. The
    /// members at 1528 and 17448 are left out, and the calls do not follow offset order.
    /// </summary>
    internal static void ResetSettingsMainScreenControls(CqwSettingsMainScreen* _this)
    {
        bkme((CWnd*)((byte*)_this + 7896), 0);
        bkme((CWnd*)((byte*)_this + 6304), 0);
        bkme((CWnd*)((byte*)_this + 15060), 0);
        bkme((CWnd*)((byte*)_this + 10284), 0);
        bkme((CWnd*)((byte*)_this + 9488), 0);
        bkme((CWnd*)((byte*)_this + 8692), 0);
        bkme((CWnd*)((byte*)_this + 5508), 0);
        bkme((CWnd*)((byte*)_this + 4712), 0);
        bkme((CWnd*)((byte*)_this + 2324), 0);
        bkme((CWnd*)((byte*)_this + 3916), 0);
        bkme((CWnd*)((byte*)_this + 3120), 0);
        bkme((CWnd*)((byte*)_this + 7100), 0);
        bkme((CWnd*)((byte*)_this + 11080), 0);
        bkme((CWnd*)((byte*)_this + 11876), 0);
        bkme((CWnd*)((byte*)_this + 12672), 0);
        bkme((CWnd*)((byte*)_this + 13468), 0);
        bkme((CWnd*)((byte*)_this + 14264), 0);
        bkme((CWnd*)((byte*)_this + 15856), 0);
        bkme((CWnd*)((byte*)_this + 16652), 0);
        bkme((CWnd*)((byte*)_this + 18244), 0);
        *(bool*)((byte*)(_this) + 1511) = false;
        *(bool*)((byte*)(_this) + 1510) = false;
    }

    /// <summary>
    /// wParam is reinterpreted as a dialog pointer and compared with the pointer stored at offset
    /// 19040. Only on a match is bkkp called with 0. The method returns 0 whether or not it
    /// matched.
    /// </summary>
    internal static int SettingsMainScreenOnDialogMessage(CqwSettingsMainScreen* _this, uint wParam, int lParam)
    {
        int handled;
        CqmDialogBox* pDialog = (CqmDialogBox*)wParam;
        if (pDialog == *(CqmDialogBox**)((byte*)_this + 19040))
        {
            bkkp((CWnd*)_this, 0);
        }
        handled = 0;
        return handled;
    }

    /// <summary>
    /// sender and e are ignored; bkkp is called with 0 unconditionally.
    /// </summary>
    internal static void SettingsMainScreenOnClose(CqwSettingsMainScreen* _this, object sender, System.EventArgs e)
    {
        bkkp((CWnd*)_this, 0);
    }

    /// <summary>
    /// If bklq returns a window, message 4989 is forwarded to it with the original wParam and
    /// lParam. When bklq returns null nothing is sent, and the result is 0 in both cases.
    /// </summary>
    internal static int ForwardSettingsMessageToParent(CqwSettingsMainScreen* _this, uint wParam, int lParam)
    {
        int handled;
        CWnd* pDialogAuthenti = bklq((CWnd*)_this);
        if (pDialogAuthenti != null)
        {
            bkko(pDialogAuthenti, 4989, wParam, lParam);
        }
        handled = 0;
        return handled;
    }

    /// <summary>
    /// The proxy is created lazily. If avip finds nothing in the slot at _this + 4, a new proxy
    /// wrapping pNativeTarget is stored through AssignDelegateProxyRoot. A later call finds it and
    /// returns the same proxy, and its pNativeTarget argument is then ignored. The slot must
    /// already hold a handle from InitDelegateProxyRoot, because the assign step rebuilds the
    /// GCHandle from it.
    /// </summary>
    internal static CqwSettingsMainScreen.delegate_proxy_type GetSettingsDelegateProxy(msclr.delegate_map.@internal.afo* _this, CqwSettingsMainScreen* pNativeTarget)
    {
        if (avip((aga*)(((byte*)(_this)) + 4)) == null)
        {
            AssignDelegateProxyRoot((aga*)(((byte*)(_this)) + 4), new CqwSettingsMainScreen.delegate_proxy_type(pNativeTarget));
        }
        CqwSettingsMainScreen.delegate_proxy_type proxy;
        proxy = avip((aga*)(((byte*)(_this)) + 4));
        return proxy;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static afp* InitSettingsRoot(afp* pin_ptr)
    {
        System.IntPtr handle;
        handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *((int*)(pin_ptr)) = (int)handle.ToPointer();
        return pin_ptr;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static afp* AssignSettingsRoot(afp* pin_ptr, ApiWinFormsBase.CqwSettings t)
    {
        afp* root;
        System.IntPtr handlePointer;
        System.Runtime.InteropServices.GCHandle handle;
        handlePointer = new System.IntPtr(*((int*)(pin_ptr)));
        handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = t;
        root = pin_ptr;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static ApiWinFormsBase.CqwSettings GetSettingsRoot(afp* pin_ptr)
    {
        ApiWinFormsBase.CqwSettings settings;
        System.IntPtr handlePointer;
        System.Runtime.InteropServices.GCHandle handle;
        handlePointer = new System.IntPtr(*((int*)(pin_ptr)));
        handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        settings = (ApiWinFormsBase.CqwSettings)handle.Target;
        return settings;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static afq* InitBackupRestoreRoot(afq* pin_ptr)
    {
        System.IntPtr handle;
        handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *((int*)(pin_ptr)) = (int)handle.ToPointer();
        return pin_ptr;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static afq* AssignBackupRestoreRoot(afq* pin_ptr, VirtualMatrixWinFormsLibrary.CqwBackupRestore t)
    {
        afq* root;
        System.IntPtr handlePointer;
        System.Runtime.InteropServices.GCHandle handle;
        handlePointer = new System.IntPtr(*((int*)(pin_ptr)));
        handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = t;
        root = pin_ptr;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static VirtualMatrixWinFormsLibrary.CqwBackupRestore GetBackupRestoreRoot(afq* pin_ptr)
    {
        VirtualMatrixWinFormsLibrary.CqwBackupRestore backupRestore;
        System.IntPtr handlePointer;
        System.Runtime.InteropServices.GCHandle handle;
        handlePointer = new System.IntPtr(*((int*)(pin_ptr)));
        handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        backupRestore = (VirtualMatrixWinFormsLibrary.CqwBackupRestore)handle.Target;
        return backupRestore;
    }

    [System.Security.SecuritySafeCritical]
    internal static VirtualMatrixWinFormsLibrary.CqwBackupRestore BackupRestoreRootPointer(afq* pin_ptr)
    {
        VirtualMatrixWinFormsLibrary.CqwBackupRestore backupRestore;
        System.IntPtr handlePointer;
        System.Runtime.InteropServices.GCHandle handle;
        handlePointer = new System.IntPtr(*((int*)(pin_ptr)));
        handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        backupRestore = (VirtualMatrixWinFormsLibrary.CqwBackupRestore)handle.Target;
        return backupRestore;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static aga* InitDelegateProxyRoot(aga* pin_ptr)
    {
        System.IntPtr handle;
        handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *((int*)(pin_ptr)) = (int)handle.ToPointer();
        return pin_ptr;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static aga* AssignDelegateProxyRoot(aga* pin_ptr, CqwSettingsMainScreen.delegate_proxy_type t)
    {
        aga* root;
        System.IntPtr handlePointer;
        System.Runtime.InteropServices.GCHandle handle;
        handlePointer = new System.IntPtr(*((int*)(pin_ptr)));
        handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = t;
        root = pin_ptr;
        return root;
    }

    /// <summary>
    /// Reads the int at offset 40 of the playback object.
    /// </summary>
    internal static int GetPlaybackSleepMode(CqPlayback* _this)
    {
        int sleepMode;
        sleepMode = *(int*)((byte*)_this + 40);
        return sleepMode;
    }

    /// <summary>
    /// Reinterprets the signed int at offset 44 as uint, so a stored -1 comes back as 4294967295.
    /// </summary>
    internal static uint GetPlaybackReason(CqPlayback* _this)
    {
        uint reason;
        reason = (uint)(*(int*)((byte*)_this + 44));
        return reason;
    }

    /// <summary>
    /// Returns the pointer stored at offset 20, not the address of an embedded struct.
    /// </summary>
    internal static s_QS_DBPosition* GetPlaybackDbPosition(CqPlayback* _this)
    {
        s_QS_DBPosition* position;
        position = *(s_QS_DBPosition**)((byte*)_this + 20);
        return position;
    }

    /// <summary>
    /// Returns the pointer stored at offset 32.
    /// </summary>
    internal static s_QS_DeviceAddress* GetPlaybackDeviceAddress(CqPlayback* _this)
    {
        s_QS_DeviceAddress* deviceAddress;
        deviceAddress = *(s_QS_DeviceAddress**)((byte*)_this + 32);
        return deviceAddress;
    }

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsPlaybackPlaying(CqxPlayback* _this)
    {
        bool isPlaying;
        isPlaying = (attf((CqPlayback*)((byte*)_this + 1084)) == CqPlayback.Status.Active) ? true : false;
        return isPlaying;
    }

    /// <summary>
    /// Empty body; the result and the more-info data are ignored.
    /// </summary>
    internal static void OnPlaybackTimeLimits(CqxPlayback* _this, e_CQ_RESULT result, s_QS_MoreInfoDBGetTimeLimits* pMoreInfo, uint nContextID)
    {
    }

    /// <summary>
    /// Zeroes the activation block field by field, using the layout the playback setters write
    /// through the pointer at offset 1196. Ints sit at 0, 540 and 588 and the site ID at 4. There
    /// are 16 bytes at 12 for the site IP, 256 bytes at 28, and 256 bytes at 284 that
    /// SetPlaybackName writes. The device address is at 544 and three 8-byte times are at 564, 572
    /// and 580.
    /// </summary>
    internal static CqxPlayback.ActivateParams* InitPlaybackActivateParams(CqxPlayback.ActivateParams* _this)
    {
        *(int*)_this = 0;
        *(int*)((byte*)_this + 540) = 0;
        *(int*)((byte*)_this + 588) = 0;
        QSR_ClearSiteID((s_QS_SiteID*)(((byte*)(_this)) + 4));
        memset((void*)(&((byte*)(_this))[12]), 0, 16);
        memset((void*)(&((byte*)(_this))[28]), 0, 256);
        memset((void*)(&((byte*)(_this))[284]), 0, 256);
        QSR_ClearDevAddr((s_QS_DeviceAddress*)(((byte*)(_this)) + 544));
        memset((void*)(&((byte*)(_this))[564]), 0, 8);
        memset((void*)(&((byte*)(_this))[572]), 0, 8);
        memset((void*)(&((byte*)(_this))[580]), 0, 8);
        return _this;
    }

    /// <summary>
    /// avvj runs on the playback object first, then atti on the CqxStream embedded at byte 1204.
    /// </summary>
    internal static void ReleasePlayback(CqxPlayback* _this)
    {
        avvj(_this);
        atti((CqxStream*)((byte*)_this + 1204));
    }

    /// <summary>
    /// The containing CqxPlayback starts 1084 bytes before _this, so the pointer is moved back
    /// before avyf is called. Only message data 1 has an effect; every other value is ignored.
    /// </summary>
    internal static void OnPlaybackThreadMessage(CqxPlayback* _this, uint nMsgData)
    {
        if (nMsgData == 0x001)
        {
            avyf((CqxPlayback*)((byte*)_this - 1084));
        }
    }

    /// <summary>
    /// Writes into the activation block reached through the pointer at offset 1196, at the site ID
    /// position that InitPlaybackActivateParams clears.
    /// </summary>
    internal static void SetPlaybackSiteId(CqxPlayback* _this, s_QS_SiteID* pSiteID)
    {
        QSR_CopySiteID((s_QS_SiteID*)(*(byte**)((byte*)_this + 1196) + 4), pSiteID);
    }

    /// <summary>
    /// Copies 16 bytes into offset 12 of the block. A null argument leaves the previous IP in
    /// place.
    /// </summary>
    internal static void SetPlaybackSiteIp(CqxPlayback* _this, byte* ipSite)
    {
        if (ipSite != null)
        {
            memcpy((void*)(*(byte**)((byte*)_this + 1196) + 12), (void*)ipSite, 16);
        }
    }

    /// <summary>
    /// A null address leaves the stored device address unchanged.
    /// </summary>
    internal static void SetPlaybackDeviceAddress(CqxPlayback* _this, s_QS_DeviceAddress* pDevAddr)
    {
        if (pDevAddr != null)
        {
            QSR_CopyDevAddr((s_QS_DeviceAddress*)(*(byte**)((byte*)_this + 1196) + 544), pDevAddr);
        }
    }

    /// <summary>
    /// Each time value is 8 bytes: the init time goes to 564, and the start and end times below go
    /// to 572 and 580.
    /// </summary>
    internal static void SetPlaybackInitTime(CqxPlayback* _this, s_QS_Time* pInitTime)
    {
        if (pInitTime != null)
        {
            memcpy((void*)(*(byte**)((byte*)_this + 1196) + 564), (void*)pInitTime, 8);
        }
    }

    internal static void SetPlaybackStartTime(CqxPlayback* _this, s_QS_Time* pStartTime)
    {
        if (pStartTime != null)
        {
            memcpy((void*)(*(byte**)((byte*)_this + 1196) + 572), (void*)pStartTime, 8);
        }
    }

    internal static void SetPlaybackEndTime(CqxPlayback* _this, s_QS_Time* pEndTime)
    {
        if (pEndTime != null)
        {
            memcpy((void*)(*(byte**)((byte*)_this + 1196) + 580), (void*)pEndTime, 8);
        }
    }

    /// <summary>
    /// strcpy copies up to and including the terminator into the 256-byte area at 284. A null name
    /// leaves the old name in place.
    /// </summary>
    internal static void SetPlaybackName(CqxPlayback* _this, sbyte* txName)
    {
        if (txName != null)
        {
            strcpy((sbyte*)(*(byte**)((byte*)_this + 1196) + 284), txName);
        }
    }

    /// <summary>
    /// Returns an address inside the block, not a copy, so writing through it changes the stored
    /// parameters.
    /// </summary>
    internal static s_QS_SiteID* GetPlaybackSiteId(CqxPlayback* _this)
    {
        s_QS_SiteID* siteId;
        siteId = (s_QS_SiteID*)(*(byte**)((byte*)_this + 1196) + 4);
        return siteId;
    }

    /// <summary>
    /// Returns the address of the 16-byte IP area at offset 12 of the block.
    /// </summary>
    internal static byte* GetPlaybackSiteIp(CqxPlayback* _this)
    {
        byte* siteIp;
        siteIp = *(byte**)((byte*)_this + 1196) + 12;
        return siteIp;
    }

    /// <summary>
    /// Like the other time getters, returns a pointer into the block that stays valid only while
    /// the block does.
    /// </summary>
    internal static s_QS_Time* GetPlaybackInitTime(CqxPlayback* _this)
    {
        s_QS_Time* initTime;
        initTime = (s_QS_Time*)(*(byte**)((byte*)_this + 1196) + 564);
        return initTime;
    }

    internal static s_QS_Time* GetPlaybackStartTime(CqxPlayback* _this)
    {
        s_QS_Time* startTime;
        startTime = (s_QS_Time*)(*(byte**)((byte*)_this + 1196) + 572);
        return startTime;
    }

    internal static s_QS_Time* GetPlaybackEndTime(CqxPlayback* _this)
    {
        s_QS_Time* endTime;
        endTime = (s_QS_Time*)(*(byte**)((byte*)_this + 1196) + 580);
        return endTime;
    }

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsPlaybackTransitionPlay(CqxPlayback* _this)
    {
        bool isTransitionPlay;
        // True only when the int at offset 1156 equals 2. After ClearPlaybackTransition stores 0
        // there, this returns false.
        isTransitionPlay = (*(int*)((byte*)_this + 1156) == 2) ? (true) : (false);
        return isTransitionPlay;
    }

    internal static void ClearPlaybackTransition(CqxPlayback* _this)
    {
        *((int*)(((byte*)(_this)) + 1156)) = 0;
    }

    /// <summary>
    /// A null position gives eUNKNOWN for any step. With step 0, the int at offset 12 of the
    /// position picks the state: 1 to 5 map to the fast-forward variants, 7 to normal speed, and
    /// anything else, 6 included, to eUNKNOWN. The speed percent is read only for steps 1 and -1.
    /// For example, step 1 at 200 percent fails the 100-percent test and becomes
    /// eFASTFORWARDOTHERSPEED, while step -2 at 50 percent becomes ePLAYREVERSEOTHERSPEED.
    /// </summary>
    internal static PlaybackCurrentState GetPlaybackCurrentState(int nPlayStep, uint nPlaySpeedPercent, s_QS_DBPosition* pCurPos)
    {
        PlaybackCurrentState state;
        if (pCurPos == null)
        {
            state = PlaybackCurrentState.eUNKNOWN;
        }
        else if (nPlayStep == 0)
        {
            switch (*(int*)((byte*)pCurPos + 12))
            {
                case 0x001:
                    state = PlaybackCurrentState.eFASTFORWARD;
                    break;
                case 0x002:
                    state = PlaybackCurrentState.eFASTFORWARD3SPEED;
                    break;
                case 0x003:
                    state = PlaybackCurrentState.eFASTFORWARD5SPEED;
                    break;
                case 0x004:
                    state = PlaybackCurrentState.eFASTFORWARD8SPEED;
                    break;
                case 0x005:
                    state = PlaybackCurrentState.eFASTFORWARD16SPEED;
                    break;
                case 0x007:
                    state = PlaybackCurrentState.ePLAYNORMALSPEED;
                    break;
                default:
                    state = PlaybackCurrentState.eUNKNOWN;
                    break;
            }
        }
        else if (nPlayStep == -1 && nPlaySpeedPercent <= 100)
        {
            state = PlaybackCurrentState.ePLAYREVERSE100PERCENT;
        }
        else if (nPlayStep == 1 && nPlaySpeedPercent <= 100)
        {
            state = PlaybackCurrentState.ePLAYPLAYBACK100PERCENT;
        }
        else if (nPlayStep > 0)
        {
            state = PlaybackCurrentState.eFASTFORWARDOTHERSPEED;
        }
        else
        {
            state = PlaybackCurrentState.ePLAYREVERSEOTHERSPEED;
        }
        return state;
    }

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsPlaybackCurrentStateOfPlay(PlaybackCurrentState state)
    {
        bool isPlay;
        if (state == PlaybackCurrentState.ePLAYPLAYBACK100PERCENT
            || state == PlaybackCurrentState.eFASTFORWARDOTHERSPEED
            || state == PlaybackCurrentState.ePLAYREVERSE100PERCENT
            || state == PlaybackCurrentState.ePLAYREVERSEOTHERSPEED)
        {
            isPlay = true;
        }
        else
        {
            isPlay = false;
        }
        return isPlay;
    }

    /// <summary>
    /// avvd always runs, and the memory is freed only when bit 0 of flags is set. The same pointer
    /// is returned even after delete, so it must not be dereferenced in that case.
    /// </summary>
    internal static void* DeletePlaybackActivateParams(CqxPlayback.ActivateParams* _this, uint flags)
    {
        avvd(_this);
        if ((flags & 1) != 0)
        {
            delete((void*)_this);
        }
        return _this;
    }

    /// <summary>
    /// Returns the pointer stored at offset 16 of the PTZ object.
    /// </summary>
    internal static s_QS_Ptz* GetPtz(CqPTZ* _this)
    {
        s_QS_Ptz* ptz;
        ptz = *(s_QS_Ptz**)((byte*)_this + 16);
        return ptz;
    }

    /// <summary>
    /// Reads the pointer at offset 768; GetSiteTx reads the neighbouring slot at 772.
    /// </summary>
    internal static s_QS_LinkToConductor* GetSiteConductor(CqSite* _this)
    {
        s_QS_LinkToConductor* conductor;
        conductor = *(s_QS_LinkToConductor**)((byte*)_this + 768);
        return conductor;
    }

    internal static void SiteNoOp(CqSite* _this)
    {
    }

    /// <summary>
    /// Reads the pointer at offset 12. GetLiveVideoRecorder reuses this on a live-video object cast
    /// directly to a site.
    /// </summary>
    internal static CqRecorder* GetSiteRecorder(CqSite* _this)
    {
        CqRecorder* recorder;
        recorder = *(CqRecorder**)((byte*)_this + 12);
        return recorder;
    }

    internal static void OnPtzResultA(CqxPtz* _this, e_CQ_RESULT eResult)
    {
    }

    internal static void OnPtzResultB(CqxPtz* _this, e_CQ_RESULT eResult)
    {
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static ke* InitPtzInformationRoot(ke* pin_ptr)
    {
        // Stores a new empty handle in the slot. FreePtzInformationRoot must release it, and
        // Assign and Get need it to exist.
        System.IntPtr handle;
        handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *((int*)(pin_ptr)) = (int)handle.ToPointer();
        return pin_ptr;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void FreePtzInformationRoot(ke* pin_ptr)
    {
        // Frees the handle and zeroes the slot. After this, Assign and Get would turn a zero
        // IntPtr into a GCHandle, which throws, so InitPtzInformationRoot must run again before
        // the slot is reused.
        System.IntPtr handlePointer;
        System.Runtime.InteropServices.GCHandle handle;
        handlePointer = new System.IntPtr(*((int*)(pin_ptr)));
        handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *((int*)(pin_ptr)) = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static ke* AssignPtzInformationRoot(ke* pin_ptr, CqxPtz.IPtzInformation t)
    {
        ke* root;
        System.IntPtr handlePointer;
        System.Runtime.InteropServices.GCHandle handle;
        handlePointer = new System.IntPtr(*((int*)(pin_ptr)));
        handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = t;
        root = pin_ptr;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static CqxPtz.IPtzInformation GetPtzInformationRoot(ke* pin_ptr)
    {
        CqxPtz.IPtzInformation information;
        System.IntPtr handlePointer;
        System.Runtime.InteropServices.GCHandle handle;
        handlePointer = new System.IntPtr(*((int*)(pin_ptr)));
        handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        information = (CqxPtz.IPtzInformation)handle.Target;
        return information;
    }

    [System.Security.SecuritySafeCritical]
    internal static CqxPtz.IPtzInformation PtzInformationRootPointer(ke* pin_ptr)
    {
        CqxPtz.IPtzInformation information;
        System.IntPtr handlePointer;
        System.Runtime.InteropServices.GCHandle handle;
        handlePointer = new System.IntPtr(*((int*)(pin_ptr)));
        handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        information = (CqxPtz.IPtzInformation)handle.Target;
        return information;
    }

    internal static CqLiveVideoStream.Status GetLiveStreamStatus(CqLiveVideoStream* _this)
    {
        CqLiveVideoStream.Status status;
        // Casts the int at offset 152 to the stream status enum without range checking.
        status = (CqLiveVideoStream.Status)(*(int*)((byte*)_this + 152));
        return status;
    }

    internal static s_QS_Stream* GetLiveStream(CqLiveVideoStream* _this)
    {
        s_QS_Stream* stream;
        // The stream pointer sits at 160. HasLiveVideoStreamPtzSettings tests it together with the
        // dialog-settings pointer at 208.
        stream = *(s_QS_Stream**)((byte*)_this + 160);
        return stream;
    }

    internal static s_QS_Ptz* GetLiveStreamPtz(CqLiveVideoStream* _this)
    {
        s_QS_Ptz* ptz;
        ptz = *(s_QS_Ptz**)((byte*)_this + 164);
        return ptz;
    }

    internal static s_QS_PtzDialogSettings* GetLiveStreamPtzDialogSettings(CqLiveVideoStream* _this)
    {
        s_QS_PtzDialogSettings* dialogSettings;
        dialogSettings = *(s_QS_PtzDialogSettings**)((byte*)_this + 208);
        return dialogSettings;
    }

    internal static s_QS_VideoFormat* GetLiveStreamVideoFormat(CqLiveVideoStream* _this)
    {
        s_QS_VideoFormat* videoFormat;
        // Returns the stream's own format pointer at 168. This is not the requested format kept in
        // the activation block.
        videoFormat = *(s_QS_VideoFormat**)((byte*)_this + 168);
        return videoFormat;
    }

    internal static sbyte* GetLiveStreamLastCameraName(CqLiveVideoStream* _this)
    {
        sbyte* cameraName;
        // Returns the name pointer stored at 156 without copying the text.
        cameraName = *(sbyte**)((byte*)_this + 156);
        return cameraName;
    }

    internal static s_QS_LinkToTx* GetSiteTx(CqSite* _this)
    {
        s_QS_LinkToTx* tx;
        tx = *(s_QS_LinkToTx**)((byte*)_this + 772);
        return tx;
    }

    internal static CqVideoOutput.Status GetVideoOutputStatus(CqVideoOutput* _this)
    {
        CqVideoOutput.Status status;
        // Casts the int at offset 16 to the output status enum.
        status = (CqVideoOutput.Status)(*(int*)((byte*)_this + 16));
        return status;
    }

    internal static void OnVideoOutputResult(CqVideoOutput* _this, e_CQ_RESULT result)
    {
    }

    internal static CqPTZ.Status GetPtzStatus(CqPTZ* _this)
    {
        CqPTZ.Status status;
        // Casts the int at offset 24 to the PTZ status enum.
        status = (CqPTZ.Status)(*(int*)((byte*)_this + 24));
        return status;
    }

    internal static void OnLiveVideoCameraName(CqxLiveVideo* _this, e_CQ_RESULT result, sbyte* pszCameraName)
    {
    }

    internal static void OnLiveVideoResult(CqxLiveVideo* _this, e_CQ_RESULT result)
    {
    }

    internal static void OnLiveVideoDbResult(CqxLiveVideo* _this, e_CQ_RESULT result, s_QS_DB* hDb)
    {
    }

    internal static void OnLiveVideoDbResult2(CqxLiveVideo* _this, e_CQ_RESULT result, s_QS_DB* hDb)
    {
    }

    internal static void OnLiveVideoEvent(CqxLiveVideo* _this)
    {
    }

    internal static void OnLiveVideoSetPictureSettings(CqxLiveVideo* _this, e_CQ_RESULT result, s_QS_MoreInfoSetPictureSettings* pMoreInfo)
    {
    }

    internal static void OnLiveVideoChangeCameraParameters(CqxLiveVideo* _this, e_CQ_RESULT result, s_QS_MoreInfoChangeLiveCameraParameters* pMoreInfo)
    {
    }

    internal static void OnLiveVideoResult2(CqxLiveVideo* _this, e_CQ_RESULT result)
    {
    }

    internal static void OnLiveVideoResult3(CqxLiveVideo* _this, e_CQ_RESULT result)
    {
    }

    internal static void OnLiveVideoResult4(CqxLiveVideo* _this, e_CQ_RESULT result)
    {
    }

    internal static void OnLiveVideoResult5(CqxLiveVideo* _this, e_CQ_RESULT result)
    {
    }

    internal static void OnLiveVideoResult6(CqxLiveVideo* _this, e_CQ_RESULT result)
    {
    }

    internal static void OnLiveVideoRequestToBeMaster(CqxLiveVideo* _this, e_CQ_RESULT result, s_QS_MoreInfoGotRequestToBeMaster* pMoreInfoGotRequestToBeMaster)
    {
    }

    internal static void OnLiveVideoLiveFrame(CqxLiveVideo* _this, e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* pMoreInfo)
    {
    }

    internal static void OnLiveVideoConvertToFrame(CqxLiveVideo* _this, e_CQ_RESULT result, s_QS_MoreInfoConvertToFrame* pMoreInfo)
    {
    }

    internal static void OnLiveVideoPictureSettingsChanged(CqxLiveVideo* _this, e_CQ_RESULT result, s_QS_MoreInfoPictureSettingsChanged* pMoreInfo)
    {
    }

    internal static void OnLiveVideoVideoFormatChanged(CqxLiveVideo* _this, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo)
    {
    }

    internal static void OnLiveVideoCameraRenamed(CqxLiveVideo* _this, e_CQ_RESULT result, sbyte* pszNewCameraName)
    {
    }

    internal static void OnLiveVideoEvent2(CqxLiveVideo* _this)
    {
    }

    internal static void OnLiveVideoDb(CqxLiveVideo* _this, s_QS_DB* hDb)
    {
    }

    internal static void OnLiveVideoEvent3(CqxLiveVideo* _this)
    {
    }

    internal static void OnLiveVideoResult7(CqxLiveVideo* _this, e_CQ_RESULT eResult)
    {
    }

    internal static CqRecorder* GetLiveVideoRecorder(CqxLiveVideo* _this)
    {
        CqRecorder* recorder;
        // Casts the live-video object straight to a site, so this reads the pointer at offset 12
        // of the live-video object.
        recorder = GetSiteRecorder((CqSite*)_this);
        return recorder;
    }

    internal static void OnLiveVideoCurrentBitmap(CqxLiveVideo* _this, e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo)
    {
    }

    /// <summary>
    /// Zeroes the live-video activation block with the layout the setters use through the pointer
    /// at offset 1344. The site ID is at 8, the IP (16 bytes) at 16 and the device address at 32.
    /// The format (36 bytes) is at 52, the fps request (16 bytes) at 88, the target rect (16 bytes)
    /// at 108 and the converter (24 bytes) at 124. Ints sit at 0, 4 and 104, and the int at 148 is
    /// set to 1.
    /// </summary>
    internal static CqxLiveVideo.ActivateParams* InitLiveVideoActivateParams(CqxLiveVideo.ActivateParams* _this)
    {
        *(int*)_this = 0;
        *(int*)((byte*)_this + 4) = 0;
        *(int*)((byte*)_this + 104) = 0;
        QSR_ClearSiteID((s_QS_SiteID*)(((byte*)(_this)) + 8));
        memset((void*)(&((byte*)(_this))[16]), 0, 16);
        QSR_ClearDevAddr((s_QS_DeviceAddress*)(((byte*)(_this)) + 32));
        memset((void*)(&((byte*)(_this))[52]), 0, 36);
        memset((void*)(&((byte*)(_this))[88]), 0, 16);
        memset((void*)(&((byte*)(_this))[108]), 0, 16);
        memset((void*)(&((byte*)(_this))[124]), 0, 24);
        *(int*)((byte*)_this + 148) = 1;
        return _this;
    }

    /// <summary>
    /// Clears the same fields as InitLiveVideoActivateParams, except that the int at 148 becomes 0
    /// instead of 1.
    /// </summary>
    internal static void ClearLiveVideoActivateParams(CqxLiveVideo.ActivateParams* _this)
    {
        *(int*)_this = 0;
        *(int*)((byte*)_this + 4) = 0;
        QSR_ClearSiteID((s_QS_SiteID*)(((byte*)(_this)) + 8));
        memset((void*)(&((byte*)(_this))[16]), 0, 16);
        QSR_ClearDevAddr((s_QS_DeviceAddress*)(((byte*)(_this)) + 32));
        memset((void*)(&((byte*)(_this))[52]), 0, 36);
        memset((void*)(&((byte*)(_this))[88]), 0, 16);
        *(int*)((byte*)_this + 104) = 0;
        memset((void*)(&((byte*)(_this))[108]), 0, 16);
        memset((void*)(&((byte*)(_this))[124]), 0, 24);
        *(int*)((byte*)_this + 148) = 0;
    }

    /// <summary>
    /// A null site ID leaves the stored one unchanged.
    /// </summary>
    internal static void SetLiveVideoSiteId(CqxLiveVideo* _this, s_QS_SiteID* pSiteId)
    {
        if (pSiteId != null)
        {
            QSR_CopySiteID((s_QS_SiteID*)(*(byte**)((byte*)_this + 1344) + 8), pSiteId);
        }
    }

    /// <summary>
    /// Unlike most setters, a null IP does not keep the old value: the 16 bytes are zeroed.
    /// </summary>
    internal static void SetLiveVideoSiteIp(CqxLiveVideo* _this, byte* acIpSite)
    {
        if (acIpSite != null)
        {
            memcpy((void*)(*(byte**)((byte*)_this + 1344) + 16), (void*)acIpSite, 16);
            return;
        }
        memset((void*)(*(byte**)((byte*)_this + 1344) + 16), 0, 16);
    }

    internal static void SetLiveVideoDeviceAddress(CqxLiveVideo* _this, s_QS_DeviceAddress* pDevAddr)
    {
        if (pDevAddr != null)
        {
            QSR_CopyDevAddr((s_QS_DeviceAddress*)(*(byte**)((byte*)_this + 1344) + 32), pDevAddr);
        }
    }

    /// <summary>
    /// Copies 36 bytes into offset 52. A null format keeps the previous one.
    /// </summary>
    internal static void SetLiveVideoVideoFormat(CqxLiveVideo* _this, s_QS_VideoFormat* pVideoFormat)
    {
        if (pVideoFormat != null)
        {
            memcpy((void*)(*(byte**)((byte*)_this + 1344) + 52), (void*)pVideoFormat, 36);
        }
    }

    /// <summary>
    /// Copies 16 bytes into offset 88. A null request keeps the previous one.
    /// </summary>
    internal static void SetLiveVideoFpsRequest(CqxLiveVideo* _this, s_QS_FpsRequest* pFpsRequest)
    {
        if (pFpsRequest != null)
        {
            memcpy((void*)(*(byte**)((byte*)_this + 1344) + 88), (void*)pFpsRequest, 16);
        }
    }

    /// <summary>
    /// Copies 16 bytes into offset 108. A null rect keeps the previous one.
    /// </summary>
    internal static void SetLiveVideoTargetRect(CqxLiveVideo* _this, s_QS_WinRect* pTargetRect)
    {
        if (pTargetRect != null)
        {
            memcpy((void*)(*(byte**)((byte*)_this + 1344) + 108), (void*)pTargetRect, 16);
        }
    }

    /// <summary>
    /// As with the IP, a null converter zeroes its 24 bytes instead of keeping the old value.
    /// </summary>
    internal static void SetLiveVideoConverter(CqxLiveVideo* _this, s_QS_ConvertToFrame* pConverter)
    {
        if (pConverter != null)
        {
            memcpy((void*)(*(byte**)((byte*)_this + 1344) + 124), (void*)pConverter, 24);
            return;
        }
        memset((void*)(*(byte**)((byte*)_this + 1344) + 124), 0, 24);
    }

    /// <summary>
    /// Returns a pointer into the block. IsLiveVideoDeviceAddress and the other getters below
    /// likewise read the block in place.
    /// </summary>
    internal static s_QS_SiteID* GetLiveVideoSiteId(CqxLiveVideo* _this)
    {
        s_QS_SiteID* siteId;
        siteId = (s_QS_SiteID*)(*(byte**)((byte*)_this + 1344) + 8);
        return siteId;
    }

    internal static byte* GetLiveVideoSiteIp(CqxLiveVideo* _this)
    {
        byte* siteIp;
        siteIp = *(byte**)((byte*)_this + 1344) + 16;
        return siteIp;
    }

    internal static s_QS_DeviceAddress* GetLiveVideoDeviceAddress(CqxLiveVideo* _this)
    {
        s_QS_DeviceAddress* deviceAddress;
        deviceAddress = (s_QS_DeviceAddress*)(*(byte**)((byte*)_this + 1344) + 32);
        return deviceAddress;
    }

    internal static s_QS_VideoFormat* GetLiveVideoVideoFormat(CqxLiveVideo* _this)
    {
        s_QS_VideoFormat* videoFormat;
        videoFormat = (s_QS_VideoFormat*)(*(byte**)((byte*)_this + 1344) + 52);
        return videoFormat;
    }

    internal static s_QS_FpsRequest* GetLiveVideoFpsRequest(CqxLiveVideo* _this)
    {
        s_QS_FpsRequest* fpsRequest;
        fpsRequest = (s_QS_FpsRequest*)(*(byte**)((byte*)_this + 1344) + 88);
        return fpsRequest;
    }

    /// <summary>
    /// Returns the address of the int at offset 104. Init and Clear zero that int, and no setter
    /// here writes it.
    /// </summary>
    internal static void* GetLiveVideoReservedField(CqxLiveVideo* _this)
    {
        void* reserved;
        reserved = *(byte**)((byte*)_this + 1344) + 104;
        return reserved;
    }

    internal static s_QS_WinRect* GetLiveVideoTargetRect(CqxLiveVideo* _this)
    {
        s_QS_WinRect* targetRect;
        targetRect = (s_QS_WinRect*)(*(byte**)((byte*)_this + 1344) + 108);
        return targetRect;
    }

    internal static s_QS_VideoFormat* GetLiveVideoStreamVideoFormat(CqxLiveVideo* _this)
    {
        s_QS_VideoFormat* videoFormat;
        // The live stream is embedded at byte 1060 of the live-video object; its format pointer is
        // read from there.
        videoFormat = GetLiveStreamVideoFormat((CqLiveVideoStream*)((byte*)_this + 1060));
        return videoFormat;
    }

    internal static void DestroyLiveVideo(CqxLiveVideo* _this)
    {
        // Passes the object to awdo with no other steps.
        awdo(_this);
    }

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsLiveVideoDeviceAddress(CqxLiveVideo* _this, s_QS_DeviceAddress* pDeviceAddress)
    {
        bool isEqual;
        // Compares against the device address stored in the activation block, not the stream's.
        // Any nonzero result from QSR_IsDevAddrEqual counts as equal.
        isEqual = (QSR_IsDevAddrEqual(pDeviceAddress, GetLiveVideoDeviceAddress(_this)) != 0) ? (true) : (false);
        return isEqual;
    }

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasLiveVideoStreamPtzSettings(CqxLiveVideo* _this)
    {
        bool hasSettings;
        // True only when both the stream pointer and the PTZ dialog-settings pointer are non-null.
        // If the stream pointer is null, the second read is skipped.
        hasSettings = (GetLiveStream((CqLiveVideoStream*)((byte*)_this + 1060)) != null && GetLiveStreamPtzDialogSettings((CqLiveVideoStream*)((byte*)_this + 1060)) != null) ? (true) : (false);
        return hasSettings;
    }

    internal static CxTreeController* GetTreeItemOwner(CxTreeItem* _this)
    {
        CxTreeController* owner;
        // Reads the owner pointer at offset 32 of the tree item.
        owner = *(CxTreeController**)((byte*)_this + 32);
        return owner;
    }

    internal static uint IsSiteItemSite(CqxSiteItem* _this)
    {
        uint isSite;
        // Reads a single byte at offset 1484 and widens it to uint, so the result can be anything
        // from 0 to 255, not just 0 or 1.
        isSite = *((byte*)_this + 1484);
        return isSite;
    }

    internal static s_QS_SiteInfo* GetNucleusSiteInfo(CqxNucleusItem* _this)
    {
        s_QS_SiteInfo* siteInfo;
        // Returns the address of the struct embedded at offset 132, not a pointer stored there, so
        // the result lives as long as the item.
        siteInfo = (s_QS_SiteInfo*)((byte*)_this + 132);
        return siteInfo;
    }

    internal static CxTreeItem.ItemType GetSiteItemType(CqxSiteItem* _this)
    {
        CxTreeItem.ItemType itemType;
        // Always reports eSITE, whatever the item holds.
        itemType = CxTreeItem.ItemType.eSITE;
        return itemType;
    }

}
