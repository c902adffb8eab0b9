/*
 * Provides helpers that read and write fields of monitor, site, recorder and rect objects at fixed
 * byte offsets, step iterators through linked node structures, and request and release node
 * blocks. Most methods are thin forwarding layers: a pointer is cast to another struct type and
 * passed one call further down, or returned unchanged, so a call such as nhj ends in nie after two
 * hops. Blocks are requested through nie and noo, which reject counts whose byte size would
 * overflow a 32-bit unsigned value, and are passed to delete in nhk and nnq. The CqsMonitor
 * helpers share a table of 65 int slots at offset 1108, which nkl, nkm and nko walk in index
 * order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Moves the node pointer held in the iterator e one step and returns e itself. There are three
    /// cases: if the current node's nav flag is nonzero, it jumps to the node stored at nay;
    /// otherwise, if the naw child has a zero flag, it goes to nba of that child; otherwise it
    /// climbs through nax links for as long as it is the naw child of its parent.
    /// </summary>
    internal static unsafe std.nc* nfv(std.nc* e)
    {
        std.nc* result;
        std.ns* current;
        // The first 8 bytes of e are skipped; the pointer being moved lives at offset 8 and is
        // updated in place, so the caller's iterator changes.
        std.ns** node = (std.ns**)((nint)e + 8);
        if (*nav(*node) != 0)
        {
            *node = *(std.ns**)nay(*node);
        }
        else if (*nav(*(std.ns**)naw(*node)) == 0)
        {
            *node = nba(*(std.ns**)naw(*node));
        }
        else
        {
            // Each pass reads the parent into current and stops when that parent's flag is nonzero
            // or the node is not the parent's naw child. For example, a node that is the naw child
            // of its parent, whose parent is in turn a naw child, climbs two levels.
            while (true)
            {
                current = *(std.ns**)nax(*node);
                if (*nav(current) != 0 || *node != *(std.ns**)naw(current))
                {
                    break;
                }
                *node = current;
            }
            // Every node reached by the climb had a zero flag, so this step moves to the parent at
            // which the climb stopped.
            if (*nav(*node) == 0)
            {
                *node = current;
            }
        }
        result = e;
        return result;
    }

    /// <summary>
    /// Applies the same stepping logic as nfv to std.ny nodes through nbt, nbu, nbv, nbw and nby,
    /// again updating the pointer at offset 8 of e and returning e.
    /// </summary>
    internal static unsafe std.ng* nfw(std.ng* e)
    {
        std.ng* result;
        std.ny* current;
        std.ny** node = (std.ny**)((nint)e + 8);
        if (*nbt(*node) != 0)
        {
            *node = *(std.ny**)nbw(*node);
        }
        else if (*nbt(*(std.ny**)nbu(*node)) == 0)
        {
            *node = nby(*(std.ny**)nbu(*node));
        }
        else
        {
            while (true)
            {
                current = *(std.ny**)nbv(*node);
                if (*nbt(current) != 0 || *node != *(std.ny**)nbu(current))
                {
                    break;
                }
                *node = current;
            }
            if (*nbt(*node) == 0)
            {
                *node = current;
            }
        }
        result = e;
        return result;
    }

    /// <summary>
    /// Runs nfz on m, which only passes it through ngb unchanged, and hands back m; e is not read.
    /// </summary>
    internal static unsafe std.oq* nfx(std.op* e, std.oq* m)
    {
        nfz(m);
        std.oq* result = m;
        return result;
    }

    /// <summary>
    /// The result is the fixed limit from ngc, reached through nga; no field of e is read.
    /// </summary>
    internal static unsafe uint nfy(std.oq* e)
    {
        uint result = nga((std.ot*)e);
        return result;
    }

    internal static unsafe std.oq* nfz(std.oq* e)
    {
        ngb((std.ot*)e);
        std.oq* result = e;
        return result;
    }

    internal static unsafe uint nga(std.ot* _Al)
    {
        uint result = ngc(_Al);
        return result;
    }

    internal static unsafe std.ot* ngb(std.ot* e)
    {
        std.ot* result = e;
        return result;
    }

    /// <summary>
    /// 38347922 is the largest count for which count * 112 still fits in a uint: 38347922 * 112 =
    /// 4294967264, below 4294967295. This matches the bound and element size checked in nie.
    /// </summary>
    internal static unsafe uint ngc(std.ot* e)
    {
        uint result = 38347922u;
        return result;
    }

    internal static unsafe uint* ngf(uint* _Arg)
    {
        uint* result = _Arg;
        return result;
    }

    /// <summary>
    /// Like ngf, ngh, ngk, ngl, ngm and ngq, returns its argument unchanged.
    /// </summary>
    internal static unsafe LorraVel.VirtualMatrix.DisplayMacroInfo** ngg(LorraVel.VirtualMatrix.DisplayMacroInfo** _Arg)
    {
        LorraVel.VirtualMatrix.DisplayMacroInfo** result = _Arg;
        return result;
    }

    internal static unsafe LorraVel.VirtualMatrix.TextMacroInfo** ngh(LorraVel.VirtualMatrix.TextMacroInfo** _Arg)
    {
        LorraVel.VirtualMatrix.TextMacroInfo** result = _Arg;
        return result;
    }

    internal static unsafe std.mb* ngk(std.mb* _Arg)
    {
        std.mb* result = _Arg;
        return result;
    }

    internal static unsafe bool* ngl(bool* _Arg)
    {
        bool* result = _Arg;
        return result;
    }

    internal static unsafe sbyte* ngm(sbyte* _Arg)
    {
        sbyte* result = _Arg;
        return result;
    }

    /// <summary>
    /// Forwards to nhs, which has an empty body, so the call has no effect; ngr, ngv and ngx reach
    /// empty bodies the same way.
    /// </summary>
    internal static unsafe void ngn(std.og* _Al, std.nj* _Ptr)
    {
        nhs(_Al, _Ptr);
    }

    internal static unsafe std.ma* ngq(std.ma* _Arg)
    {
        std.ma* result = _Arg;
        return result;
    }

    internal static unsafe void ngr(std.oh* _Al, std.nl* _Ptr)
    {
        nhv(_Al, _Ptr);
    }

    internal static unsafe LorraVel.VirtualMatrix.MacroCommandForRestart* ngs(LorraVel.VirtualMatrix.MacroCommandForRestart* _Arg)
    {
        LorraVel.VirtualMatrix.MacroCommandForRestart* result = _Arg;
        return result;
    }

    /// <summary>
    /// Returns e as is; the std.og argument is not read. ngw below does the same for std.oh.
    /// </summary>
    internal static unsafe std.gb* ngu(std.gb* e, std.og* A_0)
    {
        std.gb* result = e;
        return result;
    }

    internal static unsafe void ngv(std.og* _Al, std.ns** _Ptr)
    {
        nhy(_Al, _Ptr);
    }

    internal static unsafe std.gb* ngw(std.gb* e, std.oh* A_0)
    {
        std.gb* result = e;
        return result;
    }

    internal static unsafe void ngx(std.oh* _Al, std.ny** _Ptr)
    {
        nhz(_Al, _Ptr);
    }

    internal static unsafe std.ns** ngy(std.ns** _Arg)
    {
        std.ns** result = _Arg;
        return result;
    }

    /// <summary>
    /// Passes _V0 through the identity ngy before handing all three to nia; nhb does the same for
    /// std.ny through nha and nib.
    /// </summary>
    internal static unsafe void ngz(std.og* _Al, std.ns** _Ptr, std.ns** _V0)
    {
        nia(_Al, _Ptr, ngy(_V0));
    }

    internal static unsafe std.ny** nha(std.ny** _Arg)
    {
        std.ny** result = _Arg;
        return result;
    }

    internal static unsafe void nhb(std.oh* _Al, std.ny** _Ptr, std.ny** _V0)
    {
        nib(_Al, _Ptr, nha(_V0));
    }

    /// <summary>
    /// The cast to std.ot leads to nhk, which passes _Ptr to delete and ignores _Count.
    /// </summary>
    internal static unsafe void nhf(std.oq* e, std.oi* _Ptr, uint _Count)
    {
        nhk((std.ot*)e, _Ptr, _Count);
    }

    /// <summary>
    /// The payload starts 8 bytes into a 112-byte node from nie, so this returns the address of the
    /// MacroCommandForRestart inside the node rather than reading it.
    /// </summary>
    internal static unsafe LorraVel.VirtualMatrix.MacroCommandForRestart* nhg(std.oi* _Pnode)
    {
        LorraVel.VirtualMatrix.MacroCommandForRestart* result = (LorraVel.VirtualMatrix.MacroCommandForRestart*)((nint)_Pnode + 8);
        return result;
    }

    /// <summary>
    /// Both nhh and nhi end at constant functions (nho, nhp) that return 178956970 regardless of
    /// the object passed.
    /// </summary>
    internal static unsafe uint nhh(std.nu* e)
    {
        uint result = nhl((std.og*)e);
        return result;
    }

    internal static unsafe uint nhi(std.oa* e)
    {
        uint result = nhm((std.oh*)e);
        return result;
    }

    /// <summary>
    /// Follows the path nhj → nhn → nie, so a zero _Count gives null and an oversized one reaches
    /// tiz.
    /// </summary>
    internal static unsafe std.oi* nhj(std.oq* e, uint _Count)
    {
        std.oi* result = nhn((std.ot*)e, _Count);
        return result;
    }

    internal static unsafe void nhk(std.ot* e, std.oi* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe uint nhl(std.og* _Al)
    {
        uint result = nho(_Al);
        return result;
    }

    internal static unsafe uint nhm(std.oh* _Al)
    {
        uint result = nhp(_Al);
        return result;
    }

    internal static unsafe std.oi* nhn(std.ot* e, uint _Count)
    {
        std.oi* result = nie(_Count, null);
        return result;
    }

    internal static unsafe uint nho(std.og* e)
    {
        uint result = 178956970u;
        return result;
    }

    internal static unsafe uint nhp(std.oh* e)
    {
        uint result = 178956970u;
        return result;
    }

    /// <summary>
    /// Passes _Val through neg and hands it to nif, with e cast to std.np; the std._Nil argument is
    /// only a tag and is not read.
    /// </summary>
    internal static unsafe std.ns* nhq(std.ni* e, std._Nil __unnamed000, std.nj* _Val)
    {
        std.ns* result = nif((std.np*)e, neg(_Val));
        return result;
    }

    internal static unsafe std.mb* nhr(std.mb* _Arg)
    {
        std.mb* result = _Arg;
        return result;
    }

    /// <summary>
    /// Takes no action: the pointer is neither read nor passed on. nhv, nhy and nhz below are
    /// likewise empty.
    /// </summary>
    internal static unsafe void nhs(std.og* e, std.nj* _Ptr)
    {
    }

    /// <summary>
    /// Does the same as nhq for the std.nk and std.nl pair, using nen and nig.
    /// </summary>
    internal static unsafe std.ny* nht(std.nk* e, std._Nil __unnamed000, std.nl* _Val)
    {
        std.ny* result = nig((std.nq*)e, nen(_Val));
        return result;
    }

    internal static unsafe std.ma* nhu(std.ma* _Arg)
    {
        std.ma* result = _Arg;
        return result;
    }

    internal static unsafe void nhv(std.oh* e, std.nl* _Ptr)
    {
    }

    internal static unsafe LorraVel.VirtualMatrix.MacroCommandForRestart* nhw(LorraVel.VirtualMatrix.MacroCommandForRestart* _Val)
    {
        LorraVel.VirtualMatrix.MacroCommandForRestart* result = _Val;
        return result;
    }

    /// <summary>
    /// Forwards to nih, which forwards to niq; _V0 passes through the identity ngs at each hop.
    /// </summary>
    internal static unsafe void nhx(std.oq* e, LorraVel.VirtualMatrix.MacroCommandForRestart* _Ptr, LorraVel.VirtualMatrix.MacroCommandForRestart* _V0)
    {
        nih((std.ot*)e, _Ptr, ngs(_V0));
    }

    internal static unsafe void nhy(std.og* e, std.ns** _Ptr)
    {
    }

    internal static unsafe void nhz(std.oh* e, std.ny** _Ptr)
    {
    }

    internal static unsafe std.oi** nic(std.oi** _Val)
    {
        std.oi** result = _Val;
        return result;
    }

    internal static unsafe void nid(std.oq* e, std.oi** _Ptr, std.oi** _V0)
    {
        nij((std.ot*)e, _Ptr, nii(_V0));
    }

    internal static unsafe std.oi* nie(uint _Count, std.oi* __unnamed001)
    {
        void* result = (void*)0;
        if (_Count != 0)
        {
            // The bound keeps the multiplication from wrapping: 38347923 * 112 would exceed
            // 4294967295 and yield a small, wrong byte count.
            if (_Count <= 38347922u)
            {
                result = @new(_Count * 112u);
            }
            if (result == null)
            {
                tiz();
            }
        }
        std.oi* result2 = (std.oi*)result;
        return result2;
    }

    internal static unsafe void nih(std.ot* _Al, LorraVel.VirtualMatrix.MacroCommandForRestart* _Ptr, LorraVel.VirtualMatrix.MacroCommandForRestart* _V0)
    {
        niq(_Al, _Ptr, ngs(_V0));
    }

    internal static unsafe std.oi** nii(std.oi** _Arg)
    {
        std.oi** result = _Arg;
        return result;
    }

    internal static unsafe void nij(std.ot* _Al, std.oi** _Ptr, std.oi** _V0)
    {
        nir(_Al, _Ptr, nii(_V0));
    }

    /// <summary>
    /// Follows the path nio → nis → niu, with _V0 passed through neg at each hop; nip does the same
    /// for std.nl with nen.
    /// </summary>
    internal static unsafe void nio(std.nu* e, std.nj* _Ptr, std.nj* _V0)
    {
        nis((std.og*)e, _Ptr, neg(_V0));
    }

    internal static unsafe void nip(std.oa* e, std.nl* _Ptr, std.nl* _V0)
    {
        nit((std.oh*)e, _Ptr, nen(_V0));
    }

    internal static unsafe void nis(std.og* _Al, std.nj* _Ptr, std.nj* _V0)
    {
        niu(_Al, _Ptr, neg(_V0));
    }

    internal static unsafe void nit(std.oh* _Al, std.nl* _Ptr, std.nl* _V0)
    {
        niv(_Al, _Ptr, nen(_V0));
    }

    /// <summary>
    /// Copies two 32-bit fields from _Right into e, at offset 0 and offset 4, and returns e; the
    /// third argument is not read. The second field is reached through a DisplayMacroInfo** but
    /// copied as an int, so it is treated as a 4-byte value.
    /// </summary>
    internal static unsafe std.nj* niw(std.nj* e, std.nj* _Right, void** __unnamed001)
    {
        *(int*)e = *(int*)niy((uint*)_Right);
        *(int*)((nint)e + 4) = *(int*)niz((LorraVel.VirtualMatrix.DisplayMacroInfo**)((nint)_Right + 4));
        return e;
    }

    /// <summary>
    /// Performs the same two-field copy as niw, with the offset-4 field typed as TextMacroInfo**.
    /// </summary>
    internal static unsafe std.nl* nix(std.nl* e, std.nl* _Right, void** __unnamed001)
    {
        *(int*)e = *(int*)niy((uint*)_Right);
        *(int*)((nint)e + 4) = *(int*)nja((LorraVel.VirtualMatrix.TextMacroInfo**)((nint)_Right + 4));
        return e;
    }

    internal static unsafe uint* niy(uint* _Arg)
    {
        uint* result = _Arg;
        return result;
    }

    internal static unsafe LorraVel.VirtualMatrix.DisplayMacroInfo** niz(LorraVel.VirtualMatrix.DisplayMacroInfo** _Arg)
    {
        LorraVel.VirtualMatrix.DisplayMacroInfo** result = _Arg;
        return result;
    }

    internal static unsafe LorraVel.VirtualMatrix.TextMacroInfo** nja(LorraVel.VirtualMatrix.TextMacroInfo** _Arg)
    {
        LorraVel.VirtualMatrix.TextMacroInfo** result = _Arg;
        return result;
    }

    /// <summary>
    /// Reads the pointer stored 52160 bytes into the recorder object.
    /// </summary>
    internal static unsafe s_DebugStream* njp(LorraVel.VirtualMatrix.CqsRecorder* e)
    {
        s_DebugStream* result = *(s_DebugStream**)((nint)e + 52160);
        return result;
    }

    /// <summary>
    /// The status is the int at offset 24 of the site.
    /// </summary>
    internal static unsafe CqSite.Status njq(CqSite* e)
    {
        CqSite.Status result = (CqSite.Status)(*(int*)((nint)e + 24));
        return result;
    }

    internal static unsafe s_QS_LinkToSite* njr(CqSite* e)
    {
        s_QS_LinkToSite* result = *(s_QS_LinkToSite**)((nint)e + 776);
        return result;
    }

    /// <summary>
    /// The CqSite sits 16 bytes into a CqxMonitor, so this reads the link at 16 + 776 = 792 bytes
    /// from the monitor's start.
    /// </summary>
    internal static unsafe s_QS_LinkToSite* njs(CqxMonitor* e)
    {
        s_QS_LinkToSite* result = njr((CqSite*)((nint)e + 16));
        return result;
    }

    internal static unsafe CqxMonitor.ActivateState njt(CqxMonitor* e)
    {
        CqxMonitor.ActivateState result = (CqxMonitor.ActivateState)(*(int*)((nint)e + 1092));
        return result;
    }

    /// <summary>
    /// These status-result handlers, nju through nkd, have empty bodies: the result code and info
    /// pointers are not read.
    /// </summary>
    internal static unsafe void nju(CqGettingStatus* e, e_CQ_RESULT result, s_QS_MoreInfoRecordingStatus* pMoreInfoRecordingStatus)
    {
    }

    internal static unsafe void njv(CqGettingStatus* e, e_CQ_RESULT result, s_QS_MoreInfoSiteStatus* pMoreInfoSiteStatus)
    {
    }

    internal static unsafe void njw(CqGettingStatus* e, e_CQ_RESULT result, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfoDeviceStatus)
    {
    }

    internal static unsafe void njx(CqGettingStatus* e, e_CQ_RESULT result, s_QS_MoreInfoClusterStatus* pMoreInfo)
    {
    }

    internal static unsafe void njy(CqGettingStatus* e, e_CQ_RESULT result, s_QS_MoreInfoClusterCollectionStatus* pMoreInfo)
    {
    }

    internal static unsafe void njz(CqGettingStatus* e, e_CQ_RESULT result, s_QS_MoreInfoControlStatus* pMoreInfoControlStatus)
    {
    }

    internal static unsafe void nka(CqGettingStatus* e, e_CQ_RESULT result, s_QS_MoreInfoAlarmStatus* pMoreInfo)
    {
    }

    internal static unsafe void nkb(CqGettingStatus* e, e_CQ_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfoSchedulerStatus)
    {
    }

    internal static unsafe void nkc(CqGettingStatus* e, e_CQ_RESULT result, s_QS_MoreInfoSwitcherStatus* pMoreInfoSwitcherStatus)
    {
    }

    internal static unsafe void nkd(CqGettingStatus* e, e_CQ_RESULT result, s_QS_MoreInfoThirdPartyStatus* pMoreInfoThirdPartyStatus)
    {
    }

    /// <summary>
    /// Reads the context value at offset 2172; nlw uses it as nObjectContext.
    /// </summary>
    internal static unsafe uint nke(LorraVel.VirtualMatrix.CqsMonitor* e)
    {
        uint result = (uint)(*(int*)((nint)e + 2172));
        return result;
    }

    /// <summary>
    /// Writes the status as an int at offset 4 of the rect.
    /// </summary>
    internal static unsafe void nkf(CqRect* e, CqRect.Status s)
    {
        *(int*)((nint)e + 4) = (int)s;
    }

    /// <summary>
    /// nki and nkj both act on the sub-object 16 bytes into the State, through nly and nma
    /// respectively; nki returns e.
    /// </summary>
    internal static unsafe LorraVel.VirtualMatrix.CqsMonitor.State* nki(LorraVel.VirtualMatrix.CqsMonitor.State* e)
    {
        nly((std.pt*)((nint)e + 16));
        return e;
    }

    internal static unsafe void nkj(LorraVel.VirtualMatrix.CqsMonitor.State* e)
    {
        nma((std.pt*)((nint)e + 16));
    }

    /// <summary>
    /// Applies the device address first to the monitor itself through qbu, then to each of the 65
    /// int slots through qdm, in index order.
    /// </summary>
    internal static unsafe void nkl(LorraVel.VirtualMatrix.CqsMonitor* e, s_QS_DeviceAddress* pDevAddr)
    {
        qbu((CqxMonitor*)e, pDevAddr);
        int num = 0;
        while (num < 65)
        {
            // Slot i lives at 1108 + i * 4, so slot 0 is at offset 1108 and slot 64, the last, is
            // at 1364.
            qdm(*(int*)((nint)e + 1108 + num * 4), pDevAddr);
            num++;
        }
    }

    /// <summary>
    /// Follows the same two-stage pattern as nkl: qbv on the monitor, then ohq with the same
    /// settings for each of the 65 slots.
    /// </summary>
    internal static unsafe void nkm(LorraVel.VirtualMatrix.CqsMonitor* e, s_QS_MonitorTextSettings* settings)
    {
        qbv((CqxMonitor*)e, settings);
        int num = 0;
        while (num < 65)
        {
            ohq(*(int*)((nint)e + 1108 + num * 4), settings);
            num++;
        }
    }

    /// <summary>
    /// Returns false when the site status (the int at 16 + 24 = 40 bytes into the monitor) is zero.
    /// Otherwise it returns true if oit reports true for any of the 65 slots, and false if none
    /// does. The U1 marshalling makes the bool a single byte for native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool nko(LorraVel.VirtualMatrix.CqsMonitor* e)
    {
        bool result;
        if (njq((CqSite*)((nint)e + 16)) == 0)
        {
            result = false;
        }
        else
        {
            int num = 0;
            // The scan stops at the first slot for which oit returns true, so num reaches 65 only
            // when every slot was checked and none matched.
            while (num < 65 && !oit(*(int*)((nint)e + 1108 + num * 4)))
            {
                num++;
            }
            if (num == 65)
            {
                result = false;
            }
            else
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// nkp and nkq read neighbouring ints, at offsets 2196 and 2192.
    /// </summary>
    internal static unsafe LorraVel.VirtualMatrix.CqsMonitor.ChangingModeState nkp(LorraVel.VirtualMatrix.CqsMonitor* e)
    {
        LorraVel.VirtualMatrix.CqsMonitor.ChangingModeState result = (LorraVel.VirtualMatrix.CqsMonitor.ChangingModeState)(*(int*)((nint)e + 2196));
        return result;
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsMonitor.ChangingModeState nkq(LorraVel.VirtualMatrix.CqsMonitor* e)
    {
        LorraVel.VirtualMatrix.CqsMonitor.ChangingModeState result = (LorraVel.VirtualMatrix.CqsMonitor.ChangingModeState)(*(int*)((nint)e + 2192));
        return result;
    }

    /// <summary>
    /// Reads a uint from a table starting at offset 1628, indexed by the enum value: eRect 2 reads
    /// offset 1636. The enum value is not range-checked, so it must name an existing slot.
    /// </summary>
    internal static unsafe uint nkt(LorraVel.VirtualMatrix.CqsMonitor* e, e_QS_MonitorRect eRect)
    {
        uint result = (uint)(*(int*)((nint)e + 1628 + (int)eRect * 4));
        return result;
    }

    /// <summary>
    /// Copies A_0 into e member by member: ints at offsets 0, 4, 8 and 12, the sub-object at 16
    /// through nmb, then ints at 28 and 32.
    /// </summary>
    internal static unsafe LorraVel.VirtualMatrix.CqsMonitor.State* nlf(LorraVel.VirtualMatrix.CqsMonitor.State* e, LorraVel.VirtualMatrix.CqsMonitor.State* A_0)
    {
        *(int*)e = *(int*)A_0;
        *(int*)((nint)e + 4) = *(int*)((nint)A_0 + 4);
        *(int*)((nint)e + 8) = *(int*)((nint)A_0 + 8);
        *(int*)((nint)e + 12) = *(int*)((nint)A_0 + 12);
        // Bytes 16 through 27 are left to nmb, which is why the plain int copies resume at offset
        // 28.
        nmb((std.pt*)((nint)e + 16), (std.pt*)((nint)A_0 + 16));
        *(int*)((nint)e + 28) = *(int*)((nint)A_0 + 28);
        *(int*)((nint)e + 32) = *(int*)((nint)A_0 + 32);
        LorraVel.VirtualMatrix.CqsMonitor.State* result = e;
        return result;
    }

    /// <summary>
    /// Each layer casts the same pointer to the next type and forwards it, along the path nlg → nlh
    /// → nli → nlj → mkh.
    /// </summary>
    internal static unsafe void nlg(std.pp* e)
    {
        nlh((std.pq*)e);
    }

    internal static unsafe void nlh(std.pq* e)
    {
        nli((std.pr*)e);
    }

    internal static unsafe void nli(std.pr* e)
    {
        nlj((std.ps*)e);
    }

    internal static unsafe void nlj(std.ps* e)
    {
        mkh((std._Iterator_base12*)e);
    }

    /// <summary>
    /// Builds a new managed result object on each call from the native monitor: its address, the
    /// context at offset 2172 read by nke, the request number at offset 2184, and the given result
    /// code.
    /// </summary>
    internal static unsafe LorraVel.VirtualMatrix.CqsInnerResult nlw(LorraVel.VirtualMatrix.CqsMonitor* e, LorraVel.ManagedUtil.MQS_RESULT result)
    {
        LorraVel.VirtualMatrix.CqsInnerResult cqsInnerResult = null;
        cqsInnerResult = new LorraVel.VirtualMatrix.CqsInnerResult();
        System.IntPtr pNativePointer = (System.IntPtr)e;
        cqsInnerResult.pNativePointer = pNativePointer;
        cqsInnerResult.nObjectContext = nke(e);
        cqsInnerResult.nHandledRequest = (uint)(*(int*)((nint)e + 2184));
        cqsInnerResult.eReturnValue = result;
        LorraVel.VirtualMatrix.CqsInnerResult result2 = cqsInnerResult;
        return result2;
    }

    /// <summary>
    /// Empties a list whose head node pointer sits at offset 4 and whose count sits at offset 8.
    /// The head's two links, at offsets 0 and 4, are first pointed back at the head and the count
    /// is zeroed, so the list already reads as empty. The detached nodes are then walked through
    /// their offset-0 links and passed to nmr one by one.
    /// </summary>
    internal static unsafe void nmf(std.pt* e)
    {
        tiq((std._Container_base12*)e);
        // current is taken before the head is reset, because afterwards the head no longer leads
        // to the old nodes.
        std.px* current = *nmx(*(std.px**)((nint)e + 4));
        *nmx(*(std.px**)((nint)e + 4)) = *(std.px**)((nint)e + 4);
        *nmy(*(std.px**)((nint)e + 4)) = *(std.px**)((nint)e + 4);
        *(int*)((nint)e + 8) = 0;
        // The walk ends when it comes back to the head, so the chain must close through the head.
        // An already empty list, whose head links to itself, skips the loop.
        while (current != *(std.px**)((nint)e + 4))
        {
            // next is read before nmr receives current, so the loop never reads a node after
            // handing it to nmr.
            std.px* next = *nmx(current);
            nmr((std.pu*)e, current);
            current = next;
        }
    }

    internal static unsafe LorraVel.VirtualMatrix.lq** nmh(std.pp* e)
    {
        LorraVel.VirtualMatrix.lq** result = nna((std.pq*)e);
        return result;
    }

    internal static unsafe std.pp* nmi(std.pp* e)
    {
        nnb((std.pq*)e);
        std.pp* result = e;
        return result;
    }

    /// <summary>
    /// Returns true exactly when nnc returns false; nog below does the same with nps.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool nmj(std.pq* e, std.pq* _Right)
    {
        int num;
        if (nnc(e, _Right))
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        bool result = (uint)num != 0;
        return result;
    }

    internal static unsafe void nmk(std.pu* e)
    {
        nmt((std.py*)e);
    }

    [SpecialName]
    internal static unsafe std.pq* nml(std.pq* e, std.pq* A_0)
    {
        nmm((std.pr*)e, (std.pr*)A_0);
        std.pq* result = e;
        return result;
    }

    [SpecialName]
    internal static unsafe std.ps* nmn(std.ps* e, std.ps* A_0)
    {
        mkf((std._Iterator_base12*)e, (std._Iterator_base12*)A_0);
        std.ps* result = e;
        return result;
    }

    /// <summary>
    /// Fills m with an iterator on the head node at offset 4 of e, with e passed as its container.
    /// </summary>
    internal static unsafe std.pv* nmo(std.pt* e, std.pv* m)
    {
        nnl(m, *(std.px**)((nint)e + 4), (std.qb*)e);
        std.pv* result = m;
        return result;
    }

    internal static unsafe void nmp(std.pt* e)
    {
        nmf(e);
    }

    internal static unsafe std.pu* nmq(std.pu* e, std.pw* _Al)
    {
        nne((std.py*)e, _Al);
        std.pu* result = e;
        return result;
    }

    internal static unsafe std.pw* nms(std.pw* e)
    {
        std.pw* result = e;
        return result;
    }

    internal static unsafe void nmu(std.py* e, std.pz* A_0)
    {
    }

    internal static unsafe std.pz* nmv(std.py* e, std.pz* m)
    {
        nnh(m);
        std.pz* result = m;
        return result;
    }

    /// <summary>
    /// Nodes are used with a link at offset 0 (nmx), a link at offset 4 (nmy) and the payload
    /// pointer at offset 8 (nnk). With 4-byte pointers that makes the 12 bytes per node that noo
    /// requests.
    /// </summary>
    internal static unsafe std.px** nmx(std.px* _Pnode)
    {
        std.px** result = (std.px**)_Pnode;
        return result;
    }

    internal static unsafe std.px** nmy(std.px* _Pnode)
    {
        std.px** result = (std.px**)((nint)_Pnode + 4);
        return result;
    }

    internal static unsafe std.pp* nmz(std.pp* e, std.px* _Pnode, std.qb* _Plist)
    {
        nml((std.pq*)e, _Pnode, _Plist);
        std.pp* result = e;
        return result;
    }

    internal static unsafe void nnd(std.qb* e)
    {
        tip((std._Container_base12*)e);
    }

    internal static unsafe std.pz* nnh(std.pz* e)
    {
        nnp((std.qc*)e);
        std.pz* result = e;
        return result;
    }

    internal static unsafe std.pz* nnh(std.pz* e, std.qc* _Right)
    {
        nnp((std.qc*)e, _Right);
        std.pz* result = e;
        return result;
    }

    internal static unsafe void nni(std.pz* e, std.px* _Ptr, uint _Count)
    {
        nnq((std.qc*)e, _Ptr, _Count);
    }

    /// <summary>
    /// nno swaps the order back and calls nnp(e, _Al), which returns e unchanged; _Al is not read.
    /// </summary>
    internal static unsafe std.qc* nnj(std.qc* e, std.qc* _Al)
    {
        nno(_Al, e);
        std.qc* result = e;
        return result;
    }

    internal static unsafe LorraVel.VirtualMatrix.lq** nnk(std.px* _Pnode)
    {
        LorraVel.VirtualMatrix.lq** result = (LorraVel.VirtualMatrix.lq**)((nint)_Pnode + 8);
        return result;
    }

    internal static unsafe std.pq* nml(std.pq* e, std.px* _Pnode, std.qb* _Plist)
    {
        nmm((std.pr*)e, _Pnode, _Plist);
        std.pq* result = e;
        return result;
    }

    internal static unsafe std.pv* nnl(std.pv* e, std.px* _Pnode, std.qb* _Plist)
    {
        nns((std.pm*)e, _Pnode, _Plist);
        std.pv* result = e;
        return result;
    }

    /// <summary>
    /// Passes a zero count and a null pointer to nnt.
    /// </summary>
    internal static unsafe std.px* nnn(std.py* e)
    {
        std.px* result = nnt(e, 0u, (uint*)0);
        return result;
    }

    internal static unsafe std.qc* nno(std.qc* e, std.qc* m)
    {
        nnp(m, e);
        std.qc* result = m;
        return result;
    }

    internal static unsafe std.qc* nnp(std.qc* e)
    {
        std.qc* result = e;
        return result;
    }

    [SpecialName]
    internal static unsafe std.qc* nnp(std.qc* e, std.qc* A_0)
    {
        std.qc* result = e;
        return result;
    }

    /// <summary>
    /// Passes _Ptr to delete; the count is ignored.
    /// </summary>
    internal static unsafe void nnq(std.qc* e, std.px* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Stores the node pointer in the first field of the iterator, then passes the list to mqf.
    /// </summary>
    internal static unsafe std.pm* nns(std.pm* e, std.px* _Pnode, std.qb* _Plist)
    {
        *(std.px**)e = _Pnode;
        mqf((std._Iterator_base0*)e, _Plist);
        std.pm* result = e;
        return result;
    }

    internal static unsafe std.ps* nmn(std.ps* e)
    {
        mkf((std._Iterator_base12*)e);
        std.ps* result = e;
        return result;
    }

    internal static unsafe std.px* nnu(std.pz* e, uint _Count)
    {
        std.px* result = nnv((std.qc*)e, _Count);
        return result;
    }

    internal static unsafe std.px* nnv(std.qc* e, uint _Count)
    {
        std.px* result = noo(_Count, (std.px*)0);
        return result;
    }

    internal static unsafe std.pw* noc(std.pw* e, std.qc* A_0)
    {
        std.pw* result = e;
        return result;
    }

    internal static unsafe LorraVel.VirtualMatrix.lq** noe(LorraVel.VirtualMatrix.lq** _Arg)
    {
        LorraVel.VirtualMatrix.lq** result = _Arg;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool nog(std.pz* _Left, std.pz* _Right)
    {
        int num;
        if (nps(_Left, _Right))
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        bool result = (uint)num != 0;
        return result;
    }

    internal static unsafe std.px** noj(std.px** _Val)
    {
        std.px** result = _Val;
        return result;
    }

    internal static unsafe void nok(std.pz* e, std.px** _Ptr)
    {
        npv((std.qc*)e, _Ptr);
    }

    internal static unsafe LorraVel.VirtualMatrix.lq** nol(LorraVel.VirtualMatrix.lq** _Val)
    {
        LorraVel.VirtualMatrix.lq** result = _Val;
        return result;
    }

    internal static unsafe void nom(std.pz* e, LorraVel.VirtualMatrix.lq** _Ptr)
    {
        npw((std.qc*)e, _Ptr);
    }

    internal static unsafe void non(std.pz* e, std.px** _Ptr, std.px** _V0)
    {
        npy((std.qc*)e, _Ptr, npx(_V0));
    }

    internal static unsafe std.px* noo(uint _Count, std.px* __unnamed001)
    {
        void* result = (void*)0;
        if (_Count != 0)
        {
            if (_Count <= 357913941u)
            {
                result = @new(_Count * 12u);
            }
            if (result == null)
            {
                tiz();
            }
        }
        std.px* result2 = (std.px*)result;
        return result2;
    }

    /// <summary>
    /// Runs noy on e, then passes e to delete only when bit 0 of A_0 is set: A_0 = 1 or 3 deletes,
    /// 0 or 2 does not. The same address is returned either way, so after a deleting call it must
    /// not be used as an object.
    /// </summary>
    internal static unsafe void* nos(LorraVel.VirtualMatrix.pa* e, uint A_0)
    {
        noy(e);
        void* result;
        if ((A_0 & 1) != 0)
        {
            delete(e);
            result = e;
        }
        else
        {
            result = e;
        }
        return result;
    }

    /// <summary>
    /// Follows the same pattern as nos, running noz before the optional delete.
    /// </summary>
    internal static unsafe void* nou(LorraVel.VirtualMatrix.lq* e, uint A_0)
    {
        noz(e);
        void* result;
        if ((A_0 & 1) != 0)
        {
            delete(e);
            result = e;
        }
        else
        {
            result = e;
        }
        return result;
    }

    [SpecialName]
    internal static unsafe std.pp* nmz(std.pp* e, std.pp* A_0)
    {
        nml((std.pq*)e, (std.pq*)A_0);
        std.pp* result = e;
        return result;
    }

    internal static unsafe std.pp* npa(std.pp* e)
    {
        nph((std.pq*)e);
        std.pp* result = e;
        return result;
    }

    /// <summary>
    /// Points m at the node stored at offset 8 of e, with the container taken from e's iterator
    /// base through mqg.
    /// </summary>
    internal static unsafe std.pm* npb(std.pq* e, std.pm* m)
    {
        nns(m, *(std.px**)((nint)e + 8), (std.qb*)mqg((std._Iterator_base12*)e));
        std.pm* result = m;
        return result;
    }

    internal static unsafe std.px* npc(std.pm* e)
    {
        std.px* result = *(std.px**)e;
        return result;
    }

    internal static unsafe std.pq* npd(std.pq* e, std.pq* A_0)
    {
        npe((std.pr*)e, (std.pr*)A_0);
        std.pq* result = e;
        return result;
    }

    /// <summary>
    /// Copies the base part through npf, then the node pointer at offset 8.
    /// </summary>
    internal static unsafe std.pr* npe(std.pr* e, std.pr* A_0)
    {
        npf((std.ps*)e, (std.ps*)A_0);
        *(int*)((nint)e + 8) = *(int*)((nint)A_0 + 8);
        std.pr* result = e;
        return result;
    }

    internal static unsafe std.ps* npf(std.ps* e, std.ps* A_0)
    {
        mkg((std._Iterator_base12*)e, (std._Iterator_base12*)A_0);
        std.ps* result = e;
        return result;
    }

    internal static unsafe uint npj(std.pz* e)
    {
        uint result = npl((std.qc*)e);
        return result;
    }

    internal static unsafe std.px* npk(std.pr* e)
    {
        std.px* result = *(std.px**)((nint)e + 8);
        return result;
    }

    internal static unsafe uint npl(std.qc* _Al)
    {
        uint result = npm(_Al);
        return result;
    }

    /// <summary>
    /// Returns the same bound that noo checks for 12-byte nodes; npj reaches it through npl.
    /// </summary>
    internal static unsafe uint npm(std.qc* e)
    {
        uint result = 357913941u;
        return result;
    }

    internal static unsafe LorraVel.VirtualMatrix.lq** npt(LorraVel.VirtualMatrix.lq** _Arg)
    {
        LorraVel.VirtualMatrix.lq** result = _Arg;
        return result;
    }

    internal static unsafe void npv(std.qc* _Al, std.px** _Ptr)
    {
        nqf(_Al, _Ptr);
    }

    internal static unsafe void npw(std.qc* _Al, LorraVel.VirtualMatrix.lq** _Ptr)
    {
        nqg(_Al, _Ptr);
    }

    internal static unsafe std.px** npx(std.px** _Arg)
    {
        std.px** result = _Arg;
        return result;
    }

    internal static unsafe void npy(std.qc* _Al, std.px** _Ptr, std.px** _V0)
    {
        nqh(_Al, _Ptr, npx(_V0));
    }

    /// <summary>
    /// Moves the iterator to the node held in the offset-4 link of its current node and returns the
    /// iterator; the head node is not checked for.
    /// </summary>
    internal static unsafe std.pm* nqa(std.pm* e)
    {
        *(std.px**)e = *nmy(*(std.px**)e);
        std.pm* result = e;
        return result;
    }

    internal static unsafe void nqc(std.pz* e, LorraVel.VirtualMatrix.lq** _Ptr, LorraVel.VirtualMatrix.lq** _V0)
    {
        nqj((std.qc*)e, _Ptr, noe(_V0));
    }

    /// <summary>
    /// Returns true for any pair; the arguments are not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool nqd(std.qc* A_0, std.qc* A_1)
    {
        bool result = true;
        return result;
    }

    internal static unsafe void nqe(std.pz* e, LorraVel.VirtualMatrix.lq** _Ptr, LorraVel.VirtualMatrix.lq** _V0)
    {
        nqk((std.qc*)e, _Ptr, npt(_V0));
    }

    internal static unsafe void nqf(std.qc* e, std.px** _Ptr)
    {
    }

    internal static unsafe void nqg(std.qc* e, LorraVel.VirtualMatrix.lq** _Ptr)
    {
    }

    internal static unsafe void nqj(std.qc* _Al, LorraVel.VirtualMatrix.lq** _Ptr, LorraVel.VirtualMatrix.lq** _V0)
    {
        nql(_Al, _Ptr, noe(_V0));
    }

    internal static unsafe void nqk(std.qc* _Al, LorraVel.VirtualMatrix.lq** _Ptr, LorraVel.VirtualMatrix.lq** _V0)
    {
        nqm(_Al, _Ptr, npt(_V0));
    }

    /// <summary>
    /// The status is the int at offset 44 of the rect.
    /// </summary>
    internal static unsafe LorraVel.VirtualMatrix.CqsRect.Status nqs(LorraVel.VirtualMatrix.CqsRect* e)
    {
        LorraVel.VirtualMatrix.CqsRect.Status result = (LorraVel.VirtualMatrix.CqsRect.Status)(*(int*)((nint)e + 44));
        return result;
    }
}
