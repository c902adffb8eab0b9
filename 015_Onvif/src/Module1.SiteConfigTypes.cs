internal partial class Module1 {
    /// <summary>
    /// Treats the first 32-bit int stored at d as a GCHandle value and sets that handle's Target to
    /// t, so the PtzLastCommandRunner can be reached through the native block; d is returned
    /// unchanged. The handle must already be allocated, because converting a zero IntPtr to a
    /// GCHandle throws InvalidOperationException.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ls* bqv(ls* d, PtzLastCommandRunner t) {
        nint h = new System.IntPtr(*(int*)d);
        System.Runtime.InteropServices.GCHandle i = (System.Runtime.InteropServices.GCHandle)h;
        i.Target = (object)t;
        return d;
    }

    /// <summary>
    /// Reads the same 32-bit handle that bqv writes and returns its Target cast to
    /// PtzLastCommandRunner. It gives null if the target is empty and throws InvalidCastException
    /// if the target holds another type.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe PtzLastCommandRunner bqw(ls* d) {
        nint h = new System.IntPtr(*(int*)d);
        System.Runtime.InteropServices.GCHandle i = (System.Runtime.InteropServices.GCHandle)h;
        return (PtzLastCommandRunner)i.Target;
    }

    /// <summary>
    /// The 32-bit value at byte offset 124 of the eventer is read as a pointer and returned as is,
    /// so the result may be null.
    /// </summary>
    internal static unsafe EventPropertiesInfoHolder* bri(OnvifPullPointEventer* d) {
        return (EventPropertiesInfoHolder*)(*(int*)((nint)d + 124));
    }

    /// <summary>
    /// Reads the pointer stored at offset 128, right after the one bri reads.
    /// </summary>
    internal static unsafe s_DebugEntity* brj(OnvifPullPointEventer* d) {
        return (s_DebugEntity*)(*(int*)((nint)d + 128));
    }

    /// <summary>
    /// Lays out a PeriodicWaiter as overall limit (offset 0), step (offset 4) and elapsed (offset
    /// 8, reset to 0). For example, brm(w, 5000, 500) followed by ten brn calls brings elapsed to
    /// 5000, and bro then turns true.
    /// </summary>
    internal static unsafe PeriodicWaiter* brm(PeriodicWaiter* d, uint overallMillis, uint stepMillis) {
        *(int*)d = (int)overallMillis;
        *(int*)((nint)d + 4) = (int)stepMillis;
        *(int*)((nint)d + 8) = 0;
        return d;
    }

    /// <summary>
    /// Sleeps for one step and then adds the step to elapsed. Elapsed therefore counts requested
    /// sleep time, not measured wall time.
    /// </summary>
    internal static unsafe void brn(PeriodicWaiter* d) {
        Sleep((uint)(*(int*)((nint)d + 4)));
        *(int*)((nint)d + 8) = *(int*)((nint)d + 8) + *(int*)((nint)d + 4);
    }

    /// <summary>
    /// Compares elapsed against the overall limit as unsigned values. An overall limit of 0 reports
    /// done before any brn call.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bro(PeriodicWaiter* d) {
        int h;
        if ((uint)(*(int*)((nint)d + 8)) >= (uint)(*(int*)d)) {
            h = 1;
        } else {
            h = 0;
        }
        return h != 0;
    }

    /// <summary>
    /// Returns the accumulated elapsed milliseconds kept at offset 8.
    /// </summary>
    internal static unsafe uint brp(PeriodicWaiter* d) {
        return (uint)(*(int*)((nint)d + 8));
    }

    /// <summary>
    /// Runs MyThreadProc on pEventer and reports 0 as its result once that returns.
    /// </summary>
    internal static unsafe uint brr(void* pEventer) {
        MyThreadProc(pEventer);
        return 0u;
    }

    internal static unsafe void MyThreadProc(void* pEventer) {
        // The untyped pointer is reinterpreted without a check, so callers must pass an
        // OnvifPullPointEventer.
        OnvifPullPointEventer* d = (OnvifPullPointEventer*)pEventer;
        bsa(d);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool brv(OnvifPullPointEventer* d) {
        // The flag byte at offset 105 counts as true for any nonzero value.
        return *(byte*)((nint)d + 105) != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool brw(OnvifPullPointEventer* d) {
        int e;
        // Gives false only when both the byte at 104 and the int at 112 are zero; either one being
        // set makes the result true.
        if (*(byte*)((nint)d + 104) == 0 && *(int*)((nint)d + 112) == 0) {
            e = 0;
        } else {
            e = 1;
        }
        return e != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool brz(OnvifPullPointEventer* d) {
        // The result is true whenever bsb returns, so it carries no information from bsb.
        bsb(d);
        return true;
    }

    internal static unsafe int bsk(sbyte* _First1, sbyte* _First2, uint _Count) {
        int e;
        // A zero count returns 0 without calling memcmp, so the pointers are not touched in that
        // case. Otherwise the sign follows memcmp over _Count bytes.
        if (_Count == 0u) {
            e = 0;
        } else {
            e = memcmp((void*)_First1, (void*)_First2, _Count);
        }
        return e;
    }

    /// <summary>
    /// Clears the first 32-bit word of the iterator base.
    /// </summary>
    internal static unsafe void bsm(std._Iterator_base12* d) {
        *(int*)d = 0;
    }

    internal static unsafe std._Iterator_base12** bsn(std._Iterator_base12* d) {
        // Returns the address of the pointer field at offset 4, not its value, so callers can
        // rewrite it in place.
        return (std._Iterator_base12**)((nint)d + 4);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bsp(OnvifDateTime* d) {
        int h;
        // An OnvifDateTime counts as set when the int at offset 20 is non-negative; a value of -1
        // makes this false.
        if (*(int*)((nint)d + 20) >= 0) {
            h = 1;
        } else {
            h = 0;
        }
        return h != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bsq(OnvifSysDateTime* d) {
        int e;
        // True if either embedded OnvifDateTime (offset 36 or 60) passes bsp; false only when
        // neither does.
        if (!bsp((OnvifDateTime*)((nint)d + 36)) && !bsp((OnvifDateTime*)((nint)d + 60))) {
            e = 0;
        } else {
            e = 1;
        }
        return e != 0;
    }

    internal static unsafe std.cz* bsr(OnvifSysDateTime* d) {
        // Returns the address of the std.cz embedded at offset 8.
        return (std.cz*)((nint)d + 8);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bss(UserCredentials* d) {
        // The first byte of UserCredentials is read as a flag.
        return *(byte*)d != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bsu(OnvifDeviceInfo* d, OnvifDeviceInfo* r) {
        int e;
        // OnvifDeviceInfo holds five std.cz fields laid out 28 bytes apart (0, 28, 56, 84, 112).
        // The && chain stops at the first cex that returns false, so the result is true only when
        // all five pass.
        if (cex((std.cz*)d, (std.cz*)r) && cex((std.cz*)((nint)d + 28), (std.cz*)((nint)r + 28)) && cex((std.cz*)((nint)d + 56), (std.cz*)((nint)r + 56)) && cex((std.cz*)((nint)d + 84), (std.cz*)((nint)r + 84)) && cex((std.cz*)((nint)d + 112), (std.cz*)((nint)r + 112))) {
            e = 1;
        } else {
            e = 0;
        }
        return e != 0;
    }

    internal static unsafe void bsv(OnvifDeviceInfo* d) {
        // Runs bww on the same five fields that bsu compares, leaving the struct in place.
        bww((std.cz*)d);
        bww((std.cz*)((nint)d + 28));
        bww((std.cz*)((nint)d + 56));
        bww((std.cz*)((nint)d + 84));
        bww((std.cz*)((nint)d + 112));
    }

    internal static unsafe DoubleRange* bsw(DoubleRange* d) {
        *(float*)d = 1f;
        *(float*)((nint)d + 4) = 0f;
        return d;
    }

    internal static unsafe DoubleRange* bsw(DoubleRange* d, double min, double max) {
        *(float*)d = (float)min;
        *(float*)((nint)d + 4) = (float)max;
        return d;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bsx(DoubleRange* d, DoubleRange* r) {
        int e;
        // Both bounds must be exactly equal after widening back to double. A NaN bound makes the
        // range unequal even to itself.
        if ((double)(*(float*)d) == (double)(*(float*)r) && (double)(*(float*)((nint)d + 4)) == (double)(*(float*)((nint)r + 4))) {
            e = 1;
        } else {
            e = 0;
        }
        return e != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bsy(DoubleRange* d) {
        int h;
        // A range is valid when min ≤ max. Equal bounds such as (0,0) pass, while NaN in either
        // bound fails.
        if ((double)(*(float*)d) <= (double)(*(float*)((nint)d + 4))) {
            h = 1;
        } else {
            h = 0;
        }
        return h != 0;
    }

    internal static unsafe double bsz(DoubleRange* d) {
        // Returns the max bound from offset 4, widened to double.
        return *(float*)((nint)d + 4);
    }

    internal static unsafe double bta(DoubleRange* d) {
        // Returns the min bound from offset 0.
        return *(float*)d;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool btc(PtzSpace* d, PtzSpace* r) {
        int e;
        // PtzSpace is four consecutive 8-byte DoubleRange values at offsets 0, 8, 16 and 24. The
        // spaces match only if all four are exactly equal.
        if (bsx((DoubleRange*)d, (DoubleRange*)r) && bsx((DoubleRange*)((nint)d + 8), (DoubleRange*)((nint)r + 8)) && bsx((DoubleRange*)((nint)d + 16), (DoubleRange*)((nint)r + 16)) && bsx((DoubleRange*)((nint)d + 24), (DoubleRange*)((nint)r + 24))) {
            e = 1;
        } else {
            e = 0;
        }
        return e != 0;
    }

    internal static unsafe DoubleRange* bte(PtzSpace* d) {
        nint h;
        // Hands out the range at offset 8 only when it is valid, so callers must check for null. A
        // default (1,0) range yields null.
        if (bsy((DoubleRange*)((nint)d + 8))) {
            h = (nint)d + 8;
        } else {
            h = 0;
        }
        return (DoubleRange*)h;
    }

    internal static unsafe DoubleRange* btf(PtzSpace* d) {
        nint h;
        // Same rule as bte, applied to the range at offset 16.
        if (bsy((DoubleRange*)((nint)d + 16))) {
            h = (nint)d + 16;
        } else {
            h = 0;
        }
        return (DoubleRange*)h;
    }

    internal static unsafe DoubleRange* btg(PtzSpace* d) {
        nint h;
        // Same rule as bte, applied to the range at offset 24.
        if (bsy((DoubleRange*)((nint)d + 24))) {
            h = (nint)d + 24;
        } else {
            h = 0;
        }
        return (DoubleRange*)h;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bti(PtzConfigSpaceInfo* d, PtzConfigSpaceInfo* r) {
        int e;
        // Compares the leading std.cz with cex first, then the PtzSpace at offset 28. The space is
        // checked only if cex passes.
        if (cex((std.cz*)d, (std.cz*)r) && btc((PtzSpace*)((nint)d + 28), (PtzSpace*)((nint)r + 28))) {
            e = 1;
        } else {
            e = 0;
        }
        return e != 0;
    }

    internal static unsafe PtzSpace* btk(PtzConfigSpaceInfo* d) {
        // Returns the embedded PtzSpace by address, so writes through it change the config.
        return (PtzSpace*)((nint)d + 28);
    }

    internal static unsafe OnvifVideoSource* btl(OnvifVideoSource* d, std.cz* t) {
        // Fills the video source's only shown field, the std.cz at offset 0, from t via bfd.
        bfd((std.cz*)d, t);
        return d;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool btm(OnvifVideoSource* d, OnvifVideoSource* s) {
        // Video sources are compared through their first std.cz alone.
        return cex((std.cz*)d, (std.cz*)s);
    }

    internal static unsafe OnvifAudioSource* btn(OnvifAudioSource* d, std.cz* t) {
        // Audio sources use the same layout and fill routine as video sources.
        bfd((std.cz*)d, t);
        return d;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bto(OnvifAudioSource* d, OnvifAudioSource* s) {
        return cex((std.cz*)d, (std.cz*)s);
    }

    internal static unsafe VideoRateControl* bex(VideoRateControl* d, int frameRateLimit, int encodingInterval, int bitrateLimit) {
        *(int*)d = frameRateLimit;
        *(int*)((nint)d + 4) = encodingInterval;
        *(int*)((nint)d + 8) = bitrateLimit;
        return d;
    }

    internal static unsafe int btp(VideoRateControl* d) {
        return *(int*)d;
    }

    internal static unsafe int btq(VideoRateControl* d) {
        return *(int*)((nint)d + 4);
    }

    internal static unsafe int btr(VideoRateControl* d) {
        return *(int*)((nint)d + 8);
    }

    internal static unsafe sbyte* bts(VideoStreamCfg* d) {
        // Returns the result of bff on the leading std.cz of the stream config.
        return bff((std.cz*)d);
    }

    internal static unsafe e_VideoStreamEncoding btt(VideoStreamCfg* d) {
        // The int at offset 28 is cast straight to the enum without a range check, so unlisted
        // values pass through.
        return (e_VideoStreamEncoding)(*(int*)((nint)d + 28));
    }

    internal static unsafe int btu(VideoStreamCfg* d) {
        // Reads the int at offset 32; btv reads the next one, at offset 36.
        return *(int*)((nint)d + 32);
    }

    internal static unsafe int btv(VideoStreamCfg* d) {
        return *(int*)((nint)d + 36);
    }

    internal static unsafe float btw(VideoStreamCfg* d) {
        // The float at offset 40 is returned as stored.
        return *(float*)((nint)d + 40);
    }

    internal static unsafe VideoRateControl* btx(VideoStreamCfg* d) {
        // Returns the address of the embedded VideoRateControl, not a copy.
        return (VideoRateControl*)((nint)d + 44);
    }

    internal static unsafe AudioStreamCfg* bty(AudioStreamCfg* d, e_AudioStreamEncoding eEncoding, int bitrate, int sampleRate) {
        *(int*)d = (int)eEncoding;
        *(int*)((nint)d + 4) = bitrate;
        *(int*)((nint)d + 8) = sampleRate;
        return d;
    }

    internal static unsafe e_AudioStreamEncoding btz(AudioStreamCfg* d) {
        return (e_AudioStreamEncoding)(*(int*)d);
    }

    internal static unsafe int bua(AudioStreamCfg* d) {
        return *(int*)((nint)d + 4);
    }

    internal static unsafe int bub(AudioStreamCfg* d) {
        return *(int*)((nint)d + 8);
    }

    internal static unsafe uint bue(ProfileConfigsGroup* d) {
        // The count comes from bwz, which divides the byte span by 4.
        return bwz((std.mk*)d);
    }

    internal static unsafe ProfileConfig* bug(ProfileConfigsGroup* d, uint paramIdx) {
        // Each slot holds a 32-bit pointer, so the value bxa returns is dereferenced once more to
        // get the ProfileConfig. Bounds handling rests with bxa.
        return (ProfileConfig*)(*(int*)bxa((std.mk*)d, paramIdx));
    }

    internal static unsafe std.ox* buh(OnvifSiteConfig* d) {
        // The containers of OnvifSiteConfig sit at offsets 176, 192, 208 and 228. This returns the
        // one at 192 by address.
        return (std.ox*)((nint)d + 192);
    }

    internal static unsafe std.oy* bui(OnvifSiteConfig* d) {
        return (std.oy*)((nint)d + 208);
    }

    internal static unsafe s_DebugEntity* buj(OnvifSiteConfig* d) {
        // Returns the pointer stored at offset 252. bux copies this pointer, so copies of a config
        // share the same s_DebugEntity.
        return (s_DebugEntity*)(*(int*)((nint)d + 252));
    }

    internal static unsafe OnvifDeviceInfo* buk(OnvifDeviceInfo* d, OnvifDeviceInfo* A_0) {
        // Copies the five std.cz fields one by one with dos, in the same layout that bsu compares.
        dos((std.cz*)d, (std.cz*)A_0);
        dos((std.cz*)((nint)d + 28), (std.cz*)((nint)A_0 + 28));
        dos((std.cz*)((nint)d + 56), (std.cz*)((nint)A_0 + 56));
        dos((std.cz*)((nint)d + 84), (std.cz*)((nint)A_0 + 84));
        dos((std.cz*)((nint)d + 112), (std.cz*)((nint)A_0 + 112));
        return d;
    }

    internal static unsafe std.cz* bul(ProfileConfig* d) {
        // ProfileConfig keeps std.cz fields at offsets 12, 40, 72, 100 and 128, with an int at 68.
        return (std.cz*)((nint)d + 12);
    }

    internal static unsafe std.cz* bum(ProfileConfig* d) {
        return (std.cz*)((nint)d + 72);
    }

    internal static unsafe std.cz* bun(ProfileConfig* d) {
        return (std.cz*)((nint)d + 100);
    }

    internal static unsafe std.cz* buo(ProfileConfig* d) {
        return (std.cz*)((nint)d + 128);
    }

    internal static unsafe std.cz* bup(ProfileConfig* d) {
        return (std.cz*)((nint)d + 40);
    }

    internal static unsafe int buq(ProfileConfig* d) {
        return *(int*)((nint)d + 68);
    }

    internal static unsafe VideoStreamCfg* bur(ProfileConfig* d) {
        // Reads the pointer at offset 4; bus reads the one at offset 8.
        return (VideoStreamCfg*)(*(int*)((nint)d + 4));
    }

    internal static unsafe AudioStreamCfg* bus(ProfileConfig* d) {
        return (AudioStreamCfg*)(*(int*)((nint)d + 8));
    }

    internal static unsafe OnvifSiteConfig* bux(OnvifSiteConfig* d, OnvifSiteConfig* cfg) {
        *(byte*)d = *(byte*)cfg;
        *(byte*)((nint)d + 1) = *(byte*)((nint)cfg + 1);
        *(int*)((nint)d + 244) = *(int*)((nint)cfg + 244);
        *(int*)((nint)d + 248) = *(int*)((nint)cfg + 248);
        buk((OnvifDeviceInfo*)((nint)d + 4), (OnvifDeviceInfo*)((nint)cfg + 4));
        dos((std.cz*)((nint)d + 144), (std.cz*)((nint)cfg + 144));
        bxe((std.pk*)((nint)d + 176), (std.pk*)((nint)cfg + 176));
        bxn((std.ox*)((nint)d + 192), (std.ox*)((nint)cfg + 192));
        bxv((std.oy*)((nint)d + 208), (std.oy*)((nint)cfg + 208));
        *(int*)((nint)d + 172) = *(int*)((nint)cfg + 172);
        byc((std.pl*)((nint)d + 228), (std.pl*)((nint)cfg + 228));
        ProfileConfigsGroup* e;
        // The profile group is owned per config. A non-null source group is duplicated with dmp,
        // and a null one leaves d with null.
        if (*(int*)((nint)cfg + 224) != 0) {
            e = dmp((ProfileConfigsGroup*)(*(int*)((nint)cfg + 224)));
        } else {
            e = null;
        }
        *(int*)((nint)d + 224) = (int)e;
        *(int*)((nint)d + 252) = *(int*)((nint)cfg + 252);
        return d;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool buy(OnvifSiteConfig* d, OnvifSiteConfig* pCfg) {
        bool e;
        // A null pCfg returns false here, while buz treats a null pCfg as different.
        if (pCfg == null) {
            e = false;
            return e;
        }

        int s;
        // The quick fields are checked first: both flag bytes, the ints at 244 and 248, the device
        // info and the std.cz at 144.
        if (*(byte*)d == *(byte*)pCfg && *(byte*)((nint)d + 1) == *(byte*)((nint)pCfg + 1) && *(int*)((nint)d + 244) == *(int*)((nint)pCfg + 244) && *(int*)((nint)d + 248) == *(int*)((nint)pCfg + 248) && bsu((OnvifDeviceInfo*)((nint)d + 4), (OnvifDeviceInfo*)((nint)pCfg + 4)) && cex((std.cz*)((nint)d + 144), (std.cz*)((nint)pCfg + 144))) {
            s = 1;
        } else {
            s = 0;
        }
        bool i = s != 0;
        if (!i) {
            e = false;
            return e;
        }

        // The int at 172 may differ by one in either direction. For example, 10 and 11 match, but
        // 10 and 12 do not.
        if (*(int*)((nint)d + 172) - *(int*)((nint)pCfg + 172) > 1 || *(int*)((nint)d + 172) - *(int*)((nint)pCfg + 172) < -1) {
            e = false;
            return e;
        }

        // Equal element counts are required before the loop, so indexing pCfg with h stays within
        // its elements.
        if (bxh((std.pk*)((nint)d + 176)) != bxh((std.pk*)((nint)pCfg + 176))) {
            e = false;
            return e;
        }

        uint h = 0u;
        while (h < bxh((std.pk*)((nint)d + 176))) {
            // Elements of the container at 176 are 56 bytes, with std.cz values at offsets 0 and
            // 28. A true result from cey on either one ends the check with false.
            if (cey((std.cz*)bxi((std.pk*)((nint)d + 176), h), (std.cz*)bxi((std.pk*)((nint)pCfg + 176), h))) {
                e = false;
                return e;
            }
            if (cey((std.cz*)((nint)bxi((std.pk*)((nint)d + 176), h) + 28), (std.cz*)((nint)bxi((std.pk*)((nint)pCfg + 176), h) + 28))) {
                e = false;
                return e;
            }
            h++;
        }

        int r;
        // The containers at 192 and 208 are compared with cez and cfa, and the one at 228 with
        // cfb. All three must return true.
        if (cez((std.ox*)((nint)d + 192), (std.ox*)((nint)pCfg + 192)) && cfa((std.oy*)((nint)d + 208), (std.oy*)((nint)pCfg + 208)) && cfb((std.pl*)((nint)d + 228), (std.pl*)((nint)pCfg + 228))) {
            r = 1;
        } else {
            r = 0;
        }
        i = r != 0;
        if (!i) {
            e = false;
            return e;
        }

        int p;
        // Two null profile groups count as equal, and one null against one non-null counts as
        // unequal. Otherwise dmq decides.
        if (*(int*)((nint)d + 224) != 0 || *(int*)((nint)pCfg + 224) != 0) {
            if (*(int*)((nint)d + 224) == 0 || *(int*)((nint)pCfg + 224) == 0 || !dmq((ProfileConfigsGroup*)(*(int*)((nint)d + 224)), (ProfileConfigsGroup*)(*(int*)((nint)pCfg + 224)))) {
                p = 0;
            } else {
                p = 1;
            }
        } else {
            p = 1;
        }
        i = p != 0;
        if (!i) {
            e = false;
            return e;
        }

        e = i;
        return e;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool buz(OnvifSiteConfig* d, OnvifSiteConfig* pCfg) {
        bool e;
        if (pCfg == null) {
            e = true;
            return e;
        }

        if (*(byte*)d != *(byte*)pCfg) {
            e = true;
            return e;
        }

        if (*(int*)((nint)d + 244) != *(int*)((nint)pCfg + 244)) {
            e = true;
            return e;
        }

        if (*(int*)((nint)d + 248) != *(int*)((nint)pCfg + 248)) {
            e = true;
            return e;
        }

        if (bxh((std.pk*)((nint)d + 176)) != bxh((std.pk*)((nint)pCfg + 176))) {
            e = true;
            return e;
        }

        uint h = 0u;
        // Uses the same element walk as buy, so here a true from cey means the configs differ.
        while (h < bxh((std.pk*)((nint)d + 176))) {
            if (cey((std.cz*)bxi((std.pk*)((nint)d + 176), h), (std.cz*)bxi((std.pk*)((nint)pCfg + 176), h))) {
                e = true;
                return e;
            }
            if (cey((std.cz*)((nint)bxi((std.pk*)((nint)d + 176), h) + 28), (std.cz*)((nint)bxi((std.pk*)((nint)pCfg + 176), h) + 28))) {
                e = true;
                return e;
            }
            h++;
        }

        // Here a true from cfc or cfd on the containers at 192 or 208 reports a difference.
        if (cfc((std.ox*)((nint)d + 192), (std.ox*)((nint)pCfg + 192))) {
            e = true;
            return e;
        }

        if (cfd((std.oy*)((nint)d + 208), (std.oy*)((nint)pCfg + 208))) {
            e = true;
            return e;
        }

        // A null group on both sides counts as unchanged. Otherwise both groups must be non-null
        // and pass dmq.
        if (*(int*)((nint)d + 224) != 0) {
            if (*(int*)((nint)pCfg + 224) == 0 || !dmq((ProfileConfigsGroup*)(*(int*)((nint)d + 224)), (ProfileConfigsGroup*)(*(int*)((nint)pCfg + 224)))) {
                e = true;
                return e;
            }
        } else {
            if (*(int*)((nint)pCfg + 224) != 0) {
                e = true;
                return e;
            }
        }

        e = false;
        return e;
    }

    internal static unsafe void bvb(OnvifSiteConfig* d) {
        // Resets the config for reuse. It clears the device info, the containers and the std.cz at
        // 144, and zeroes the int at 172. The bytes at 1, 244 and 248 and the pointer at 252 are
        // left as they are.
        bsv((OnvifDeviceInfo*)((nint)d + 4));
        bxj((std.pk*)((nint)d + 176));
        bww((std.cz*)((nint)d + 144));
        bxr((std.ox*)((nint)d + 192));
        bxz((std.oy*)((nint)d + 208));
        *(int*)((nint)d + 172) = 0;
        if (*(int*)((nint)d + 224) != 0) {
            // The owned profile group is released with dmn and the pointer is zeroed, so later bux
            // or buy calls see null instead of a freed group.
            dmn((ProfileConfigsGroup*)(*(int*)((nint)d + 224)));
            *(int*)((nint)d + 224) = 0;
        }
        byi((std.pl*)((nint)d + 228));
        *(sbyte*)d = 0;
    }

    internal static unsafe void bve(std.oz* d) {
        // Each of these one-line wrappers forwards to the iterator-base helpers. bdc is the
        // release step and bda the assign step.
        bvf((std.pa*)d);
    }

    internal static unsafe void bvf(std.pa* d) {
        bdc((std._Iterator_base12*)d);
    }

    internal static unsafe void bvi(std.pb* d) {
        bvk((std.pc*)d);
    }

    internal static unsafe void bvk(std.pc* d) {
        bvr((std.pf*)d);
    }

    internal static unsafe void bvl(OnvifVideoSource* d) {
        bfe((std.cz*)d);
    }

    internal static unsafe void bvm(std.pd* d) {
        bvo((std.pe*)d);
    }

    internal static unsafe void bvo(std.pe* d) {
        bvt((std.pg*)d);
    }

    internal static unsafe void bvp(OnvifAudioSource* d) {
        bfe((std.cz*)d);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.pf* bvq(std.pf* d, std.pf* A_0) {
        // Assigns A_0 into d through bda and returns d, so calls can chain.
        bda((std._Iterator_base12*)d, (std._Iterator_base12*)A_0);
        return d;
    }

    internal static unsafe void bvr(std.pf* d) {
        bdc((std._Iterator_base12*)d);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.pg* bvs(std.pg* d, std.pg* A_0) {
        bda((std._Iterator_base12*)d, (std._Iterator_base12*)A_0);
        return d;
    }

    internal static unsafe void bvt(std.pg* d) {
        bdc((std._Iterator_base12*)d);
    }

    internal static unsafe e_QSR_RESULT bvu(OnvifSiteConfig* d, std.cz* dsUri, UserCredentials* userCredentials, TimePassCheckerRef* pCheckerRef) {
        // Forwards the site-config query unchanged to bwo.
        return bwo(d, dsUri, userCredentials, pCheckerRef);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bvx(OnvifServiceParam* p) {
        // bvx, bvz and bwb all call bvw with a first argument of 0, so they behave identically.
        return bvw(0, p);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bvz(OnvifServiceParam* p) {
        return bvw(0, p);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bwb(OnvifServiceParam* p) {
        return bvw(0, p);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bwe(OnvifServiceParam* p) {
        // bwe, bwg and bwi likewise all call bwd with 0.
        return bwd(0, p);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bwg(OnvifServiceParam* p) {
        return bwd(0, p);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bwi(OnvifServiceParam* p) {
        return bwd(0, p);
    }

    internal static unsafe void bwk(std.ph* d) {
        bve((std.oz*)d);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ph* bwl(std.ph* d, std.ph* A_0) {
        // Delegates the assignment to bwm and returns d.
        bwm((std.oz*)d, (std.oz*)A_0);
        return d;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.pa* bwn(std.pa* d, std.pa* A_0) {
        bda((std._Iterator_base12*)d, (std._Iterator_base12*)A_0);
        return d;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe OnvifVideoSource* btl(OnvifVideoSource* d, OnvifVideoSource* A_0) {
        // This overload takes a whole source and copies its first std.cz via bfd.
        bfd((std.cz*)d, (std.cz*)A_0);
        return d;
    }

    internal static System.Xml.XmlElement BuildXmlElem(string name, System.Xml.XmlDocument doc, System.Xml.XmlElement parent) {
        System.Xml.XmlElement d = null;

        // With no parent, the element becomes the document root. XmlDocument allows only one root,
        // so a second parentless call throws InvalidOperationException.
        d = doc.CreateElement(name);
        if (parent != null) {
            parent.AppendChild(d);
        } else {
            doc.AppendChild(d);
        }
        return d;
    }

    internal static unsafe DoubleRange* GetDoubleRangeFromNode(DoubleRange* d, System.Xml.XmlNode node) {
        System.Xml.XmlElement e = null;

        // A node that is not an XmlElement leaves e null, and the GetAttribute call below then
        // throws NullReferenceException.
        e = node as System.Xml.XmlElement;
        double p = 0d;
        double i = 0d;
        // TryParse uses current culture settings, and a missing or unparsable attribute leaves 0.
        // For example, min="-1" with max absent gives (-1,0). Both absent gives (0,0), which
        // passes bsy, unlike the default (1,0).
        double.TryParse(e.GetAttribute("min"), out p);
        double.TryParse(e.GetAttribute("max"), out i);
        bsw(d, p, i);
        DoubleRange* h = d;
        return h;
    }

    internal static unsafe void bwr(std.pi* d) {
        bws((std.pj*)d);
    }

    internal static unsafe void bws(std.pj* d) {
        // Releases the iterator base via bdc.
        bdc((std._Iterator_base12*)d);
    }

    internal static unsafe void bwu(PtzConfigSpaceInfo* d) {
        bfe((std.cz*)d);
    }

    internal static unsafe std.cz* bwv(std.cz* d, sbyte* _Ptr) {
        return bfq(d, _Ptr);
    }

    internal static unsafe void bww(std.cz* d) {
        // Runs bgm with 0 as its second argument.
        bgm(d, 0u);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bwx(std.cz* d) {
        int h;
        // True when the int at offset 20 is zero. bwy passes this same value as its length.
        if (*(int*)((nint)d + 20) == 0) {
            h = 1;
        } else {
            h = 0;
        }
        return h != 0;
    }

    internal static unsafe int bwy(std.cz* d, std.cz* _Right) {
        // Compares from position 0 over the length stored at offset 20 against _Right's data and
        // length from bfy and bfr.
        return bwy(d, 0u, (uint)(*(int*)((nint)d + 20)), bfy((std.fb*)_Right), bfr(_Right));
    }

    internal static unsafe uint bwz(std.mk* d) {
        // Subtraction binds tighter than the shift, so this is (end − begin) >> 2 for 4-byte
        // slots. For example, begin 0x1000 and end 0x100C give 3.
        return (uint)(*(int*)((nint)d + 8) - *(int*)((nint)d + 4) >> 2);
    }

    internal static unsafe uint bxh(std.pk* d) {
        // The byte span is divided by the 56-byte element size, so 112 bytes give 2 elements.
        return (uint)((*(int*)((nint)d + 8) - *(int*)((nint)d + 4)) / 56);
    }

    internal static unsafe void bxj(std.pk* d) {
        // First dlj, then bzh over [begin, end). Finally end is set to begin, so bxh reports 0
        // while the begin pointer stays.
        dlj((std._Container_base12*)d);
        bzh(d, *(int*)((nint)d + 4), *(int*)((nint)d + 8));
        *(int*)((nint)d + 8) = *(int*)((nint)d + 4);
    }

    internal static unsafe uint bxq(std.ox* d) {
        // The container at 192 holds 28-byte elements, so 84 bytes count as 3.
        return (uint)((*(int*)((nint)d + 8) - *(int*)((nint)d + 4)) / 28);
    }

    internal static unsafe void bxr(std.ox* d) {
        // Empties the container with the same dlj, range call and end reset as bxj.
        dlj((std._Container_base12*)d);
        bzw(d, *(int*)((nint)d + 4), *(int*)((nint)d + 8));
        *(int*)((nint)d + 8) = *(int*)((nint)d + 4);
    }

    internal static unsafe uint bxy(std.oy* d) {
        // The container at 208 also divides its span by 28.
        return (uint)((*(int*)((nint)d + 8) - *(int*)((nint)d + 4)) / 28);
    }

    internal static unsafe void bxz(std.oy* d) {
        dlj((std._Container_base12*)d);
        cal(d, *(int*)((nint)d + 4), *(int*)((nint)d + 8));
        *(int*)((nint)d + 8) = *(int*)((nint)d + 4);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool byf(std.pl* d) {
        int h;
        if (*(int*)((nint)d + 4) == *(int*)((nint)d + 8)) {
            h = 1;
        } else {
            h = 0;
        }
        return h != 0;
    }

    internal static unsafe void byi(std.pl* d) {
        // Empties the container at 228 the same way, using cba over the range.
        dlj((std._Container_base12*)d);
        cba(d, *(int*)((nint)d + 4), *(int*)((nint)d + 8));
        *(int*)((nint)d + 8) = *(int*)((nint)d + 4);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool byl(std.oz* d, std.oz* _Right) {
        // Calls cbm first, then treats the two as equal when their words at offset 8 match.
        cbm(d, _Right);
        int h;
        if (*(int*)((nint)d + 8) == *(int*)((nint)_Right + 8)) {
            h = 1;
        } else {
            h = 0;
        }
        return h != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bym(std.oz* d, std.oz* _Right) {
        // The negation of byl, so cbm still runs before the result is known.
        int h;
        if (!byl(d, _Right)) {
            h = 1;
        } else {
            h = 0;
        }
        return h != 0;
    }
}
