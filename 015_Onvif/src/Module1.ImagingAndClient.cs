/*
 * Gives managed code typed access to native ONVIF configuration records and wraps a few ONVIF WCF
 * calls for them. Most helpers read or write fields at fixed byte offsets inside a struct pointer.
 * Larger records are initialised by chaining the initialisers of their parts, so an
 * ImagingSettingsInfo reset cascades into its focus and exposure parts. Optional numbers are
 * stored as a double plus a presence byte. Two helpers bridge native memory and managed objects
 * through a GCHandle kept in a struct's first 32-bit field. Each WCF wrapper opens a short-lived
 * ServiceEntry for one request, disposes it, and turns a SystemException into a result code or a
 * logged false.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Gets the managed SiteConfigAsyncUpdater attached to a native rn record. The first 32 bits of
    /// the record hold a GCHandle value, and the object is recovered through that handle.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe SiteConfigAsyncUpdater cpn(rn* d)
    {
        SiteConfigAsyncUpdater updater;
        // Only the first int of the record is read and widened to an IntPtr, so the handle value
        // must have been stored there as a 32-bit number.
        IntPtr handlePtr = new System.IntPtr(*((int*)(d)));
        System.Runtime.InteropServices.GCHandle handle =
    ((System.Runtime.InteropServices.GCHandle)(handlePtr));
        // The cast throws InvalidCastException if the handle points to an object of another type;
        // a handle whose target is null gives null.
        updater =
    ((SiteConfigAsyncUpdater)(handle.Target));
        return updater;
    }
    /// <summary>
    /// Destructor-style helper. It always tears the client down through DestroyClientPtr, and frees
    /// the memory only when bit 0 of A_0 is set. For example, A_0 = 1 destroys and frees, while A_0
    /// = 0 only destroys. In both cases the same pointer value is returned.
    /// </summary>
    internal static unsafe void* cpz(std.jo* d, uint A_0)
    {
        DestroyClientPtr(d);
        if (((A_0 & 1) != 0))
        {
            delete(((void*)(d)));
        }
        void* result = ((void*)(d));
        return result;
    }
    /// <summary>
    /// Reinterprets the jo record as a jt and returns the WcfOnvifClient pointer that bmp yields
    /// for it.
    /// </summary>
    internal static unsafe WcfOnvifClient* cqa(std.jo* d)
    {
        WcfOnvifClient* result = bmp(((std.jt*)(d)));
        return result;
    }
    /// <summary>
    /// Writes -1 only into the int at offset 20, which is the seconds slot in the six-argument
    /// overload below. The year, month, day, hour and minute slots are left as they were.
    /// </summary>
    internal static unsafe OnvifDateTime* cql(OnvifDateTime* d)
    {
        *((int*)(((byte*)(d)) + 20)) = -1;
        return d;
    }
    /// <summary>
    /// The OnvifSiteConfig setters write into fixed offsets. The valid flag is at 0, the
    /// WS-Security flag at 1, device info at 4, the hostname string at 144, the UTC shift at 172,
    /// services at 176 and PTZ spaces at 228. Struct copies go through the type-specific helpers
    /// (buk, dos, bxe, byc) rather than raw memory writes.
    /// </summary>
    internal static unsafe void cqp(OnvifSiteConfig* d, OnvifDeviceInfo* pDeviceInfo)
    {
        buk(((OnvifDeviceInfo*)(((byte*)(d)) + 4)), pDeviceInfo);
    }
    internal static unsafe void cqq(OnvifSiteConfig* d, std.cz* hostname)
    {
        dos(((std.cz*)(((byte*)(d)) + 144)), hostname);
    }
    internal static unsafe void cqr(OnvifSiteConfig* d, std.pk* services)
    {
        bxe(((std.pk*)(((byte*)(d)) + 176)), services);
    }
    internal static unsafe void cqs(OnvifSiteConfig* d, std.pl* ptzSpaces)
    {
        byc(((std.pl*)(((byte*)(d)) + 228)), ptzSpaces);
    }
    /// <summary>
    /// Stores the validity flag in the first byte of the site config.
    /// </summary>
    internal static unsafe void cqt(OnvifSiteConfig* d, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool newValidStatus)
    {
        *((bool*)(d)) = newValidStatus;
    }
    /// <summary>
    /// Sets two unrelated fields in one call: the WS-Security byte at offset 1 and the signed UTC
    /// shift in seconds at offset 172.
    /// </summary>
    internal static unsafe void cqu(OnvifSiteConfig* d, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsWSSecurity, int utcShiftSeconds)
    {
        *((bool*)(((byte*)(d)) + 1)) = bIsWSSecurity;
        *((int*)(((byte*)(d)) + 172)) = utcShiftSeconds;
    }
    /// <summary>
    /// Builds a device-management service entry without calling it. The entry is disposable (the
    /// wrappers below cast it to IDisposable) and is not disposed here.
    /// </summary>
    internal static OnvifWcfLib.ServiceEntry<OnvifWcfLib.DeviceMgmt.DeviceClient, OnvifWcfLib.DeviceMgmt.Device> CreateDeviceServiceEntry(string uri, OnvifWcfLib.WcfCredentials wcfCredentials, int timeoutSecs)
    {
        OnvifWcfLib.ServiceEntry<OnvifWcfLib.DeviceMgmt.DeviceClient, OnvifWcfLib.DeviceMgmt.Device> entry = null;
        int timeout;
        // A positive timeout is used as given. Zero or a negative value falls back to the default
        // HTTP timeout, so 15 stays 15 and 0 becomes GetDefaultHttpTimeoutSeconds().
        if ((timeoutSecs > 0))
        {
            timeout = timeoutSecs;
        }
        else
        {
            timeout = GetDefaultHttpTimeoutSeconds();
        }
        entry =
    new OnvifWcfLib.ServiceEntry<OnvifWcfLib.DeviceMgmt.DeviceClient, OnvifWcfLib.DeviceMgmt.Device>(uri, wcfCredentials, timeout);
        OnvifWcfLib.ServiceEntry<OnvifWcfLib.DeviceMgmt.DeviceClient, OnvifWcfLib.DeviceMgmt.Device> result = entry;
        return result;
    }
    /// <summary>
    /// Same destroy-then-optionally-free pattern as cpz, applied to an OnvifSiteConfig through buw.
    /// </summary>
    internal static unsafe void* crc(OnvifSiteConfig* d, uint A_0)
    {
        buw(d);
        if (((A_0 & 1) != 0))
        {
            delete(((void*)(d)));
        }
        void* result = ((void*)(d));
        return result;
    }
    /// <summary>
    /// Fills all six int slots in order: year at 0, month at 4, day at 8, hour at 12, minute at 16
    /// and second at 20. It returns the same pointer so the call can be used like a constructor.
    /// </summary>
    internal static unsafe OnvifDateTime* cql(OnvifDateTime* e, int y, int mon, int d, int h, int min, int s)
    {
        *((int*)(e)) = y;
        *((int*)(((byte*)(e)) + 4)) = mon;
        *((int*)(((byte*)(e)) + 8)) = d;
        *((int*)(((byte*)(e)) + 12)) = h;
        *((int*)(((byte*)(e)) + 16)) = min;
        *((int*)(((byte*)(e)) + 20)) = s;
        return e;
    }
    /// <summary>
    /// A FloatOption is a double at offset 0 followed by a presence byte at offset 8. This returns
    /// true when that byte is nonzero.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool crh(FloatOption* d)
    {
        bool result = (*((byte*)(((byte*)(d)) + 8)) != 0);
        return result;
    }
    /// <summary>
    /// Marks the option as absent by clearing the presence byte. The stored double is left
    /// untouched.
    /// </summary>
    internal static unsafe FloatOption* cri(FloatOption* d)
    {
        *((sbyte*)(((byte*)(d)) + 8)) = 0;
        return d;
    }
    /// <summary>
    /// Stores the value and then sets the presence byte to 1, so crh reports true afterwards.
    /// </summary>
    internal static unsafe FloatOption* cri(FloatOption* d, double v)
    {
        *((double*)(d)) = v;
        *((sbyte*)(((byte*)(d)) + 8)) = 1;
        return d;
    }
    /// <summary>
    /// Returns the stored double whether or not the option is marked present. Callers should check
    /// crh first.
    /// </summary>
    internal static unsafe double crj(FloatOption* d)
    {
        double result = *((double*)(d));
        return result;
    }
    /// <summary>
    /// A PTZ space counts as present when at least one of the three sub-pointers returned by btd,
    /// bte and btf is non-null. It is false only when all three are null.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool crk(PtzSpace* d)
    {
        int hasSpace;
        if ((btd(d) == null)
                    && (bte(d) == null)
                    && (btf(d) == null))
        {
            hasSpace = 0;
        }
        else
        {
            hasSpace = 1;
        }
        bool result = (hasSpace != 0);
        return result;
    }
    /// <summary>
    /// Resets a FocusOptionsInfo. The int at 0 is cleared, and that int is what crm treats as the
    /// "set" marker. The three DoubleRange members at 4, 12 and 20 (8 bytes each) are each reset
    /// through bsw.
    /// </summary>
    internal static unsafe FocusOptionsInfo* crl(FocusOptionsInfo* d)
    {
    *((int*)(d)) = 0;
    bsw((DoubleRange*)(((byte*)(d)) + 4));
    bsw((DoubleRange*)(((byte*)(d)) + 12));
    bsw((DoubleRange*)(((byte*)(d)) + 20));
        return d;
    }
    /// <summary>
    /// Focus options count as set when the leading int is nonzero. The ranges themselves are not
    /// inspected.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool crm(FocusOptionsInfo* d)
    {
        int isSet;
        if ((*((int*)(d)) != 0))
        {
            isSet = 1;
        }
        else
        {
            isSet = 0;
        }
        bool result = (isSet != 0);
        return result;
    }
    /// <summary>
    /// Resets an ExposureOptionsInfo. The nine 8-byte DoubleRange members at offsets 0 through 64
    /// are reset, the ints at 72 and 76 are zeroed, and the flag byte at 80 that cro reads is
    /// cleared.
    /// </summary>
    internal static unsafe ExposureOptionsInfo* crn(ExposureOptionsInfo* d)
    {
    bsw((DoubleRange*)(((byte*)(d)) + 0));
    bsw((DoubleRange*)(((byte*)(d)) + 8));
    bsw((DoubleRange*)(((byte*)(d)) + 16));
    bsw((DoubleRange*)(((byte*)(d)) + 24));
    bsw((DoubleRange*)(((byte*)(d)) + 32));
    bsw((DoubleRange*)(((byte*)(d)) + 40));
    bsw((DoubleRange*)(((byte*)(d)) + 48));
    bsw((DoubleRange*)(((byte*)(d)) + 56));
    bsw((DoubleRange*)(((byte*)(d)) + 64));
    *((int*)(((byte*)(d)) + 72)) = 0;
    *((int*)(((byte*)(d)) + 76)) = 0;
    *((sbyte*)(((byte*)(d)) + 80)) = 0;
        return d;
    }
    /// <summary>
    /// Exposure options are reported as present only through the byte at offset 80. The nine ranges
    /// are not examined.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cro(ExposureOptionsInfo* d)
    {
        bool result = (*((byte*)(((byte*)(d)) + 80)) != 0);
        return result;
    }
    /// <summary>
    /// Initialises an ImagingOptionsInfo by resetting its three leading ranges and then its nested
    /// focus options (offset 24) and exposure options (offset 52). Each part's "present" marker
    /// therefore starts cleared.
    /// </summary>
    internal static unsafe ImagingOptionsInfo* crp(ImagingOptionsInfo* d)
    {
        bsw(((DoubleRange*)(((byte*)(d)) + 0)));
        bsw(((DoubleRange*)(((byte*)(d)) + 8)));
        bsw(((DoubleRange*)(((byte*)(d)) + 16)));
        crl(((FocusOptionsInfo*)(((byte*)(d)) + 24)));
        crn(((ExposureOptionsInfo*)(((byte*)(d)) + 52)));
        return d;
    }
    /// <summary>
    /// Returns a pointer to the embedded focus options only when they are marked set, and null
    /// otherwise. Callers can test the result instead of calling crm separately.
    /// </summary>
    internal static unsafe FocusOptionsInfo* crq(ImagingOptionsInfo* d)
    {
        nint address;
        if (crm(((FocusOptionsInfo*)(((byte*)(d)) + 24))))
        {
            address = ((nint)(((byte*)(d)) + 24));
        }
        else
        {
            address = 0;
        }
        FocusOptionsInfo* result = ((FocusOptionsInfo*)(address));
        return result;
    }
    /// <summary>
    /// True if any part carries data: one of the three ranges reported by bsy, the focus options or
    /// the exposure options. The checks stop at the first true one.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool crr(ImagingOptionsInfo* d)
    {
        int hasOptions;
        if (bsy(((DoubleRange*)(((byte*)(d)) + 0)))
                    || bsy(((DoubleRange*)(((byte*)(d)) + 8)))
                    || bsy(((DoubleRange*)(((byte*)(d)) + 16)))
                    || crm(((FocusOptionsInfo*)(((byte*)(d)) + 24)))
                    || cro(((ExposureOptionsInfo*)(((byte*)(d)) + 52))))
        {
            hasOptions = 1;
        }
        else
        {
            hasOptions = 0;
        }
    bool result = (hasOptions != 0);
        return result;
    }
    /// <summary>
    /// Resets a FocusConfig. The three FloatOptions at 8, 24 and 40 are marked absent and the flag
    /// byte at 56 is cleared. The AutoFocusModeEnum int at offset 0 is not written.
    /// </summary>
    internal static unsafe FocusConfig* crs(FocusConfig* d)
    {
    cri(((FloatOption*)(((byte*)(d)) + 8)));
    cri(((FloatOption*)(((byte*)(d)) + 24)));
    cri(((FloatOption*)(((byte*)(d)) + 40)));
    *((sbyte*)(((byte*)(d)) + 56)) = 0;
        return d;
    }
    /// <summary>
    /// Reads the auto-focus mode as the raw int at offset 0, so any value left there is cast
    /// unchecked to the enum.
    /// </summary>
    internal static unsafe AutoFocusModeEnum crt(FocusConfig* d)
    {
        AutoFocusModeEnum result = ((AutoFocusModeEnum)(*((int*)(d))));
        return result;
    }
    /// <summary>
    /// Reports the FocusConfig flag byte at offset 56, which crs clears.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool crx(FocusConfig* d)
    {
        bool result = (*((byte*)(((byte*)(d)) + 56)) != 0);
        return result;
    }
    /// <summary>
    /// Marks all four FloatOptions of the window (16-byte stride, offsets 0 to 48) as absent.
    /// </summary>
    internal static unsafe ExposureWindow* cry(ExposureWindow* d)
    {
    cri(((FloatOption*)(((byte*)(d)) + 0)));
    cri(((FloatOption*)(((byte*)(d)) + 16)));
    cri(((FloatOption*)(((byte*)(d)) + 32)));
    cri(((FloatOption*)(((byte*)(d)) + 48)));
        return d;
    }
    /// <summary>
    /// A window is complete only when all four edges are present. They are checked in left, top,
    /// right, bottom order, matching the offsets that csa reads.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool crz(ExposureWindow* d)
    {
        int isComplete;
        if (crh(((FloatOption*)(((byte*)(d)) + 16)))
                    && crh(((FloatOption*)(((byte*)(d)) + 48)))
                    && crh(((FloatOption*)(((byte*)(d)) + 32)))
                    && crh(((FloatOption*)(((byte*)(d)) + 0))))
        {
            isComplete = 1;
        }
        else
        {
            isComplete = 0;
        }
        bool result = (isComplete != 0);
        return result;
    }
    /// <summary>
    /// Copies the four edges out without checking presence. The offset-to-edge mapping is 16 for
    /// left, 48 for top, 32 for right and 0 for bottom, so a window should pass crz before this is
    /// used.
    /// </summary>
    internal static unsafe void csa(ExposureWindow* d, double* left, double* top, double* right, double* bottom)
    {
        *(left) = crj(((FloatOption*)(((byte*)(d)) + 16)));
        *(top) = crj(((FloatOption*)(((byte*)(d)) + 48)));
        *(right) = crj(((FloatOption*)(((byte*)(d)) + 32)));
        *(bottom) = crj(((FloatOption*)(((byte*)(d)) + 0)));
    }
    /// <summary>
    /// Resets an ExposureInfo. The nine FloatOptions at offsets 0 to 128 are marked absent, the
    /// ExposureWindow at 152 is reset, and the flag byte at 216 is cleared. The mode and priority
    /// ints at 144 and 148 are not written here.
    /// </summary>
    internal static unsafe ExposureInfo* csb(ExposureInfo* d)
    {
    cri(((FloatOption*)(((byte*)(d)) + 0)));
    cri(((FloatOption*)(((byte*)(d)) + 16)));
    cri(((FloatOption*)(((byte*)(d)) + 32)));
    cri(((FloatOption*)(((byte*)(d)) + 48)));
    cri(((FloatOption*)(((byte*)(d)) + 64)));
    cri(((FloatOption*)(((byte*)(d)) + 80)));
    cri(((FloatOption*)(((byte*)(d)) + 96)));
    cri(((FloatOption*)(((byte*)(d)) + 112)));
    cri(((FloatOption*)(((byte*)(d)) + 128)));
    cry(((ExposureWindow*)(((byte*)(d)) + 152)));
    *((sbyte*)(((byte*)(d)) + 216)) = 0;
        return d;
    }
    /// <summary>
    /// Reports the ExposureInfo flag byte at offset 216.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool csc(ExposureInfo* d)
    {
        bool result = (*((byte*)(((byte*)(d)) + 216)) != 0);
        return result;
    }
    /// <summary>
    /// Reads the exposure mode from the int at 144 and casts it without a range check. csn does the
    /// same for the priority at 148.
    /// </summary>
    internal static unsafe ExposureModeEnum csm(ExposureInfo* d)
    {
        ExposureModeEnum result = ((ExposureModeEnum)(*((int*)(((byte*)(d)) + 144))));
        return result;
    }
    internal static unsafe ExposurePriorityEnum csn(ExposureInfo* d)
    {
        ExposurePriorityEnum result = ((ExposurePriorityEnum)(*((int*)(((byte*)(d)) + 148))));
        return result;
    }
    /// <summary>
    /// Initialises an ImagingSettingsInfo by marking its three leading FloatOptions absent and then
    /// cascading into FocusConfig at 48 and ExposureInfo at 112.
    /// </summary>
    internal static unsafe ImagingSettingsInfo* csp(ImagingSettingsInfo* d)
    {
    cri(((FloatOption*)(((byte*)(d)) + 0)));
    cri(((FloatOption*)(((byte*)(d)) + 16)));
    cri(((FloatOption*)(((byte*)(d)) + 32)));
    crs(((FocusConfig*)(((byte*)(d)) + 48)));
    csb(((ExposureInfo*)(((byte*)(d)) + 112)));
        return d;
    }
    /// <summary>
    /// The absolute and relative focus move options each hold two DoubleRange members at 0 and 8.
    /// The continuous variant holds one, and csy resets all three blocks at offsets 0, 16 and 32.
    /// </summary>
    internal static unsafe AbsoluteFocusMoveOptionsInfo* csv(AbsoluteFocusMoveOptionsInfo* d)
    {
    bsw(((DoubleRange*)(((byte*)(d)) + 0)));
    bsw(((DoubleRange*)(((byte*)(d)) + 8)));
        return d;
    }
    internal static unsafe RelativeFocusMoveOptionsInfo* csw(RelativeFocusMoveOptionsInfo* d)
    {
    bsw(((DoubleRange*)(((byte*)(d)) + 0)));
    bsw(((DoubleRange*)(((byte*)(d)) + 8)));
        return d;
    }
    internal static unsafe ContinuousFocusMoveOptionsInfo* csx(ContinuousFocusMoveOptionsInfo* d)
    {
    bsw(((DoubleRange*)(((byte*)(d)) + 0)));
        return d;
    }
    internal static unsafe FocusMoveOptionsInfo* csy(FocusMoveOptionsInfo* d)
    {
    csv(((AbsoluteFocusMoveOptionsInfo*)(((byte*)(d)) + 0)));
    csw(((RelativeFocusMoveOptionsInfo*)(((byte*)(d)) + 16)));
    csx(((ContinuousFocusMoveOptionsInfo*)(((byte*)(d)) + 32)));
        return d;
    }
    /// <summary>
    /// The focus info accessors read a float at offset 0. The absolute and relative variants keep
    /// their flag byte at offset 24; the continuous variant keeps it at 4.
    /// </summary>
    internal static unsafe float csz(AbsoluteFocusInfo* d)
    {
        float result = *((float*)(((byte*)(d)) + 0));
        return result;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ctb(AbsoluteFocusInfo* d)
    {
        bool result = (*((byte*)(((byte*)(d)) + 24)) != 0);
        return result;
    }
    internal static unsafe float ctc(RelativeFocusInfo* d)
    {
        float result = *((float*)(((byte*)(d)) + 0));
        return result;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cte(RelativeFocusInfo* d)
    {
    bool result = (*((byte*)(((byte*)(d)) + 24)) != 0);
        return result;
    }
    internal static unsafe float ctf(ContinuousFocusInfo* d)
    {
        float result = *((float*)(((byte*)(d)) + 0));
        return result;
    }
    /// <summary>
    /// Returns the flag byte at offset 4 of a ContinuousFocusInfo.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ctg(ContinuousFocusInfo* d)
    {
        bool result = (*((byte*)(((byte*)(d)) + 4)) != 0);
        return result;
    }
    /// <summary>
    /// ctk and ctl store two ints at offsets 0 and 4 and return the same pointer, constructor
    /// style.
    /// </summary>
    internal static unsafe IntRange* ctk(IntRange* d, int n0, int n1)
    {
    *((int*)(((byte*)(d)) + 0)) = n0;
    *((int*)(((byte*)(d)) + 4)) = n1;
        return d;
    }
    internal static unsafe ResolutionRect* ctl(ResolutionRect* d, int w, int h)
    {
    *((int*)(((byte*)(d)) + 0)) = w;
    *((int*)(((byte*)(d)) + 4)) = h;
        return d;
    }
    /// <summary>
    /// Orders resolutions by width and then height, and returns true when d sorts strictly before
    /// r.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ctm(ResolutionRect* d, ResolutionRect* r)
    {
        int isLess;
        // Gives false when d's width is greater, or when the widths are equal and d's height is at
        // least r's. For example, (640,480) against (640,720) gives true, (800,100) against
        // (640,720) gives false, and equal sizes give false.
        if ((*((int*)(((byte*)(d)) + 0)) >= *((int*)(((byte*)(r)) + 0)))
                    && ((*((int*)(((byte*)(d)) + 0)) != *((int*)(((byte*)(r)) + 0)))
                        || (*((int*)(((byte*)(d)) + 4)) >= *((int*)(((byte*)(r)) + 4)))))
        {
            isLess = 0;
        }
        else
        {
            isLess = 1;
        }
        bool result = (isLess != 0);
        return result;
    }
    /// <summary>
    /// A video stream config passes only when the ints at 32 and 36 are both greater than zero and
    /// the int at 28 is nonzero. Zero or a negative value in either of the first two fails.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ctn(VideoStreamCfg* d)
    {
        int isValid;
        if ((*((int*)(((byte*)(d)) + 32)) > 0)
                    && (*((int*)(((byte*)(d)) + 36)) > 0)
                    && (*((int*)(((byte*)(d)) + 28)) != 0))
        {
            isValid = 1;
        }
        else
        {
            isValid = 0;
        }
        bool result = (isValid != 0);
        return result;
    }
    /// <summary>
    /// An audio stream config passes only when the ints at 4 and 8 are positive and the int at 0 is
    /// nonzero.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cto(AudioStreamCfg* d)
    {
        int isValid;
        if ((*((int*)(((byte*)(d)) + 4)) > 0)
                    && (*((int*)(((byte*)(d)) + 8)) > 0)
                    && (*((int*)(((byte*)(d)) + 0)) != 0))
        {
            isValid = 1;
        }
        else
        {
            isValid = 0;
        }
        bool result = (isValid != 0);
        return result;
    }
    /// <summary>
    /// Tears down a bad_weak_ptr by running the std::exception base cleanup, dlr, on it.
    /// </summary>
    internal static unsafe void cts(std.bad_weak_ptr* d)
    {
        dlr(((std.exception*)(d)));
    }
    /// <summary>
    /// Forwards to the CRT _time64, which returns seconds since the epoch and also stores the
    /// result through _Time when that pointer is not null.
    /// </summary>
    internal static unsafe long ctw(long* _Time)
    {
        long result = _time64(_Time);
        return result;
    }
    /// <summary>
    /// Runs the library's event-service self test directly.
    /// </summary>
    internal static void TestOnvifWcfLib()
    {
        OnvifWcfLib.OnvifWcfLibTester.TestEventService1();
   }
}
internal unsafe partial class Module1
{
    /// <summary>
    /// Releases the client's std.ss part through cvv, which forwards to cwh and then to cwy.
    /// </summary>
    internal static unsafe void ctz(WcfOnvifClient* d)
    {
        cvv(((std.ss*)(d)));
    }
    /// <summary>
    /// The client packs state into a 64-bit word at offset 8. The high 32 bits act as a flag and
    /// the low 32 bits hold a time in seconds. This returns true when the high half is nonzero.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cub(WcfOnvifClient* d)
    {
        bool result;
        // Shift and mask isolate the upper 32 bits. For example, 0x00000001_0000ABCD gives 1, so
        // the method returns true.
        int highPart = ((int)(((*((long*)(((byte*)(d)) + 8))) >> 32) 
                        & 4294967295));
        int  flag;
        if ((highPart != 0))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        result = (flag != 0);
        return result;
    }
    /// <summary>
    /// Returns the low 32 bits of the word at offset 8, which cud treats as a timestamp in seconds.
    /// </summary>
    internal static unsafe int cuc(WcfOnvifClient* d)
    {
        int result;
        int lowPart = ((int)(((*((long*)(((byte*)(d)) + 8)))) & 4294967295));
        result = lowPart;
        return result;
    }
    /// <summary>
    /// Calls cua with true and the stored time only when the flag half is clear and more than 5
    /// seconds have passed since the stored time.
    /// </summary>
    internal static unsafe void cud(WcfOnvifClient* d)
    {
        int lastTime;
        int now;
        bool state = cub(d);
        if (!state)
        {
            lastTime = cuc(d);
            now = (int)ctw(null);
            // For example, with a stored time of 100, now = 106 gives 6 > 5 and calls cua, while
            // now = 105 does nothing. The current time is truncated to int before subtracting.
            if (((now - lastTime) > 5))
            {
                cua(d, true, lastTime);
            }
        }
    }
    /// <summary>
    /// Same test as cub, exposed under a separate entry point.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cue(WcfOnvifClient* d)
    {
        bool result;
        bool state = cub(d);
    result = state;
        return result;
    }
    /// <summary>
    /// Passes the current time, truncated to int, to cua with false. This is the counterpart of the
    /// true call in cud.
    /// </summary>
    internal static unsafe void cuf(WcfOnvifClient* d)
    {
        int now = (int)ctw(null);
        cua(d, false, now);
    }
    /// <summary>
    /// Zeroes the whole 64-bit AuthorizationState, which clears both the flag half and the time
    /// half.
    /// </summary>
    internal static unsafe AuthorizationState* cug(AuthorizationState* d)
    {
        *((long*)(d)) = 0;
        return d;
    }
    /// <summary>
    /// Same high-half test as cub, but on a bare AuthorizationState at offset 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cuh(AuthorizationState* d)
    {
        bool result;
        int highPart = ((int)(((*((long*)(d))) >> 32) & 4294967295));
        int  flag;
        if ((highPart != 0))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        result = (flag != 0);
        return result;
    }
    /// <summary>
    /// Queries a device for its identity strings over the device-management service and returns an
    /// e_QSR_RESULT. Only a SystemException is caught and mapped; other exceptions reach the
    /// caller.
    /// </summary>
    internal static unsafe e_QSR_RESULT cun(std.cz* sDeviceOnvifServiceUri, int connectTimeoutSeconds, UserCredentials* credentials, OnvifDeviceInfo* info)
    {
        OnvifWcfLib.ServiceEntry<OnvifWcfLib.DeviceMgmt.DeviceClient, OnvifWcfLib.DeviceMgmt.Device> serviceEntry = null;
        string uri = null;
        System.SystemException exception = null;
        string manufacturer;
        string model;
        string firmwareVersion;
        string serialNumber, hardwareId;
        OnvifWcfLib.WcfCredentials wcfCredentials = null;
        manufacturer = null;
        model = null;
        firmwareVersion = null;
        serialNumber = null;
        hardwareId = null;
        e_QSR_RESULT qsrResult, tryResult, entryResult, errorResult;
        // The native string is copied into a managed string before any remote call, so the native
        // buffer is not needed after this line.
        uri = new string(bff(sDeviceOnvifServiceUri));
        // The credentials are converted once and used for the single service entry created below.
        wcfCredentials = GetWcfCredentials(credentials);
        int timeout = GetDefaultHttpTimeoutSeconds();
        try
        {
            // One entry per call: it is created, used for one request and disposed before
            // returning.
            OnvifWcfLib.ServiceEntry<OnvifWcfLib.DeviceMgmt.DeviceClient, OnvifWcfLib.DeviceMgmt.Device>
                newEntry = new OnvifWcfLib.ServiceEntry<OnvifWcfLib.DeviceMgmt.DeviceClient, OnvifWcfLib.DeviceMgmt.Device>(uri, wcfCredentials, timeout);
            bool  completed = false;
            try
            {
                serviceEntry = newEntry;
                // The manufacturer comes back as the return value; the other four strings arrive
                // through out parameters.
                manufacturer = serviceEntry.Client.GetDeviceInformation(out model, out firmwareVersion, out serialNumber, out hardwareId);
                // Results go into 28-byte string slots of the OnvifDeviceInfo at offsets 0, 28,
                // 56, 84 and 112, in the order manufacturer, model, firmware, serial number and
                // hardware ID.
                GetValidString(manufacturer, ((std.cz*)(((byte*)(info)) + 0)));
                GetValidString(model, ((std.cz*)(((byte*)(info)) + 28)));
                GetValidString(firmwareVersion, ((std.cz*)(((byte*)(info)) + 56)));
                GetValidString(serialNumber, ((std.cz*)(((byte*)(info)) + 84)));
                GetValidString(hardwareId, ((std.cz*)(((byte*)(info)) + 112)));
                // This point is reached only when the request and all five copies succeed. An
                // earlier throw leaves completed false.
                entryResult = e_QSR_RESULT.e_QSR_NO_ERROR;
                completed = true;
            }
            finally
            {
                // When the request throws, the entry is disposed here and the exception then
                // reaches the outer catch.
                if ((completed == false))
                {
                    ((IDisposable)(serviceEntry)).Dispose();
                }
            }
            tryResult = entryResult;
            ((IDisposable)(serviceEntry)).Dispose();
            qsrResult =
                tryResult;
        }
        catch (System.SystemException ex)
        {
            exception = ex;
            // The exception is turned into a result code. The URI and the operation name are
            // passed along with it.
            errorResult = HandleWcfResponseException(exception, uri, "GetOnvifDeviceInfo");
            qsrResult = errorResult;
        }
        return qsrResult;
    }
    /// <summary>
    /// Requests the stream URI for one media profile and copies it into psStreamUri. It returns
    /// true on success, and false after logging when a SystemException occurs; in that case
    /// psStreamUri is not written.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cuw(sbyte* pszMediaServiceUri, int connectTimeoutSeconds, UserCredentials* credentials, std.cz* profileToken, e_TransportProtocol transportProtocol, e_StreamType streamType, TimePassCheckerRef* pCheckerRef, std.cz* psStreamUri)
    {
        OnvifWcfLib.Media.Transport transport = null;
        OnvifWcfLib.Media.StreamSetup streamSetup = null;
        string uri = null;
        bool succeeded;
        bool entrySucceeded;
        System.SystemException exception = null;
        OnvifWcfLib.Media.MediaUri result;
        OnvifWcfLib.WcfCredentials wcfCredentials = null;
        OnvifWcfLib.ServiceEntry<OnvifWcfLib.Media.MediaClient, OnvifWcfLib.Media.Media> srv_entry = null;
        string profile_token = null;
        wcfCredentials = null;
        transport = null;
        streamSetup = null;
        uri = null;
        result = null;
        srv_entry = null;
        uri = new string(pszMediaServiceUri);
        profile_token = new string(bff(profileToken));
        wcfCredentials = GetWcfCredentials(credentials);
        try
        {
            transport = new OnvifWcfLib.Media.Transport();
            // Maps the native transport enum to the WCF one. UDP, TCP, RTSP and HTTP map one to
            // one.
            switch (transportProtocol)
            {
                case e_TransportProtocol.e_TRANSPORT_UDP:
                    transport.Protocol = OnvifWcfLib.Media.TransportProtocol.UDP;
                    break;
                case e_TransportProtocol.e_TRANSPORT_TCP:
                    transport.Protocol = OnvifWcfLib.Media.TransportProtocol.TCP;
                    break;
                case e_TransportProtocol.e_TRANSPORT_RTSP:
                    transport.Protocol = OnvifWcfLib.Media.TransportProtocol.RTSP;
                    break;
                case e_TransportProtocol.e_TRANSPORT_HTTP:
                    transport.Protocol = OnvifWcfLib.Media.TransportProtocol.HTTP;
                    break;
                // Any value outside the four known protocols falls back to UDP instead of failing.
                default:
                    transport.Protocol = OnvifWcfLib.Media.TransportProtocol.UDP;
                    break;
            }
            streamSetup = new OnvifWcfLib.Media.StreamSetup();
            streamSetup.Transport = transport;
            switch (streamType)
            {
                case e_StreamType.e_STREAM_RTP_UNICAST:
                    streamSetup.Stream = OnvifWcfLib.Media.StreamType.RTPUnicast;
                    break;
                case e_StreamType.e_STREAM_RTP_MULTICAST:
                    streamSetup.Stream = OnvifWcfLib.Media.StreamType.RTPMulticast;
                    break;
                // Any stream type other than the two known values is requested as RTP unicast.
                default:
                    streamSetup.Stream = OnvifWcfLib.Media.StreamType.RTPUnicast;
                    break;
            }
            // The entry is opened with the default HTTP timeout.
            int timeout = GetDefaultHttpTimeoutSeconds();
            OnvifWcfLib.ServiceEntry<OnvifWcfLib.Media.MediaClient, OnvifWcfLib.Media.Media>
                newEntry = new OnvifWcfLib.ServiceEntry<OnvifWcfLib.Media.MediaClient, OnvifWcfLib.Media.Media>(uri, wcfCredentials, timeout);
            bool  completed = false;
            try
            {
                srv_entry = newEntry;
                // A single GetStreamUri call with the built setup and the profile token. Its Uri
                // field is copied out as the result.
                result = srv_entry.Client.GetStreamUri(streamSetup, profile_token);
                GetValidString(result.Uri, psStreamUri);
                entrySucceeded = true;
                completed = true;
            }
            finally
            {
                if ((completed == false))
                {
                    ((IDisposable)(srv_entry)).Dispose();
                }
            }
            ((IDisposable)(srv_entry)).Dispose();
            succeeded = entrySucceeded;
        }
        catch (System.SystemException ex)
        {
            exception = ex;
            // The failure is logged at level 1 together with the media service URI and the
            // exception message.
            ODS_BASIC(1,
                "WcfOnvifClient::GetMediaProfileStreamUri[" + uri + "] - Exception: " + exception.Message + "\n", 0, 0, 0, null);
            succeeded = false;
        }
        return succeeded;
    }
    /// <summary>
    /// Attaches the given PTZ configuration token to every profile on the media service that has a
    /// video encoder configuration but no PTZ configuration. It returns true only if the whole pass
    /// finishes without a SystemException.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cva(sbyte* pszMediaServiceUri, sbyte* pszDefaultPtzCfgToken, UserCredentials* credentials)
    {
        OnvifWcfLib.ServiceEntry<OnvifWcfLib.Media.MediaClient, OnvifWcfLib.Media.Media> srv_entry = null;
        int index;
        string pszUri = null;
        OnvifWcfLib.Media.Profile[] profiles;
        string ptz_cfg_token = null;
        bool succeeded;
        System.SystemException exception = null;
        OnvifWcfLib.Media.Profile[] receivedProfiles;
        OnvifWcfLib.WcfCredentials wcfCredentials = null;
        OnvifWcfLib.Media.Profile profile;
        srv_entry = null;
        receivedProfiles = null;
        profiles = null;
        profile = null;
        exception = null;
        pszUri = new string(pszMediaServiceUri);
        ptz_cfg_token = new string(pszDefaultPtzCfgToken);
        wcfCredentials = GetWcfCredentials(credentials);
        bool  entrySucceeded;
        int timeout = GetDefaultHttpTimeoutSeconds();
        try
        {
            OnvifWcfLib.ServiceEntry<OnvifWcfLib.Media.MediaClient, OnvifWcfLib.Media.Media> newEntry = new OnvifWcfLib.ServiceEntry<OnvifWcfLib.Media.MediaClient, OnvifWcfLib.Media.Media>(pszUri, wcfCredentials, timeout);
            bool  completed = false;
            try
            {
                srv_entry = newEntry;
                receivedProfiles = srv_entry.Client.GetProfiles();
                profiles = receivedProfiles;
                // Profiles are handled in the order the service returns them. A null array throws
                // NullReferenceException, which is a SystemException and is caught below.
                for (index = 0; index < profiles.Length; index++)
                {
                    profile = profiles[index];
                    // Profiles without a video encoder are skipped, and so are profiles that
                    // already have a PTZ configuration. Running the method twice therefore adds
                    // nothing the second time.
                    if ((((object)(profile.VideoEncoderConfiguration)) != null)
                        && (((object)(profile.PTZConfiguration)) == null))
                    {
                        // If an add fails, the exception stops the loop. Profiles already updated
                        // keep their new PTZ configuration and the rest are left unchanged.
                        srv_entry.Client.AddPTZConfiguration(profile.token, ptz_cfg_token);
                        ODS_BASIC(128, String.Format(" ^^^^ ProvideProfilesWithPtz - AddPtzConfiguration(profile={0},ptzCfg={1}) OK: {2}\n", profile.token, ptz_cfg_token, pszUri), 0, 0, 0, null);
                    }
                }
                // Success means every eligible profile was updated. Each add is logged at level
                // 128.
                entrySucceeded = true;
                completed = true;
            }
            finally
            {
                if ((completed == false))
                {
                    ((IDisposable)(srv_entry)).Dispose();
                }
            }
            ((IDisposable)(srv_entry)).Dispose();
            succeeded = entrySucceeded;
        }
        catch (System.SystemException ex)
        {
            exception = ex;
            // Failures are logged at level 1 and reported as false. No rollback is attempted.
            ODS_BASIC(1,
                "WcfOnvifClient::ProvideProfilesWithPtz[" + pszUri + "] - Exception: " + exception.Message + "\n", 0, 0, 0, null);
            succeeded = false;
        }
        return succeeded;
    }
    /// <summary>
    /// Resets the std.es part through bfm.
    /// </summary>
    internal static unsafe void cvd(std.sr* d)
    {
        bfm(((std.es*)(d)));
    }
    /// <summary>
    /// Copy-assigns by delegating to cvf on the es base and returns the destination, as assignment
    /// operators do.
    /// </summary>
    internal static unsafe std.sr* cve(std.sr* d, std.sr* A_0)
    {
        cvf(((std.es*)(d)), ((std.es*)(A_0)));
        std.sr* result = d;
        return result;
    }
    /// <summary>
    /// Copies the et base through cvg and then the int at offset 8 from the source.
    /// </summary>
    internal static unsafe std.es* cvf(std.es* d, std.es* A_0)
    {
        cvg(((std.et*)(d)), ((std.et*)(A_0)));
        *((int*)(((byte*)(d)) + 8)) = *((int*)(((byte*)(A_0)) + 8));
        std.es* result = d;
        return result;
    }
    /// <summary>
    /// Copies the iterator-base part through bdb, which is where iterator registration with a
    /// container is handled.
    /// </summary>
    internal static unsafe std.et* cvg(std.et* d, std.et* A_0)
    {
        bdb(((std._Iterator_base12*)(d)), ((std._Iterator_base12*)(A_0)));
        std.et* result = d;
        return result;
    }
    /// <summary>
    /// Calls GetEventProperties on an event service and reports only whether the call succeeded.
    /// All returned properties are discarded.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TestGetEventProperties(sbyte* pszEventServiceUri, UserCredentials* credentials, s_DebugEntity* pDbg)
    {
        OnvifWcfLib.ServiceEntry<OnvifWcfLib.Event.EventPortTypeClient, OnvifWcfLib.Event.EventPortType> serviceEntry = null;
        string pszUri = null;
        bool succeeded;
        bool entrySucceeded;
        System.SystemException exception = null;
        System.ServiceModel.Channels.AddressingVersion addr_version = null;
        OnvifWcfLib.WcfCredentials wcfCredentials = null;
        addr_version = null;
        serviceEntry = null;
        string[] TopicNamespaceLocation = null;
        bool FixedTopicSet;
        OnvifWcfLib.Event.TopicSetType TopicSet;
        string[] TopicExpressionDialect, MessageContentFilterDialect;
        string[] ProducerPropertiesFilterDialect, MessageContentSchemaLocation;
        System.Xml.XmlElement[] any = null;
        MessageContentSchemaLocation = null;
        ProducerPropertiesFilterDialect = null;
        MessageContentFilterDialect = null;
        TopicExpressionDialect = null;
        TopicSet = null;
        exception = null;
        pszUri = new string(pszEventServiceUri);
        wcfCredentials = GetWcfCredentials(credentials);
        int timeout = GetDefaultHttpTimeoutSeconds();
        try
        {
            // The event entry uses WS-Addressing 1.0 and the four-argument ServiceEntry
            // constructor. The other wrappers here use the three-argument form.
            addr_version = System.ServiceModel.Channels.AddressingVersion.WSAddressing10;

            OnvifWcfLib.ServiceEntry<OnvifWcfLib.Event.EventPortTypeClient, OnvifWcfLib.Event.EventPortType>
                newEntry = new OnvifWcfLib.ServiceEntry<OnvifWcfLib.Event.EventPortTypeClient, OnvifWcfLib.Event.EventPortType>(pszUri, wcfCredentials, timeout, addr_version);
            bool  completed = false;
            try
            {
                serviceEntry = newEntry;
                // Every output lands in a local and is dropped once the method returns. Only the
                // absence of an exception affects the result.
                TopicNamespaceLocation = serviceEntry.Client.GetEventProperties(
                    out FixedTopicSet,
                    out TopicSet,
                    out TopicExpressionDialect,
                    out MessageContentFilterDialect,
                    out ProducerPropertiesFilterDialect,
                    out MessageContentSchemaLocation,
                    out any);
                entrySucceeded = true;
                completed = true;
            }
            finally
            {
                if ((completed == false))
                {
                    ((IDisposable)(serviceEntry)).Dispose();
                }
            }
            ((IDisposable)(serviceEntry)).Dispose();
            succeeded = entrySucceeded;
        }
        catch (System.SystemException ex)
        {
            exception = ex;
            // Logged at level 32 with the debug context read from pDbg: an int at 0, a uint at 4,
            // an int at 8 and a string starting at byte 12.
            ODS_BASIC(32, String.Format("WcfOnvifClient::IsPullingEventsSupported[{0}] - Exception: {1}\n", pszUri, exception.Message), *(int*)pDbg, (uint)(*((int*)(((byte*)(pDbg)) + 4))), *((int*)(((byte*)(pDbg)) + 8)), ((sbyte*)(((byte*)(pDbg)) + 12)));
            succeeded = false;
        }
        return succeeded;
    }
    /// <summary>
    /// Clears the vector-like container. dlj runs on the container base, then bgw destroys the
    /// elements between the begin pointer at 4 and the end pointer at 8, and finally end is set to
    /// begin. The int at 12 is left as is.
    /// </summary>
    internal static unsafe void cvs(std.en* d)
    {
        dlj(((std._Container_base12*)(d)));
        // The elements are destroyed before the end pointer moves, so this call must come before
        // the assignment below.
        bgw(d, (*((int*)(((byte*)(d)) + 4))), (*((int*)(((byte*)(d)) + 8))));
        *((int*)(((byte*)(d)) + 8)) = *((int*)(((byte*)(d)) + 4));
    }
    /// <summary>
    /// cvu and cvv are the constructor and destructor for std.ss, forwarding to cwg and cwh.
    /// </summary>
    internal static unsafe std.ss* cvu(std.ss* d)
    {
        cwg(((std.su*)(d)));
        return d;
    }
    internal static unsafe void cvv(std.ss* d)
    {
        cwh(((std.su*)(d)));
    }
    /// <summary>
    /// Stores a PullPointSubscriptionInfo in the GCHandle-backed fr member at offset 4 of the eq
    /// record.
    /// </summary>
    internal static unsafe void cvw(eq* d, PullPointSubscriptionInfo data)
    {
        cwi(((fr*)(((byte*)(d)) + 4)), data);
    }
    /// <summary>
    /// The container is empty when its begin (offset 4) and end (offset 8) pointers are equal. A
    /// container cleared by cvz always passes this test.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cvx(std.sp* d)
    {
        int isEmpty;
        if (((*((int*)(((byte*)(d)) + 4))) == (*((int*)(((byte*)(d)) + 8)))))
        {
            isEmpty = 1;
        }
        else
        {
            isEmpty = 0;
        }
        bool result = (isEmpty != 0);
        return result;
    }
    /// <summary>
    /// Same clear sequence as cvs for std.sp: the base step, then the range destruction through
    /// cwj, then end reset to begin.
    /// </summary>
    internal static unsafe void cvz(std.sp* d)
    {
        dlj(((std._Container_base12*)(d)));
        cwj(d, (*((int*)(((byte*)(d)) + 4))), (*((int*)(((byte*)(d)) + 8))));
        *((int*)(((byte*)(d)) + 8)) = *((int*)(((byte*)(d)) + 4));
    }
    /// <summary>
    /// Emptiness test for std.sq, the same begin-equals-end check as cvx.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cwa(std.sq* d)
    {
        int isEmpty;
        if (((*((int*)(((byte*)(d)) + 4))) == (*((int*)(((byte*)(d)) + 8)))))
        {
            isEmpty = 1;
        }
        else
        {
            isEmpty = 0;
        }
        bool result = (isEmpty != 0);
        return result;
    }
    /// <summary>
    /// Clears std.sq through cwo and then sets end back to begin.
    /// </summary>
    internal static unsafe void cwc(std.sq* d)
    {
        dlj(((std._Container_base12*)(d)));
        cwo(d, (*((int*)(((byte*)(d)) + 4))), (*((int*)(((byte*)(d)) + 8))));
        *((int*)(((byte*)(d)) + 8)) = *((int*)(((byte*)(d)) + 4));
    }
    /// <summary>
    /// Returns the ResolutionRect that bjq gives for the es base of the std.sr.
    /// </summary>
    internal static unsafe ResolutionRect* cwd(std.sr* d)
    {
        ResolutionRect* result =
            bjq((std.es*)(d));
        return result;
    }
    /// <summary>
    /// Applies bjr to the es base and returns the same std.sr pointer.
    /// </summary>
    internal static unsafe std.sr* cwe(std.sr* d)
    {
        bjr(((std.es*)(d)));
        std.sr* result = d;
        return result;
    }
    /// <summary>
    /// cwg and cwh forward construction and destruction of std.su to the jt routines bmo and cwy.
    /// </summary>
    internal static unsafe std.su* cwg(std.su* d)
    {
        bmo(((std.jt*)(d)));
        return d;
    }
    internal static unsafe void cwh(std.su* d)
    {
        cwy(((std.jt*)(d)));
    }
    /// <summary>
    /// Replaces the managed object behind an existing GCHandle stored in the first 32 bits of fr.
    /// No handle is allocated here, so the handle must already exist.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe fr* cwi(fr* d, PullPointSubscriptionInfo t)
    {
        fr* result;
        // The handle value is read as a 32-bit int and widened, matching how cpn decodes the same
        // layout.
        IntPtr handlePtr = new System.IntPtr(*((int*)(d)));
        System.Runtime.InteropServices.GCHandle handle =
            ((System.Runtime.InteropServices.GCHandle)(handlePtr));
        // Setting Target changes the referenced object in place, and every holder of this handle
        // value then sees t.
        handle.Target = ((object)(t));
        result = d;
        return result;
    }
}
