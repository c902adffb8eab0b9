internal partial class Module1 {
    /// <summary>
    /// Copies pSrc into self through aucy. When aucy returns a negative HRESULT, self's first short
    /// is set to 10 and the failing code is written at offset 8. That code is then passed to aubj.
    /// Non-negative results, including positive success codes, leave self as aucy wrote it.
    /// </summary>
    internal static unsafe void ComVariant_InternalCopy(ATL.CComVariant* self, tagVARIANT* pSrc) {
        int hr = aucy(self, pSrc);
        if (hr < 0) {
            *(short*)self = 10;
            *(int*)((nint)self + 8) = hr;
            aubj(hr);
        }
    }
    /// <summary>
    /// Always reports 0; nothing else happens here.
    /// </summary>
    internal static int _AfxInitManaged() {
        int result = 0;
        return result;
    }
    /// <summary>
    /// Ownership moves rather than being shared. Handle_Detach takes the handle out of the source,
    /// leaving h holding 0, and audb receives it on self. Self's slot is zeroed first so that audb
    /// starts from an empty object instead of whatever memory self held.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CHandle* Handle_CopyConstruct(ATL.CHandle* self, ATL.CHandle* h) {
        *(int*)self = 0;
        audb(self, Handle_Detach(h));
        return self;
    }
    /// <summary>
    /// Reads the handle stored in the first four bytes, zeroes that slot and returns the old value.
    /// The caller now holds the handle and the object no longer refers to it, so a second call
    /// returns 0.
    /// </summary>
    internal static unsafe void* Handle_Detach(ATL.CHandle* self) {
        void* detached;
        void* handle = (void*)*(int*)self;
        *(int*)self = 0;
        detached = handle;
        return detached;
    }
    internal static unsafe ATL.CAtlReleaseManagedClassFactories* ReleaseManagedClassFactories_Construct(ATL.CAtlReleaseManagedClassFactories* self) {
        return self;
    }
    /// <summary>
    /// Like Handle_CopyConstruct, this moves the key out of the source. The access-mask and
    /// transaction-manager fields at offsets 4 and 8 are read before RegKey_Detach runs, because
    /// Detach clears them along with the key. They are written onto self after audk, so self ends
    /// with the source's three fields and the source with zeros.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CRegKey* RegKey_CopyConstruct(ATL.CRegKey* self, ATL.CRegKey* key) {
        *(int*)self = 0;
        ATL.CAtlTransactionManager* transactionManager;
        uint samWow64 = (uint)(*(int*)((nint)key + 4));
        transactionManager = (ATL.CAtlTransactionManager*)*(int*)((nint)key + 8);
        audk(self, RegKey_Detach(key));
        *(int*)((nint)self + 4) = (int)samWow64;
        *(int*)((nint)self + 8) = (int)transactionManager;
        return self;
    }
    /// <summary>
    /// Returns the key stored at offset 0 and clears all three fields (the key, offset 4 and offset
    /// 8), leaving the object empty.
    /// </summary>
    internal static unsafe HKEY__* RegKey_Detach(ATL.CRegKey* self) {
        HKEY__* detached;
        HKEY__* hKey = (HKEY__*)*(int*)self;
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        detached = hKey;
        return detached;
    }
    /// <summary>
    /// Hands the work to ComPtrBase_CopyConstruct; both types are treated as having the pointer at
    /// offset 0.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe vl* ComPtr_CopyConstruct(vl* self, vl* cp) {
        ComPtrBase_CopyConstruct((wv*)self, (wv*)cp);
        return self;
    }
    internal static unsafe ATL.ue* ComQIPtr_Construct(ATL.ue* self, IUnknown* lp) {
        audr((ATL.vp*)self, lp);
        return self;
    }
    /// <summary>
    /// Copies the raw pointer from cp into self before handing self to auds, so auds sees the
    /// copied pointer. Unlike the Detach-based copies above, cp is left unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe wv* ComPtrBase_CopyConstruct(wv* self, wv* cp) {
        *(int*)self = *(int*)cp;
        auds(self);
        return self;
    }
    internal static unsafe void ComPtrBase_Destruct(wv* self) {
        audt(self);
    }
    /// <summary>
    /// Runs only the base exchange bdeu; no controls of its own are bound.
    /// </summary>
    internal static unsafe void Splash_DoDataExchange(CValnebexSplash* self, CDataExchange* pDX) {
        bdeu((CqmDialogBox*)self, pDX);
    }
    internal static unsafe AFX_MSGMAP* Splash_GetMessageMap(CValnebexSplash* self) {
        AFX_MSGMAP* messageMap = auea();
        return messageMap;
    }
    /// <summary>
    /// Reads the byte at offset 612, and any nonzero value counts as toggled.
    /// VideoRectangle_OnMouseDoubleClick uses this to choose which message it sends.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool VideoRectangleBase_IsToggled(CqmVideoRectangle* self) {
        bool isToggled = *(byte*)((nint)self + 612) != 0;
        return isToggled;
    }
    internal static unsafe void VideoRectangleBase_DefaultHandler(CqmVideoRectangle* self) {
    }
    internal static unsafe AFX_MSGMAP* VideoRectangle_GetMessageMap(CqwVideoRectangle* self) {
        AFX_MSGMAP* messageMap = auej();
        return messageMap;
    }
    internal static unsafe void WinFormsControlA_Destruct(Microsoft.VisualC.MFC.acg* self) {
        bkni((CWnd*)self);
    }
    internal static unsafe void WinFormsControlB_Destruct(Microsoft.VisualC.MFC.ach* self) {
        bkni((CWnd*)self);
    }
    /// <summary>
    /// The icons controller is reached through the GCHandle slot at offset 796. IconsRoot_Construct
    /// must have filled that slot and IconsRoot_Assign given it a target. With a null target the
    /// member call on the result throws NullReferenceException; the same holds for every icon call
    /// below.
    /// </summary>
    internal static unsafe void VideoRectangle_ShowSecondaryIcon(CqwVideoRectangle* self) {
        IconsRoot_Deref((acj*)((nint)self + 796)).ShowSecondaryIcon();
    }
    internal static unsafe void VideoRectangle_HideSecondaryIcon(CqwVideoRectangle* self) {
        IconsRoot_Deref((acj*)((nint)self + 796)).HideSecondaryIcon();
    }
    /// <summary>
    /// The icons controller switches to PTZ arrows before bdlp receives the rectangle and the
    /// parent window.
    /// </summary>
    internal static unsafe void VideoRectangle_ShowPtzGui(CqwVideoRectangle* self, CRect rcPtzGuiRect, CWnd* pParent) {
        IconsRoot_Deref((acj*)((nint)self + 796)).ShowPtzArrows();
        bdlp((CqmVideoRectangle*)self, rcPtzGuiRect, pParent);
    }
    /// <summary>
    /// Clears PTZ mode on the icons controller through VideoRectangle_SetPtzMode, then calls bdls.
    /// </summary>
    internal static unsafe void VideoRectangle_HidePtzGui(CqwVideoRectangle* self) {
        VideoRectangle_SetPtzMode(self, false);
        bdls((CqmVideoRectangle*)self);
    }
    internal static unsafe void VideoRectangle_SetPtzMode(CqwVideoRectangle* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsPtz) {
        IconsRoot_Deref((acj*)((nint)self + 796)).SetPtzMode(bIsPtz);
    }
    /// <summary>
    /// Picks one route. When bdll reports nonzero and the int at offset 436 is nonzero, that int
    /// and the flag go to bdiq; bdll is the same call VideoWindow_IsLive returns. Otherwise, when
    /// VideoRectangle_IsPlaybackActive holds, the playback object changes its masking state. If
    /// neither holds, the request has no effect.
    /// </summary>
    internal static unsafe void VideoRectangle_SetMasking(CqwVideoRectangle* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bMask) {
        if (bdll((CqmVideoRectangle*)self) != 0 && *(int*)((nint)self + 436) != 0) {
            bdiq(*(int*)((nint)self + 436), bMask);
        } else if (VideoRectangle_IsPlaybackActive(self) != 0) {
            PlaybackRoot_Deref((aci*)((nint)self + 676)).ChangeMaskingState(bMask);
        }
    }
    /// <summary>
    /// Returns 1 only when the playback GCHandle at offset 676 has a non-null target whose
    /// CurrentState equals status value 2. A null target short-circuits the &amp;&amp; before
    /// CurrentState is read, so it yields 0 instead of throwing.
    /// </summary>
    internal static unsafe int VideoRectangle_IsPlaybackActive(CqwVideoRectangle* self) {
        int isActive;
        if ((object)PlaybackRoot_Get((aci*)((nint)self + 676)) != null && PlaybackRoot_Deref((aci*)((nint)self + 676)).CurrentState == (VirtualMatrixWinFormsLibrary.CqwPlayback.Status)2) {
            isActive = 1;
        } else {
            isActive = 0;
        }
        return isActive;
    }
    /// <summary>
    /// eResult is not inspected: any error becomes message 3335 with zero parameters to the parent.
    /// VideoRectangle_OnNotifyParentError sends the same message. Nothing is sent when bklq returns
    /// null.
    /// </summary>
    internal static unsafe void VideoRectangle_OnPlaybackError(CqwVideoRectangle* self, e_CQ_RESULT eResult, nint ptrNotUsed) {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null) {
            bkko(parent, 3335u, 0u, 0);
        }
    }
    /// <summary>
    /// Passes the playback handle as wParam with message 4975, the same code that
    /// VideoWindow_OnPlaybackEvent forwards to its own parent.
    /// </summary>
    internal static unsafe void VideoRectangle_OnPlaybackEvent(CqwVideoRectangle* self, uint nPlaybackHandle, nint ptrNotUsed) {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null) {
            bkko(parent, 4975u, nPlaybackHandle, 0);
        }
    }
    /// <summary>
    /// Treats the int at offset 800 + 32 as a window handle. When IsWindow accepts it, it is
    /// written into the WINDOWPOS field at offset 4, which in this 4-byte-pointer layout is
    /// hwndInsertAfter, so the rectangle is placed in z-order right after that window. The base
    /// handler bkol then runs on the adjusted structure.
    /// </summary>
    internal static unsafe void VideoRectangle_OnWindowPosChanging(CqwVideoRectangle* self, tagWINDOWPOS* lpwndpos) {
        if (IsWindow(*(int*)((nint)self + 800 + 32)) != 0) {
            *(int*)((nint)lpwndpos + 4) = *(int*)((nint)self + 800 + 32);
        }
        bkol((CWnd*)self, lpwndpos);
    }
    /// <summary>
    /// Chooses the icons' view from the live-camera info returned by bdln. No info leaves the icons
    /// unchanged, a value of 1 at offset 56 selects master view, and any other value selects slave
    /// view.
    /// </summary>
    internal static unsafe void VideoRectangle_UpdateViewRole(CqwVideoRectangle* self) {
        s_QS_MoreInfoStartLiveCamera* liveInfo = bdln((CqmVideoRectangle*)self);
        if (liveInfo == null) {
        } else if (*(int*)((nint)liveInfo + 56) == 1) {
            IconsRoot_Deref((acj*)((nint)self + 796)).SetMasterView();
        } else {
            IconsRoot_Deref((acj*)((nint)self + 796)).SetSlaveView();
        }
    }
    /// <summary>
    /// Passes the event straight to bbrj with no handling of its own.
    /// </summary>
    internal static unsafe void VideoRectangle_OnMouseButton(CqwVideoRectangle* self, uint nFlags, CPoint point) {
        bbrj((CmxDialogBox*)self, nFlags, point);
    }
    /// <summary>
    /// The base handler bkok runs first. Then message 3339 goes to the parent when the rectangle is
    /// toggled and 3338 when it is not, both with zero parameters.
    /// </summary>
    internal static unsafe void VideoRectangle_OnMouseDoubleClick(CqwVideoRectangle* self, uint nFlags, CPoint point) {
        bkok((CWnd*)self, nFlags, point);
        CWnd* parent = bklq((CWnd*)self);
        if (VideoRectangleBase_IsToggled((CqmVideoRectangle*)self)) {
            bkko(parent, 3339u, 0u, 0);
        } else {
            bkko(parent, 3338u, 0u, 0);
        }
    }
    /// <summary>
    /// Always returns 0 to the caller, whether or not a parent exists to receive message 3335.
    /// </summary>
    internal static unsafe int VideoRectangle_OnNotifyParentError(CqwVideoRectangle* self, uint wParam, int lParam) {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null) {
            bkko(parent, 3335u, 0u, 0);
        }
        int result = 0;
        return result;
    }
    /// <summary>
    /// Asks the playback object to redraw its output only when playback is active. bdmn is called
    /// afterwards in every case, so live and idle rectangles reach it too.
    /// </summary>
    internal static unsafe void VideoRectangle_Refresh(CqwVideoRectangle* self) {
        if (VideoRectangle_IsPlaybackActive(self) != 0 && (object)PlaybackRoot_Get((aci*)((nint)self + 676)) != null) {
            PlaybackRoot_Deref((aci*)((nint)self + 676)).RefreshVideoOutput();
        }
        bdmn((CqmVideoRectangle*)self);
    }
    /// <summary>
    /// augd receives a wheel delta of 0 before the base move handler bkoh runs; it is the same augd
    /// step the wheel handler uses.
    /// </summary>
    internal static unsafe void VideoRectangle_OnMouseMove(CqwVideoRectangle* self, uint nFlags, CPoint point) {
        augd(self, nFlags, 0, point);
        bkoh((CWnd*)self, nFlags, point);
    }
    /// <summary>
    /// The real delta goes to augd first, and the return value is whatever the base handler bkog
    /// reports.
    /// </summary>
    internal static unsafe int VideoRectangle_OnMouseWheel(CqwVideoRectangle* self, uint nFlags, short zDelta, CPoint pt) {
        augd(self, nFlags, zDelta, pt);
        int handled = bkog((CWnd*)self, nFlags, zDelta, pt);
        return handled;
    }
    internal static unsafe AFX_MSGMAP* PlaybackWindow_GetMessageMap(CqwVideoRectangle.CqwPlaybackWindow* self) {
        AFX_MSGMAP* messageMap = augk();
        return messageMap;
    }
    /// <summary>
    /// Unlike VideoRectangle_OnMouseWheel, no augd step runs here; the event goes straight to bkog.
    /// </summary>
    internal static unsafe int PlaybackWindow_OnMouseWheel(CqwVideoRectangle.CqwPlaybackWindow* self, uint nFlags, short zDelta, CPoint pt) {
        int handled = bkog((CWnd*)self, nFlags, zDelta, pt);
        return handled;
    }
    /// <summary>
    /// Creates the proxy lazily. The first call wraps pNativeTarget in a new delegate_proxy_type
    /// and stores it in the GCHandle at offset 4. Later calls return that same object and ignore
    /// their pNativeTarget argument.
    /// </summary>
    internal static unsafe CqwVideoRectangle.delegate_proxy_type DelegateMap_GetProxy(msclr.delegate_map.@internal.sl* self, CqwVideoRectangle* pNativeTarget) {
        if (ProxyRoot_Get((sm*)((nint)self + 4)) == null) {
            ProxyRoot_Assign((sm*)((nint)self + 4), new CqwVideoRectangle.delegate_proxy_type(pNativeTarget));
        }
        CqwVideoRectangle.delegate_proxy_type proxy = ProxyRoot_Get((sm*)((nint)self + 4));
        return proxy;
    }
    /// <summary>
    /// Allocates a GCHandle with no target and stores its value as an int in the 4-byte first
    /// field. Assign, Get and Deref reuse this one handle until PlaybackRoot_Destruct frees it, and
    /// the target stays null until PlaybackRoot_Assign runs.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe aci* PlaybackRoot_Construct(aci* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeroes the slot. Converting that 0 back to a GCHandle throws
    /// InvalidOperationException, so Assign, Get and Deref must not run again until Construct has.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void PlaybackRoot_Destruct(aci* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Replaces the target of the existing handle in place without allocating a new one. Passing
    /// null empties the slot, so later Get calls return null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe aci* PlaybackRoot_Assign(aci* self, VirtualMatrixWinFormsLibrary.CqwPlayback t) {
        aci* result;
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Target = (object)t;
        result = self;
        return result;
    }
    /// <summary>
    /// Returns the current target, or null when none has been assigned. A target of any other type
    /// would make the cast throw InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe VirtualMatrixWinFormsLibrary.CqwPlayback PlaybackRoot_Get(aci* self) {
        VirtualMatrixWinFormsLibrary.CqwPlayback playback;
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        playback = (VirtualMatrixWinFormsLibrary.CqwPlayback)handle.Target;
        return playback;
    }
    /// <summary>
    /// Same steps and same result as PlaybackRoot_Get; the video rectangle calls it where it
    /// expects a target to be present.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe VirtualMatrixWinFormsLibrary.CqwPlayback PlaybackRoot_Deref(aci* self) {
        VirtualMatrixWinFormsLibrary.CqwPlayback playback;
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        playback = (VirtualMatrixWinFormsLibrary.CqwPlayback)handle.Target;
        return playback;
    }
    /// <summary>
    /// Same pattern as PlaybackRoot_Construct, for the icons-controller slot that the video
    /// rectangle keeps at offset 796.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe acj* IconsRoot_Construct(acj* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the icons handle and zeroes the slot; the IconsRoot accessors must not be called
    /// afterwards.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void IconsRoot_Destruct(acj* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Swaps the controller held by the existing handle; no handle is allocated here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe acj* IconsRoot_Assign(acj* self, WinFormEx.VelverioVideoIconsController t) {
        acj* result;
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Target = (object)t;
        result = self;
        return result;
    }
    /// <summary>
    /// Returns the controller, or null before any IconsRoot_Assign.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe WinFormEx.VelverioVideoIconsController IconsRoot_Get(acj* self) {
        WinFormEx.VelverioVideoIconsController controller;
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        controller = (WinFormEx.VelverioVideoIconsController)handle.Target;
        return controller;
    }
    /// <summary>
    /// Identical in steps and result to IconsRoot_Get.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe WinFormEx.VelverioVideoIconsController IconsRoot_Deref(acj* self) {
        WinFormEx.VelverioVideoIconsController controller;
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        controller = (WinFormEx.VelverioVideoIconsController)handle.Target;
        return controller;
    }
    /// <summary>
    /// Same pattern again, for the proxy slot that DelegateMap_GetProxy reads at offset 4 of its
    /// map.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe sm* ProxyRoot_Construct(sm* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the proxy handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ProxyRoot_Destruct(sm* self) {
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Sets the proxy target; DelegateMap_GetProxy calls this only when the slot is still empty.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe sm* ProxyRoot_Assign(sm* self, CqwVideoRectangle.delegate_proxy_type t) {
        sm* result;
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Target = (object)t;
        result = self;
        return result;
    }
    /// <summary>
    /// Returns null until a proxy has been assigned, which is the test DelegateMap_GetProxy uses to
    /// decide whether to create one.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CqwVideoRectangle.delegate_proxy_type ProxyRoot_Get(sm* self) {
        CqwVideoRectangle.delegate_proxy_type proxy;
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        proxy = (CqwVideoRectangle.delegate_proxy_type)handle.Target;
        return proxy;
    }
    /// <summary>
    /// Identical in steps and result to ProxyRoot_Get.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CqwVideoRectangle.delegate_proxy_type ProxyRoot_Deref(sm* self) {
        CqwVideoRectangle.delegate_proxy_type proxy;
        nint handlePtr = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        proxy = (CqwVideoRectangle.delegate_proxy_type)handle.Target;
        return proxy;
    }
    /// <summary>
    /// The GCHandle value stored at offset 4 must already exist. Its target is replaced with p, and
    /// hk is written to offset 0, so the object and its kind are always updated together.
    /// </summary>
    internal static unsafe void ControlCreationInfo_Assign(Microsoft.VisualC.MFC.CControlCreationInfoEx* self, object p, CControlCreationInfo.HandleKind hk) {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)(System.IntPtr)(*(int*)((nint)self + 4));
        handle.Target = p;
        *(int*)self = (int)hk;
    }
    internal static unsafe void QsData_Initialize(CQSData* self) {
    }
    internal static unsafe void QsData_Release(CQSData* self) {
    }
    /// <summary>
    /// Returns the byte at offset 434 that VideoWindow_OnShowWindow sets to 1 or 0, widened to int.
    /// </summary>
    internal static unsafe int VideoWindow_IsShown(CVideoWindow* self) {
        int isShown = *(byte*)((nint)self + 434);
        return isShown;
    }
    internal static unsafe void VideoWindow_EmptyHandlerA(CVideoWindow* self) {
    }
    internal static unsafe void VideoWindow_EmptyHandlerB(CVideoWindow* self) {
    }
    /// <summary>
    /// Returns a pointer into the rectangle's own storage, not a copy, so it stays valid only while
    /// the rectangle does. The device name starts 256 bytes later, at offset 1210, which bounds the
    /// site-name text plus its terminator.
    /// </summary>
    internal static unsafe sbyte* VideoRectangle_GetSiteName(CqwVideoRectangle* self) {
        sbyte* text = (sbyte*)((nint)self + 954);
        return text;
    }
    internal static unsafe sbyte* VideoRectangle_GetDeviceName(CqwVideoRectangle* self) {
        sbyte* text = (sbyte*)((nint)self + 1210);
        return text;
    }
    internal static unsafe AFX_MSGMAP* VideoWindow_GetMessageMap(CVideoWindow* self) {
        AFX_MSGMAP* messageMap = auiq();
        return messageMap;
    }
    /// <summary>
    /// The optional 16-byte auxiliary rectangle is stored at offset 2968 before creation, or zeroed
    /// when pAuxRect is null, so no earlier rectangle survives. bbpx then gets 1106 and the parent,
    /// and its result is returned.
    /// </summary>
    internal static unsafe int VideoWindow_Create(CVideoWindow* self, s_QS_WinRect* pAuxRect, CWnd* pParent) {
        if (pAuxRect != null) {
            memcpy((void*)((nint)self + 2968), (void*)pAuxRect, 16u);
        } else {
            memset((void*)((nint)self + 2968), 0, 16u);
        }
        int created = bbpx((CmxDialogBox*)self, 1106u, pParent);
        return created;
    }
    /// <summary>
    /// The base exchange runs first. Then control IDs 5532, 5533, 5535 and 5534 are bound to the
    /// members at offsets 1232, 436, 2028 and 2824. VideoWindow_Restore later uses the members at
    /// 1232 and 2028.
    /// </summary>
    internal static unsafe void VideoWindow_DoDataExchange(CVideoWindow* self, CDataExchange* pDX) {
        bdeu((CqmDialogBox*)self, pDX);
        DDX_Control(pDX, 5532, (CWnd*)((nint)self + 1232));
        DDX_Control(pDX, 5533, (CWnd*)((nint)self + 436));
        DDX_Control(pDX, 5535, (CWnd*)((nint)self + 2028));
        DDX_Control(pDX, 5534, (CWnd*)((nint)self + 2824));
    }
    /// <summary>
    /// Every VideoWindow_* call that reads offset 2956 treats it as the rectangle pointer, read
    /// afresh each time, and passes its own arguments through unchanged. That pointer must be set
    /// before any of them runs. This one returns aueq's result.
    /// </summary>
    internal static unsafe int VideoWindow_StartLiveCamera(CVideoWindow* self, s_QS_DeviceAddress* pDeviceAddress, byte* siteIP, sbyte* szSiteName, sbyte* szDeviceName, e_QS_SiteSubType eSiteSubType, uint dwQuality, uint nMode) {
        int result = aueq((CqwVideoRectangle*)*(int*)((nint)self + 2956), pDeviceAddress, siteIP, szSiteName, szDeviceName, eSiteSubType, dwQuality, nMode);
        return result;
    }
    internal static unsafe s_QS_DeviceAddress* VideoWindow_GetDeviceAddress(CVideoWindow* self) {
        s_QS_DeviceAddress* address = bdlj((CqmVideoRectangle*)*(int*)((nint)self + 2956));
        return address;
    }
    internal static unsafe int VideoWindow_IsLive(CVideoWindow* self) {
        int isLive = bdll((CqmVideoRectangle*)*(int*)((nint)self + 2956));
        return isLive;
    }
    internal static unsafe int VideoWindow_IsPlaybackActive(CVideoWindow* self) {
        int isActive = VideoRectangle_IsPlaybackActive((CqwVideoRectangle*)*(int*)((nint)self + 2956));
        return isActive;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool VideoWindow_ChangeQuality(CVideoWindow* self, uint dwQuality, uint nMode) {
        bool changed = bdkv((CqmVideoRectangle*)*(int*)((nint)self + 2956), dwQuality, nMode);
        return changed;
    }
    internal static unsafe void VideoWindow_ShowSecondaryIcon(CVideoWindow* self) {
        VideoRectangle_ShowSecondaryIcon((CqwVideoRectangle*)*(int*)((nint)self + 2956));
    }
    internal static unsafe void VideoWindow_HideSecondaryIcon(CVideoWindow* self) {
        VideoRectangle_HideSecondaryIcon((CqwVideoRectangle*)*(int*)((nint)self + 2956));
    }
    internal static unsafe void VideoWindow_SetPtzMode(CVideoWindow* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsPtz) {
        VideoRectangle_SetPtzMode((CqwVideoRectangle*)*(int*)((nint)self + 2956), bIsPtz);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool VideoWindow_IsPtz(CVideoWindow* self) {
        bool isPtz = bdmb((CqmVideoRectangle*)*(int*)((nint)self + 2956));
        return isPtz;
    }
    internal static unsafe void VideoWindow_SetMasking(CVideoWindow* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bMask) {
        VideoRectangle_SetMasking((CqwVideoRectangle*)*(int*)((nint)self + 2956), bMask);
    }
    internal static unsafe void VideoWindow_SendPtzCommand(CVideoWindow* self, e_QS_PtzCommand eAction, uint nParam1, uint nParam2) {
        bdmh((CqmVideoRectangle*)*(int*)((nint)self + 2956), eAction, nParam1, nParam2);
    }
    internal static unsafe void VideoWindow_RectangleCommandA(CVideoWindow* self) {
        bdlw((CqmVideoRectangle*)*(int*)((nint)self + 2956));
    }
    internal static unsafe void VideoWindow_RectangleCommandB(CVideoWindow* self) {
        bdlv((CqmVideoRectangle*)*(int*)((nint)self + 2956));
    }
    /// <summary>
    /// The PTZ GUI is given this window's parent, as found by bklq, rather than this window itself.
    /// </summary>
    internal static unsafe void VideoWindow_ShowPtzGui(CVideoWindow* self, CRect rcPtzGuiRect) {
        VideoRectangle_ShowPtzGui((CqwVideoRectangle*)*(int*)((nint)self + 2956), rcPtzGuiRect, bklq((CWnd*)self));
    }
    internal static unsafe void VideoWindow_HidePtzGui(CVideoWindow* self) {
        VideoRectangle_HidePtzGui((CqwVideoRectangle*)*(int*)((nint)self + 2956));
    }
    internal static unsafe sbyte* VideoWindow_GetSiteName(CVideoWindow* self) {
        sbyte* text = VideoRectangle_GetSiteName((CqwVideoRectangle*)*(int*)((nint)self + 2956));
        return text;
    }
    internal static unsafe sbyte* VideoWindow_GetDeviceName(CVideoWindow* self) {
        sbyte* text = VideoRectangle_GetDeviceName((CqwVideoRectangle*)*(int*)((nint)self + 2956));
        return text;
    }
    /// <summary>
    /// Forwards straight to the rectangle's augd; unlike the rectangle's own mouse handlers, no
    /// base handler follows.
    /// </summary>
    internal static unsafe void VideoWindow_OnMouseAction(CVideoWindow* self, uint nFlags, short zDelta, CPoint pt) {
        augd((CqwVideoRectangle*)*(int*)((nint)self + 2956), nFlags, zDelta, pt);
    }
    internal static unsafe int VideoWindow_CompareDevice(CVideoWindow* self, s_QS_DeviceAddress* pDeviceAddress) {
        int result = bdli((CqmVideoRectangle*)*(int*)((nint)self + 2956), pDeviceAddress);
        return result;
    }
    internal static unsafe s_QS_Stream* VideoWindow_GetStream(CVideoWindow* self) {
        s_QS_Stream* stream = bdml((CqmVideoRectangle*)*(int*)((nint)self + 2956));
        return stream;
    }
    internal static unsafe s_QS_MoreInfoStartLiveCamera* VideoWindow_GetLiveCameraInfo(CVideoWindow* self) {
        s_QS_MoreInfoStartLiveCamera* liveInfo = bdln((CqmVideoRectangle*)*(int*)((nint)self + 2956));
        return liveInfo;
    }
    internal static unsafe e_QS_SiteSubType VideoWindow_GetSiteSubType(CVideoWindow* self) {
        e_QS_SiteSubType subType = bdlk((CqmVideoRectangle*)*(int*)((nint)self + 2956));
        return subType;
    }
    internal static unsafe s_QS_PictureSettings* VideoWindow_GetPictureSettings(CVideoWindow* self) {
        s_QS_PictureSettings* settings = bdmi((CqmVideoRectangle*)*(int*)((nint)self + 2956));
        return settings;
    }
    /// <summary>
    /// aukt receives the site and device names read through the rectangle before the parent is told
    /// with message 3326. The result is always 0, as VideoWindow_ForwardToParent returns.
    /// </summary>
    internal static unsafe int VideoWindow_OnVideoStarted(CVideoWindow* self, uint wParam, int lParam) {
        aukt(self, VideoWindow_GetSiteName(self), VideoWindow_GetDeviceName(self));
        int result = VideoWindow_ForwardToParent(self, 3326u, wParam, lParam);
        return result;
    }
    /// <summary>
    /// Same two steps as VideoWindow_OnVideoStarted, but the parent receives 4985.
    /// </summary>
    internal static unsafe int VideoWindow_OnPlaybackStarted(CVideoWindow* self, uint wParam, int lParam) {
        aukt(self, VideoWindow_GetSiteName(self), VideoWindow_GetDeviceName(self));
        int result = VideoWindow_ForwardToParent(self, 4985u, wParam, lParam);
        return result;
    }
    /// <summary>
    /// This and the On* handlers after it differ only in the code they forward: 3334 here, then
    /// 4975, 3342, 3337, 3330, 3333, 3734 and 3735. wParam and lParam pass through untouched.
    /// </summary>
    internal static unsafe int VideoWindow_OnVideoStopped(CVideoWindow* self, uint wParam, int lParam) {
        int result = VideoWindow_ForwardToParent(self, 3334u, wParam, lParam);
        return result;
    }
    internal static unsafe int VideoWindow_OnPlaybackEvent(CVideoWindow* self, uint wParam, int lParam) {
        int result = VideoWindow_ForwardToParent(self, 4975u, wParam, lParam);
        return result;
    }
    internal static unsafe int VideoWindow_OnVideoLost(CVideoWindow* self, uint wParam, int lParam) {
        int result = VideoWindow_ForwardToParent(self, 3342u, wParam, lParam);
        return result;
    }
    internal static unsafe int VideoWindow_OnVideoClicked(CVideoWindow* self, uint wParam, int lParam) {
        int result = VideoWindow_ForwardToParent(self, 3337u, wParam, lParam);
        return result;
    }
    internal static unsafe int VideoWindow_OnVideoConnecting(CVideoWindow* self, uint wParam, int lParam) {
        int result = VideoWindow_ForwardToParent(self, 3330u, wParam, lParam);
        return result;
    }
    internal static unsafe int VideoWindow_OnVideoConnected(CVideoWindow* self, uint wParam, int lParam) {
        int result = VideoWindow_ForwardToParent(self, 3333u, wParam, lParam);
        return result;
    }
    internal static unsafe int VideoWindow_OnPtzStarted(CVideoWindow* self, uint wParam, int lParam) {
        int result = VideoWindow_ForwardToParent(self, 3734u, wParam, lParam);
        return result;
    }
    internal static unsafe int VideoWindow_OnPtzStopped(CVideoWindow* self, uint wParam, int lParam) {
        int result = VideoWindow_ForwardToParent(self, 3735u, wParam, lParam);
        return result;
    }
    /// <summary>
    /// Sends nMessage to the parent through bkko and returns 0 whether or not a parent was found.
    /// With no parent the notification is dropped.
    /// </summary>
    internal static unsafe int VideoWindow_ForwardToParent(CVideoWindow* self, uint nMessage, uint wParam, int lParam) {
        CWnd* parent = bklq((CWnd*)self);
        if (parent != null) {
            bkko(parent, nMessage, wParam, lParam);
        }
        int result = 0;
        return result;
    }
    /// <summary>
    /// The parent is looked up before the base handler bkou runs. The byte at offset 434 then
    /// mirrors bShow, with any nonzero value stored as 1, and is what VideoWindow_IsShown reads.
    /// Last, the parent is notified through bkmb with 528 and 24 plus the int at offset 32 of this
    /// window.
    /// </summary>
    internal static unsafe void VideoWindow_OnShowWindow(CVideoWindow* self, int bShow, uint nStatus) {
        CWnd* parent = bklq((CWnd*)self);
        bkou((CWnd*)self, bShow, nStatus);
        if (bShow != 0) {
            *(sbyte*)((nint)self + 434) = 1;
        } else {
            *(sbyte*)((nint)self + 434) = 0;
        }
        if (parent != null) {
            bkmb(parent, 528u, 24u, *(int*)((nint)self + 32));
        }
    }
    /// <summary>
    /// Base sizing by bklu comes first; the parent is told afterwards through bkmb with 528 and 5
    /// plus the int at offset 32.
    /// </summary>
    internal static unsafe void VideoWindow_OnSize(CVideoWindow* self, uint nType, int cx, int cy) {
        CWnd* parent = bklq((CWnd*)self);
        bklu((CWnd*)self, nType, cx, cy);
        // Only while the byte at offset 432 is set is the size recorded and auko run; otherwise
        // offset 3008 keeps its old value.
        if (*(byte*)((nint)self + 432) != 0) {
            *(int*)((nint)self + 3008) = (ushort)(cx & 65535) | (ushort)(cy & 65535) << 16;
            auko(self);
        }
        if (parent != null) {
            bkmb(parent, 528u, 5u, *(int*)((nint)self + 32));
        }
    }
    /// <summary>
    /// Capture is released only when the flag at offset 2992 is set. The flag is cleared first, so
    /// a second button-up does not release again. The base handler bbrk runs in every case.
    /// </summary>
    internal static unsafe void VideoWindow_OnLButtonUp(CVideoWindow* self, uint nFlags, CPoint point) {
        if (*(byte*)((nint)self + 2992) != 0) {
            *(sbyte*)((nint)self + 2992) = 0;
            ReleaseCapture();
        }
        bbrk((CmxDialogBox*)self, nFlags, point);
    }
    /// <summary>
    /// The byte at offset 4036, written by VideoWindow_SetLocked, blocks restore, maximize and hide
    /// while it is nonzero.
    /// </summary>
    internal static unsafe void VideoWindow_RestoreIfUnlocked(CVideoWindow* self) {
        if (*(byte*)((nint)self + 4036) == 0) {
            VideoWindow_Restore(self);
        }
    }
    internal static unsafe void VideoWindow_MaximizeIfUnlocked(CVideoWindow* self) {
        if (*(byte*)((nint)self + 4036) == 0) {
            aukx(self);
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool VideoWindow_IsMaximized(CVideoWindow* self) {
        bool isMaximized = *(byte*)((nint)self + 433) != 0;
        return isMaximized;
    }
    /// <summary>
    /// Moves the window back to the rectangle saved at offset 2940 via bkor. It then passes 0 to
    /// the control at 2028 and 5 to the control at 1232 through bkkp. Last it clears the maximized
    /// flag at offset 433 that VideoWindow_IsMaximized reads. It ignores the lock, unlike
    /// VideoWindow_RestoreIfUnlocked.
    /// </summary>
    internal static unsafe void VideoWindow_Restore(CVideoWindow* self) {
        bkor((CWnd*)self, (tagRECT*)((nint)self + 2940), 1);
        bkkp((CWnd*)((nint)self + 2028), 0);
        bkkp((CWnd*)((nint)self + 1232), 5);
        *(sbyte*)((nint)self + 433) = 0;
    }
    /// <summary>
    /// auiw runs before bkkp is given 0 for this window; while locked, neither runs.
    /// </summary>
    internal static unsafe void VideoWindow_HideIfUnlocked(CVideoWindow* self) {
        if (*(byte*)((nint)self + 4036) == 0) {
            auiw(self);
            bkkp((CWnd*)self, 0);
        }
    }
    internal static unsafe void VideoWindow_SetLocked(CVideoWindow* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bLock) {
        *(bool*)((nint)self + 4036) = bLock;
    }
    /// <summary>
    /// strlen needs a terminated string in the buffer at offset 3012. The result is true only when
    /// that buffer's first byte is 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool VideoWindow_IsTitleEmpty(CVideoWindow* self) {
        int isEmpty;
        if (strlen((sbyte*)((nint)self + 3012)) == 0u) {
            isEmpty = 1;
        } else {
            isEmpty = 0;
        }
        bool result = isEmpty != 0;
        return result;
    }
    internal static unsafe void WinApp_OnQsMessage(CqmWinApp* self, void* pQsSession, s_QS_MSG* pMsg) {
    }
    internal static unsafe void WinApp_OnConnectResult(CqmWinApp* self, e_QS_RESULT eResult) {
    }
    internal static unsafe void WinApp_OnDisconnectResult(CqmWinApp* self, e_QS_RESULT eResult) {
    }
    internal static unsafe void WinApp_OnLoginResult(CqmWinApp* self, e_QS_RESULT eResult) {
    }
    internal static unsafe void WinApp_OnLogoutResult(CqmWinApp* self, e_QS_RESULT eResult) {
    }
    /// <summary>
    /// The signed int at offset 52040 is reinterpreted as unsigned, so a stored -1 comes back as
    /// 4294967295.
    /// </summary>
    internal static unsafe uint Recorder_GetStoredValue(CqmRecorder* self) {
        uint value = (uint)(*(int*)((nint)self + 52040));
        return value;
    }
    /// <summary>
    /// Stores the level at offset 52300. App_OnRestartRequested writes level 1 here before shutting
    /// down.
    /// </summary>
    internal static unsafe void App_SetRestartLevel(CVirtualMatrixWorkstationApp* self, CVirtualMatrixWorkstationApp.RestartLevel eLevel) {
        *(int*)((nint)self + 52300) = (int)eLevel;
    }
    internal static unsafe void App_WinHelp(CVirtualMatrixWorkstationApp* self, uint dwData, uint nCmd) {
    }
    internal static unsafe void App_HtmlHelp(CVirtualMatrixWorkstationApp* self, uint dwData, uint nCmd) {
    }
    /// <summary>
    /// Byte 0 of the wrapper; any nonzero value means enabled.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CrashReport_IsEnabled(VnCrashReportWrapper* self) {
        bool isEnabled = *(byte*)self != 0;
        return isEnabled;
    }
    /// <summary>
    /// Byte 1 of the wrapper, read independently of the enabled flag in byte 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CrashReport_IsInstalled(VnCrashReportWrapper* self) {
        bool isInstalled = *(byte*)((nint)self + 1) != 0;
        return isInstalled;
    }
    /// <summary>
    /// Returns the 4-byte pointer stored at offset 60 without checking it.
    /// </summary>
    internal static unsafe VnCrashReportHandler* CrashReport_GetHandler(VnCrashReportWrapper* self) {
        VnCrashReportHandler* handler = (VnCrashReportHandler*)*(int*)((nint)self + 60);
        return handler;
    }
    internal static unsafe AFX_MSGMAP* App_GetMessageMap(CVirtualMatrixWorkstationApp* self) {
        AFX_MSGMAP* messageMap = aulv();
        return messageMap;
    }
    /// <summary>
    /// Writes five labelled lines for ex, ending with a blank line after the stack trace, then
    /// recurses into InnerException. The chain therefore appears outermost first; an exception with
    /// one inner exception produces two blocks. Null properties such as Source format as empty
    /// text.
    /// </summary>
    internal static void AppendExceptionDetails(System.Exception ex, System.Text.StringBuilder sb) {
        sb.AppendFormat("Error type {0}\r\n", (object)ex.GetType());
        sb.AppendFormat("Source object: {0}\r\n", (object)ex.Source);
        sb.AppendFormat("Method name {0}\r\n", (object)ex.TargetSite);
        sb.AppendFormat("Message description: {0}\r\n", (object)ex.Message);
        sb.AppendFormat("Calling stack: {0}\r\n\r\n", (object)ex.StackTrace);
        if (ex.InnerException != null) {
            AppendExceptionDetails(ex.InnerException, sb);
        }
    }
    /// <summary>
    /// A success code of 0 does not end the step: bdbq(vqx, 1) then runs and its result replaces
    /// eResult. aumm is called only when the final code is nonzero, so a 0 from bdbq means aumm is
    /// never reached.
    /// </summary>
    internal static unsafe void App_OnInitResult(CVirtualMatrixWorkstationApp* self, e_QS_RESULT eResult) {
        if ((int)eResult == 0) {
            eResult = bdbq(vqx, 1);
        }
        if ((int)eResult != 0) {
            aumm(self, eResult);
        }
    }
    /// <summary>
    /// The byte at offset 236 is set to 1 only on a 0 result and is not cleared here. aumm receives
    /// every result, success included.
    /// </summary>
    internal static unsafe void App_OnConnectResult(CVirtualMatrixWorkstationApp* self, e_QS_RESULT eResult, nint ptrNotUsed) {
        VirtualMatrixWinFormsLibrary.PcrxOperations operations = null;
        operations = VirtualMatrixWinFormsLibrary.PcrxOperations.Instance();
        if ((int)eResult == 0) {
            *(sbyte*)((nint)self + 236) = 1;
        }
        aumm(self, eResult);
    }
    /// <summary>
    /// The restart level is stored as 1 before aumr or aumq runs, so it is already in place during
    /// shutdown. App_IsWindows7OrLater chooses between the two, the same branch App_OnExitRequested
    /// and App_OnReloadRequested use.
    /// </summary>
    internal static unsafe void App_OnRestartRequested(CVirtualMatrixWorkstationApp* self, object sender, System.EventArgs e) {
        App_SetRestartLevel(self, (CVirtualMatrixWorkstationApp.RestartLevel)1);
        if (App_IsWindows7OrLater(self)) {
            aumr(self);
        } else {
            aumq(self);
        }
    }
    /// <summary>
    /// Takes the same shutdown branch as App_OnRestartRequested but leaves the restart level as it
    /// was.
    /// </summary>
    internal static unsafe void App_OnExitRequested(CVirtualMatrixWorkstationApp* self, object sender, System.EventArgs e) {
        if (App_IsWindows7OrLater(self)) {
            aumr(self);
        } else {
            aumq(self);
        }
    }
    /// <summary>
    /// The value from aumo is captured before the monitors are destroyed and the recorder at offset
    /// 240 gets bdcm(true). The byte at offset 237 is 1 only while atke runs on the main dialog
    /// (pointer at offset 32), with that value passed as both arguments. It is reset to 0 before
    /// the shutdown branch.
    /// </summary>
    internal static unsafe void App_OnReloadRequested(CVirtualMatrixWorkstationApp* self, object sender, System.EventArgs e) {
        VirtualMatrixWinFormsLibrary.PcrxOperations operations = null;
        CDummyDialog* mainDialog;
        int reloadValue = aumo(self);
        mainDialog = (CDummyDialog*)*(int*)((nint)self + 32);
        operations = VirtualMatrixWinFormsLibrary.PcrxOperations.Instance();
        operations.DestroyMonitors();
        bdcm((CqmRecorder*)((nint)self + 240), true);
        *(sbyte*)((nint)self + 237) = 1;
        atke(mainDialog, reloadValue, reloadValue);
        *(sbyte*)((nint)self + 237) = 0;
        if (App_IsWindows7OrLater(self)) {
            aumr(self);
        } else {
            aumq(self);
        }
    }
    /// <summary>
    /// Compares Environment.OSVersion against 6.1. Version 6.0 gives false, while 6.1 and 10.0 give
    /// true; any major version above 6 is true whatever its minor.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool App_IsWindows7OrLater(CVirtualMatrixWorkstationApp* self) {
        System.Version osVersion = null;
        osVersion = System.Environment.OSVersion.Version;
        bool isWindows7OrLater;
        if (osVersion.Major > 6 || osVersion.Major == 6 && osVersion.Minor >= 1) {
            isWindows7OrLater = true;
        } else {
            isWindows7OrLater = false;
        }
        return isWindows7OrLater;
    }
}
