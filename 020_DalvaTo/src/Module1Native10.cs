/*
 * Connects native-layout objects, reached through raw pointers and fixed byte offsets, to managed
 * listener objects and a few native containers. A listener is kept reachable through a GCHandle
 * whose value is stored as a 32-bit integer in the first four bytes of a slot. One function fills
 * the slot, another frees the handle and zeroes the slot, and a third recovers the Target, so a
 * slot must be filled before any callback reads it. Reply and event callbacks on the CqiPtz,
 * CqiRecorder, CqiSite, ArchiverListenerDelegator and CqiCluster objects find their slot at a
 * fixed offset, resolve the listener and forward the call. The remaining functions are field
 * accessors at fixed offsets, ANSI string and raw buffer holders, and iterator and string helpers,
 * chiefly an in-place range replace.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;

namespace DalvaTo
{
    internal static unsafe partial class Module1
    {
        internal static void mmn(CqxPtz* c, e_CQ_RESULT eResult)
        {
        }

        internal static void mmo(CqxPtz* c, e_CQ_RESULT eResult)
        {
        }

        /// <summary>
        /// Each of the four CqiPtz reply handlers reads the listener slot 1120 bytes into the
        /// object through mna and forwards the result to the matching IPtzListener method. The slot
        /// must hold a handle set by mmy and not yet freed by mmz.
        /// </summary>
        internal static void mms(CqxiPtz* c, e_CQ_RESULT eResult)
        {
            mna((lj*)((nint)c + 1120)).OnActivatePtzReply(eResult);
        }

        internal static void mmt(CqxiPtz* c, e_CQ_RESULT eResult)
        {
            mna((lj*)((nint)c + 1120)).OnDeactivatePtzReply(eResult);
        }

        internal static void mmu(CqxiPtz* c, e_CQ_RESULT eResult)
        {
            mna((lj*)((nint)c + 1120)).OnStartPtzActionReply(eResult);
        }

        /// <summary>
        /// pMoreInfo is handed on as the same native pointer, so the listener reads the caller's
        /// structure directly.
        /// </summary>
        internal static void mmv(CqxiPtz* c, e_CQ_RESULT eResult, s_QS_MoreInfoGetPtzInformation* pMoreInfo)
        {
            mna((lj*)((nint)c + 1120)).OnGetPtzInformationReply(eResult, pMoreInfo);
        }

        /// <summary>
        /// Frees the handle whose value sits in the first four bytes of c, then zeroes those bytes
        /// so the slot no longer names a released handle.
        /// </summary>
        internal static void mmx(li* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            handle.Free();
            *(int*)c = 0;
        }

        /// <summary>
        /// Allocates a normal GCHandle for t, which keeps the listener reachable while native
        /// memory holds only an integer. The handle's value is cast to int and stored in the first
        /// word of c. Returning c lets the call serve as an initializer.
        /// </summary>
        internal static lj* mmy(lj* c, CqxiPtz.IPtzListener t)
        {
            var handle = (System.Runtime.InteropServices.GCHandle)System.Runtime.InteropServices.GCHandle.Alloc(t);
            *(int*)c = (int)((System.IntPtr)handle).ToPointer();
            return c;
        }

        /// <summary>
        /// Counterpart of mmy for the same slot: frees the handle and clears the word. Each mmy
        /// should be matched by exactly one call.
        /// </summary>
        internal static void mmz(lj* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            handle.Free();
            *(int*)c = 0;
        }

        /// <summary>
        /// Rebuilds the GCHandle from the stored integer and casts its Target to IPtzListener. The
        /// handle is not freed, so every callback can call this again.
        /// </summary>
        internal static CqxiPtz.IPtzListener mna(lj* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            CqxiPtz.IPtzListener ret = (CqxiPtz.IPtzListener)handle.Target;
            return ret;
        }

        /// <summary>
        /// Sets both 32-bit words, at offsets 0 and 4, to zero and returns the same pointer.
        /// </summary>
        internal static std._Iterator_base12* lvr(std._Iterator_base12* c)
        {
            *(int*)c = 0;
            *(int*)((nint)c + 4) = 0;
            return c;
        }

        /// <summary>
        /// Reads the 32-bit value stored 51312 bytes in and returns it as a pointer; the structure
        /// itself is not copied.
        /// </summary>
        internal static s_QS_MoreInfoInitialize* mnp(CqRecorder* c)
        {
            s_QS_MoreInfoInitialize* result = (s_QS_MoreInfoInitialize*)*(int*)((nint)c + 51312);
            return result;
        }

        /// <summary>
        /// Returns the address 51604 bytes into the recorder only when the flag byte at 51274 is
        /// nonzero. Otherwise it returns null, so callers must check before using the entity.
        /// </summary>
        internal static s_DebugEntity* mnq(CqRecorder* c)
        {
            nint num = (nint)c + 51604;
            s_DebugEntity* result = (s_DebugEntity*)(*(byte*)((nint)c + 51274) != 0 ? num : 0);
            return result;
        }

        internal static int mnr(CqRecorder* c, uint nMsgID, sbyte* lpszBuf, int nBufSize)
        {
            return 0;
        }

        internal static void mpa(CqRecorder* c, e_CQ_RESULT result)
        {
        }

        /// <summary>
        /// These recorder handlers all resolve the listener in the slot 51632 bytes into the object
        /// through mpu, then call one IRecorderListener method.
        /// </summary>
        internal static void mpd(CqiRecorder* c, e_QS_RESULT res)
        {
            mpu((ls*)((nint)c + 51632)).OnInitializeReply(res);
        }

        internal static void mpe(CqiRecorder* c, e_QS_RESULT res)
        {
            mpu((ls*)((nint)c + 51632)).OnTerminateReply(res);
        }

        /// <summary>
        /// Only pMoreInfo reaches the listener; Result is not forwarded.
        /// </summary>
        internal static void mpf(CqiRecorder* c, e_QS_RESULT Result, s_QS_MoreInfoAlarm* pMoreInfo)
        {
            mpu((ls*)((nint)c + 51632)).OnNewAlarmEvent(pMoreInfo);
        }

        internal static void mpg(CqiRecorder* c, e_QS_RESULT res, s_QS_MoreInfoNucleusStateChanged* pmi)
        {
            mpu((ls*)((nint)c + 51632)).OnNucleusStateChangedEvent(pmi);
        }

        /// <summary>
        /// Forwards just the notification; Result and hSessionID are dropped.
        /// </summary>
        internal static void mph(CqiRecorder* c, e_QS_RESULT Result, s_QS_Session* hSessionID, s_QS_MoreInfoUserNotify* pNotification)
        {
            mpu((ls*)((nint)c + 51632)).OnUserNotifyEvent(pNotification);
        }

        internal static void mpi(CqiRecorder* c, s_QS_MoreInfoDuringInitialization* pMoreInfo)
        {
            mpu((ls*)((nint)c + 51632)).OnUserNotifyDuringInitializationEvent(pMoreInfo);
        }

        /// <summary>
        /// The session handle and ping info are forwarded, but the result code is not.
        /// </summary>
        internal static void mpj(CqiRecorder* c, e_QS_RESULT res, s_QS_Session* hSessionID, s_QS_MoreInfoPing* pPing)
        {
            mpu((ls*)((nint)c + 51632)).OnWSPingEvent(hSessionID, pPing);
        }

        internal static void mpk(CqiRecorder* c, e_QS_RESULT result, s_QS_MoreInfoRestartApplication* pmi)
        {
            mpu((ls*)((nint)c + 51632)).OnNeedsRestartApplicationEvent(pmi);
        }

        internal static void mpl(CqiRecorder* c, e_QS_RESULT result, s_QS_MoreInfoRestartComputer* pmi)
        {
            mpu((ls*)((nint)c + 51632)).OnNeedsRestartComputerEvent(pmi);
        }

        /// <summary>
        /// Uses the same handle scheme as mmy, here for an IRecorderListener. mpt frees this handle
        /// and mpu reads it.
        /// </summary>
        internal static ls* mps(ls* c, CqiRecorder.IRecorderListener t)
        {
            var handle = (System.Runtime.InteropServices.GCHandle)System.Runtime.InteropServices.GCHandle.Alloc(t);
            *(int*)c = (int)((System.IntPtr)handle).ToPointer();
            return c;
        }

        internal static void mpt(ls* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            handle.Free();
            *(int*)c = 0;
        }

        internal static CqiRecorder.IRecorderListener mpu(ls* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            CqiRecorder.IRecorderListener ret = (CqiRecorder.IRecorderListener)handle.Target;
            return ret;
        }

        /// <summary>
        /// Gets _size bytes from vhq and keeps the pointer as a 32-bit value in the first word of
        /// c. mpw later hands it to vhf, mpx reads it and mpy detaches it.
        /// </summary>
        internal static msclr.interop.details.lu* mpv(msclr.interop.details.lu* c, uint _size)
        {
            sbyte* ptr = (sbyte*)vhq(_size);
            *(int*)c = (int)ptr;
            return c;
        }

        internal static void mpw(msclr.interop.details.lu* c)
        {
            vhf(
               (void*)*(int*)c);
        }

        internal static sbyte* mpx(msclr.interop.details.lu* c)
        {
            sbyte* result = (sbyte*)*(int*)c;
            return result;
        }

        /// <summary>
        /// Detaches the buffer: it returns the stored pointer and zeroes the slot, so ownership
        /// passes to the caller. A later mpw then hands vhf a zero value instead of the buffer.
        /// </summary>
        internal static sbyte* mpy(msclr.interop.details.lu* c)
        {
            sbyte* result;
            sbyte* ptr2 = (sbyte*)(*(int*)c);
            *(int*)c = 0;
            result = ptr2;
            return result;
        }

        /// <summary>
        /// Treats the ga as a gb and delegates its teardown to lzj.
        /// </summary>
        internal static void mpz(std.ga* c)
        {
            lzj((std.gb*)c);
        }

        internal static void mqd(std.fm* c, std.fn* other)
        {
        }

        /// <summary>
        /// Initializes through lzi with the argument pointer and the container pointer, then
        /// returns c for chaining.
        /// </summary>
        internal static std.ga* lzv(std.ga* c, sbyte* _Parg, std._Container_base12* _Pstring)
        {
            lzi((std.gb*)c, _Parg, _Pstring);
            return c;
        }

        /// <summary>
        /// Clears the two base words of the iterator through lvr.
        /// </summary>
        internal static std.ge* lzm(std.ge* c)
        {
            lvr((std._Iterator_base12*)c);
            return c;
        }

        /// <summary>
        /// Computes the difference after calling mqg(c, _Right): c's word at offset 8 minus
        /// _Right's. For example, words 0x1010 and 0x1000 give 16.
        /// </summary>
        internal static int mqf(std.gb* c, std.gb* _Right)
        {
            mqg(c, _Right);
            int result = *(int*)((nint)c + 8) - *(int*)((nint)_Right + 8);
            return result;
        }

        internal static std.dw* mqk(std.dw* _Arg)
        {
            var ret = _Arg;
            return ret;
        }

        /// <summary>
        /// Yields true exactly when mqx returns false for the same pair.
        /// </summary>
        internal static bool mql(std.fn* _Left, std.fn* _Right)
        {
            bool result = mqx(_Left, _Right) == false;
            return result;
        }

        internal static sbyte* mqr(std.ga* c)
        {
            sbyte* result = mqu((std.gb*)c);
            return result;
        }

        /// <summary>
        /// Makes the same mqg call as mqf, then tests the words at offset 8 for equality.
        /// </summary>
        internal static bool mqt(std.gb* c, std.gb* _Right)
        {
            mqg(c, _Right);
            bool result = *(int*)((nint)c + 8) == *(int*)((nint)_Right + 8);
            return result;
        }

        /// <summary>
        /// Replaces _N0 characters of c, starting at _Off, with _Count characters of _Right,
        /// starting at _Roff, in place. Throughout, the value at offset 20 of c is used as c's
        /// current length.
        /// </summary>
        internal static std.dw* mqq(std.dw* c, uint _Off, uint _N0, std.dw* _Right, uint _Roff, uint _Count)
        {
            // If _Off exceeds c's length, or _Roff exceeds _Right's length from lyl, lyu is called
            // on c before anything moves.
            if ((uint)(*(int*)((nint)c + 20)) < _Off || lyl(_Right) < _Roff)
            {
                lyu(c);
            }

            // Clamps the removed span to what lies after _Off. For example, length 10, _Off 7 and
            // _N0 5 give _N0 = 3.
            if ((uint)(*(int*)((nint)c + 20) - (int)_Off) < _N0)
            {
                _N0 = (uint)(*(int*)((nint)c + 20)) - _Off;
            }

            uint cur;
            // Clamps _Count in the same way to the characters available in _Right after _Roff.
            uint num = lyl(_Right) - _Roff;
            if (num < _Count)
            {
                _Count = num;
            }

            // If adding _Count to the length left after removal would reach uint.MaxValue, lzc is
            // called on c, before the new size is computed.
            if (uint.MaxValue - _Count <= (uint)(*(int*)((nint)c + 20) - (int)_N0))
            {
                lzc(c);
            }

            // cur is the length of the tail after the replaced span, and num2 is the new length.
            // For example, length 10, _Off 2, _N0 3 and _Count 5 give cur 5 and num2 12.
            cur = (uint)(*(int*)((nint)c + 20)) - _N0 - _Off;
            uint num2 = (uint)(*(int*)((nint)c + 20)) + _Count - _N0;
            // lza(c, num2, false) is called only when the string grows; when it shrinks or keeps
            // its length, the current buffer is kept.
            if ((uint)(*(int*)((nint)c + 20)) < num2)
            {
                lza(c, num2, false);
            }

            // When the source is a different string, the tail is first shifted from _Off+_N0 to
            // _Off+_Count. Then _Count characters are copied in from _Right.
            if (c != _Right)
            {
                lvn((sbyte*)(vrd((std.fq*)c) + (int)_Off + (int)_Count), (sbyte*)(vrd((std.fq*)c) + (int)_Off + (int)_N0), cur);
                lvm((sbyte*)(vrd((std.fq*)c) + (int)_Off), (sbyte*)(lyr((std.fq*)_Right) + (int)_Roff), _Count);
            }
            else if (_Count <= _N0)
            {
                // Same string, not growing: the source is read into the hole before the tail is
                // shifted left over it, so it is copied before the shift can overwrite it.
                lvn((sbyte*)(vrd((std.fq*)c) + (int)_Off), (sbyte*)(vrd((std.fq*)c) + (int)_Roff), _Count);
                lvn((sbyte*)(vrd((std.fq*)c) + (int)_Off + (int)_Count), (sbyte*)(vrd((std.fq*)c) + (int)_Off + (int)_N0), cur);
            }
            else if (_Roff <= _Off)
            {
                // The source starts at or before _Off, so shifting the tail right does not move
                // it. It is then copied from _Roff unchanged.
                lvn((sbyte*)(vrd((std.fq*)c) + (int)_Off + (int)_Count), (sbyte*)(vrd((std.fq*)c) + (int)_Off + (int)_N0), cur);
                lvn((sbyte*)(vrd((std.fq*)c) + (int)_Off), (sbyte*)(vrd((std.fq*)c) + (int)_Roff), _Count);
            }
            else if (_Off + _N0 <= _Roff)
            {
                // The source lies wholly after the replaced span, so the tail shift has moved it
                // by _Count - _N0. For example, _Off 2, _N0 1, _Count 3 and _Roff 5 read from 7.
                lvn((sbyte*)(vrd((std.fq*)c) + (int)_Off + (int)_Count), (sbyte*)(vrd((std.fq*)c) + (int)_Off + (int)_N0), cur);
                lvn((sbyte*)(vrd((std.fq*)c) + (int)_Off), (sbyte*)(vrd((std.fq*)c) + (int)(_Roff + _Count - _N0)), _Count);
            }
            else
            {
                // The source straddles the span. Its first _N0 characters are copied into the hole
                // before the shift. The rest, which the shift moved from _Roff+_N0 to
                // _Roff+_Count, is copied afterwards.
                lvn((sbyte*)(vrd((std.fq*)c) + (int)_Off), (sbyte*)(vrd((std.fq*)c) + (int)_Roff), _N0);
                lvn((sbyte*)(vrd((std.fq*)c) + (int)_Off + (int)_Count), (sbyte*)(vrd((std.fq*)c) + (int)_Off + (int)_N0), cur);
                lvn((sbyte*)(vrd((std.fq*)c) + (int)_Off + (int)_N0), (sbyte*)(vrd((std.fq*)c) + (int)_Roff + (int)_Count), _Count - _N0);
            }

            // Records num2 as the new length through lyt, after every character is in place.
            lyt(c, num2);
            std.dw* result = c;
            return result;
        }

        /// <summary>
        /// Reports true for any pair; neither operand is read.
        /// </summary>
        internal static bool mqy(std.fk* left, std.fk* right)
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// These site handlers resolve an ISiteListener from the slot 1060 bytes into the CqiSite
        /// through mrp. Each reply is forwarded with its arguments unchanged.
        /// </summary>
        internal static void mre(CqiSite* c, e_CQ_RESULT result)
        {
            mrp((fi*)((nint)c + 1060)).OnConnectToSiteReply(result);
        }

        internal static void mrf(CqiSite* c, e_CQ_RESULT result)
        {
            mrp((fi*)((nint)c + 1060)).OnDisconnectFromSiteReply(result);
        }

        internal static void mrg(CqiSite* c, e_CQ_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfo)
        {
            mrp((fi*)((nint)c + 1060)).OnGetTxDeviceMapReply(result, pMoreInfo);
        }

        internal static void mrh(CqiSite* c, e_CQ_RESULT result, s_QS_MoreInfoGetSiteDeviceMap* pMoreInfo)
        {
            mrp((fi*)((nint)c + 1060)).OnGetSiteDeviceMapReply(result, pMoreInfo);
        }

        internal static void mri(CqiSite* c, e_CQ_RESULT result, s_QS_MoreInfoGetListOfDBs* pMoreInfo)
        {
            mrp((fi*)((nint)c + 1060)).OnGetListOfDbsReply(result, pMoreInfo);
        }

        /// <summary>
        /// requestContextId is forwarded together with the drive information.
        /// </summary>
        internal static void mrj(CqiSite* c, e_CQ_RESULT res, s_QS_MoreInfoGetDriveInformation* pmi, uint requestContextId)
        {
            mrp((fi*)((nint)c + 1060)).OnGetListOfDrivesReply(res, pmi, requestContextId);
        }

        /// <summary>
        /// Releases the IPAddress handle inside the converter by passing the same pointer to mrm.
        /// </summary>
        internal static void mrl(IPConverter* c)
        {
            mrm((mf*)c);
        }

        internal static void mrm(mf* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            handle.Free();
            *(int*)c = 0;
        }

        /// <summary>
        /// Uses the same handle scheme as mmy, for an ISiteListener; mro frees it and mrp reads it.
        /// </summary>
        internal static fi* mrn(fi* c, CqiSite.ISiteListener t)
        {
            var handle = (System.Runtime.InteropServices.GCHandle)System.Runtime.InteropServices.GCHandle.Alloc(t);
            *(int*)c = (int)((System.IntPtr)handle).ToPointer();
            return c;
        }

        internal static void mro(fi* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            handle.Free();
            *(int*)c = 0;
        }

        internal static CqiSite.ISiteListener mrp(fi* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            CqiSite.ISiteListener ret = (CqiSite.ISiteListener)handle.Target;
            return ret;
        }

        /// <summary>
        /// Copies str to unmanaged memory as ANSI text with Marshal.StringToHGlobalAnsi and keeps
        /// the pointer in the first word. mti exposes it and mth frees it with FreeHGlobal, so a
        /// pointer from mti is usable only until mth.
        /// </summary>
        internal static StrConverter* mtg(StrConverter* c, string str)
        {
            var ptr = Marshal.StringToHGlobalAnsi(str);
            *(int*)c = (int)ptr.ToPointer();
            return c;
        }

        internal static void mth(StrConverter* c)
        {
            var ptr = new System.IntPtr(*(int*)c);
            Marshal.FreeHGlobal(ptr);
        }

        internal static sbyte* mti(StrConverter* c)
        {
            sbyte* ret = (sbyte*)*(int*)c;
            return ret;
        }

        /// <summary>
        /// Wraps ip in a new handle through the two-argument mto, keeping the address reachable.
        /// mtl reads it back and mrl frees it.
        /// </summary>
        internal static IPConverter* mtj(IPConverter* c, IPAddress ip)
        {
            mto((mf*)c, ip);
            return c;
        }

        internal static IPAddress mtl(IPConverter* c)
        {
            IPAddress ret = mtq((mf*)c);
            return ret;
        }

        /// <summary>
        /// Allocates a handle with a null Target, so the slot holds a valid handle before any
        /// address is known. mtp can later set the Target without allocating again.
        /// </summary>
        internal static mf* mto(mf* c)
        {
            var handle = (System.Runtime.InteropServices.GCHandle)System.Runtime.InteropServices.GCHandle.Alloc(null);
            *(int*)c = (int)((System.IntPtr)handle).ToPointer();
            return c;
        }

        internal static mf* mto(mf* c, IPAddress t)
        {
            var handle = (System.Runtime.InteropServices.GCHandle)System.Runtime.InteropServices.GCHandle.Alloc(t);
            *(int*)c = (int)((System.IntPtr)handle).ToPointer();
            return c;
        }

        /// <summary>
        /// Keeps the existing handle and only replaces its Target. The slot must already hold a
        /// handle from one of the mto overloads.
        /// </summary>
        internal static mf* mtp(mf* c, IPAddress t)
        {
            var handle = (System.Runtime.InteropServices.GCHandle)(new System.IntPtr(*(int*)c));
            handle.Target = t;
            return c;
        }

        internal static IPAddress mtq(mf* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            IPAddress ret = (IPAddress)handle.Target;
            return ret;
        }

        /// <summary>
        /// Does the same as mtq: reads the handle's Target as an IPAddress and leaves the handle
        /// allocated.
        /// </summary>
        internal static IPAddress mtr(mf* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            IPAddress ret = (IPAddress)handle.Target;
            return ret;
        }

        /// <summary>
        /// Returns the pointer value stored 20 bytes into the tree item, whereas mud returns the
        /// address 68 bytes in rather than a stored value.
        /// </summary>
        internal static CxTreeItem* muc(CxTreeItem* c)
        {
            CxTreeItem* result = (CxTreeItem*)*(int*)((nint)c + 20);
            return result;
        }

        internal static CxTreeItem.s_Position* mud(CxTreeItem* c)
        {
            CxTreeItem.s_Position* result = (CxTreeItem.s_Position*)((nint)c + 68);
            return result;
        }

        internal static int mue(CxTreeItem* c)
        {
            int result = *(int*)((nint)c + 24);
            return result;
        }

        /// <summary>
        /// Each accessor from here reads one field at a fixed offset. Pointer results either come
        /// from a stored address, as here and in mum, or are the field's own address, as in mui and
        /// muj.
        /// </summary>
        internal static s_QS_LinkToConductor* muf(CqxClusterCollectionItem* c)
        {
            s_QS_LinkToConductor* result = (s_QS_LinkToConductor*)*(int*)((nint)c + 1248);
            return result;
        }

        /// <summary>
        /// The raw int is cast to the enum without checking that it names a defined member.
        /// </summary>
        internal static e_QS_SiteType mug(CqxSiteItem* c)
        {
            e_QS_SiteType result = (e_QS_SiteType)(*(int*)((nint)c + 1168));
            return result;
        }

        internal static e_QS_SiteSubType muh(CqxSiteItem* c)
        {
            e_QS_SiteSubType result = (e_QS_SiteSubType)(*(int*)((nint)c + 1468));
            return result;
        }

        internal static s_QS_SiteID* mui(CqxSiteItem* c)
        {
            s_QS_SiteID* result = (s_QS_SiteID*)((nint)c + 1172);
            return result;
        }

        internal static byte* muj(CqxSiteItem* c)
        {
            byte* result = (byte*)((nint)c + 1180);
            return result;
        }

        internal static uint muk(CqxMapItem* c)
        {
            uint result = (uint)(*(int*)((nint)c + 468));
            return result;
        }

        internal static s_QS_DBInformation* mum(CqxDbItem* c)
        {
            s_QS_DBInformation* result = (s_QS_DBInformation*)*(int*)((nint)c + 132);
            return result;
        }

        internal static CqxMacroItem.MacroStatus mun(CqxMacroItem* c)
        {
            CqxMacroItem.MacroStatus result = (CqxMacroItem.MacroStatus)(*(int*)((nint)c + 136));
            return result;
        }

        /// <summary>
        /// Passes c and _Right to lyn in that order and returns c.
        /// </summary>
        internal static std.fn* lyx(std.fn* c, std.fk* _Right)
        {
            lyn((std.fk*)c, _Right);
            return c;
        }

        /// <summary>
        /// Forwards to mus with the arguments swapped, and mus swaps them back for lyn. So mur(c,
        /// a) ends as lyn(c, a), the same call lyx makes, and returns c.
        /// </summary>
        internal static std.fk* mur(std.fk* c, std.fk* _Al)
        {
            mus(_Al, c);
            return c;
        }

        /// <summary>
        /// Returns d, the pointer it passed to lyn as the first argument.
        /// </summary>
        internal static std.fk* mus(std.fk* c, std.fk* d)
        {
            lyn(d, c);
            return d;
        }

        /// <summary>
        /// Counts the elements of the container 52 bytes into the archiver through mwm.
        /// </summary>
        internal static uint mvz(CqxArchiver* c)
        {
            uint result = mwm((std.mv*)((nint)c + 52));
            return result;
        }

        /// <summary>
        /// Returns the stored ArchiverListener without calling it and without freeing its handle.
        /// </summary>
        internal static ArchiverListener mwc(ArchiverListenerDelegator* c)
        {
            ArchiverListener result = mwp((mw*)((nint)c + 4));
            return result;
        }

        /// <summary>
        /// These archiver handlers resolve the ArchiverListener in the slot 4 bytes into the
        /// delegator through mwq and forward each call.
        /// </summary>
        internal static void mwd(ArchiverListenerDelegator* c, e_CQ_RESULT res)
        {
            mwq((mw*)((nint)c + 4)).OnActivateReply(res);
        }

        internal static void mwe(ArchiverListenerDelegator* c, e_CQ_RESULT res, s_QS_MoreInfoGetEstimatedSize* pMoreInfo)
        {
            mwq((mw*)((nint)c + 4)).OnGetEstimatedSizeReply(res, pMoreInfo);
        }

        internal static void mwf(ArchiverListenerDelegator* c, e_CQ_RESULT res)
        {
            mwq((mw*)((nint)c + 4)).OnStartArchivingReply(res);
        }

        /// <summary>
        /// The argument order is kept as received: progress info first, result second.
        /// </summary>
        internal static void mwg(ArchiverListenerDelegator* c, s_QS_MoreInfoArchiveProgress* pMoreInfo, e_CQ_RESULT res)
        {
            mwq((mw*)((nint)c + 4)).OnArchivingProgressEvent(pMoreInfo, res);
        }

        internal static void mwh(ArchiverListenerDelegator* c, e_CQ_RESULT res)
        {
            mwq((mw*)((nint)c + 4)).OnCancelArchivingReply(res);
        }

        internal static void mwi(ArchiverListenerDelegator* c, e_CQ_RESULT res)
        {
            mwq((mw*)((nint)c + 4)).OnEndArchivingReply(res);
        }

        internal static void mwj(ArchiverListenerDelegator* c, e_CQ_RESULT res)
        {
            mwq((mw*)((nint)c + 4)).OnDeactivateReply(res);
        }

        /// <summary>
        /// Divides the byte distance between the pointers at offsets 8 and 4 by 824. For example,
        /// 1648 bytes gives 2; the integer division drops any remainder.
        /// </summary>
        internal static uint mwm(std.mv* c)
        {
            uint result = (uint)((*(int*)((nint)c + 8) - *(int*)((nint)c + 4)) / 824);
            return result;
        }

        /// <summary>
        /// Uses the same handle scheme as mmy, for an ArchiverListener; mwo frees it, and both mwp
        /// and mwq read it.
        /// </summary>
        internal static mw* mwn(mw* c, ArchiverListener t)
        {
            var handle = (System.Runtime.InteropServices.GCHandle)System.Runtime.InteropServices.GCHandle.Alloc(t);
            *(int*)c = (int)((System.IntPtr)handle).ToPointer();
            return c;
        }

        internal static void mwo(mw* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            handle.Free();
            *(int*)c = 0;
        }

        internal static ArchiverListener mwp(mw* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            ArchiverListener ret = (ArchiverListener)handle.Target;
            return ret;
        }

        /// <summary>
        /// Does the same as mwp: reads the Target and leaves the handle allocated.
        /// </summary>
        internal static ArchiverListener mwq(mw* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            ArchiverListener ret = (ArchiverListener)handle.Target;
            return ret;
        }

        internal static void mxd(CqCluster* c, e_CQ_RESULT result, s_QS_MoreInfoGetCluster* pMoreInfoGetMap)
        {
        }

        internal static void mxe(CqCluster* c, e_CQ_RESULT result, s_QS_MoreInfoGetListOfClusters* pMoreInfo)
        {
        }

        /// <summary>
        /// Reads the 32-bit value stored 4 bytes into the cluster as a recorder pointer.
        /// </summary>
        internal static CqRecorder* mxf(CqCluster* c)
        {
            CqRecorder* result = (CqRecorder*)*(int*)((nint)c + 4);
            return result;
        }

        /// <summary>
        /// Both cluster handlers resolve the listener in the slot 16 bytes into the CqiCluster
        /// through mxp and forward the reply.
        /// </summary>
        internal static void mxi(CqiCluster* c, e_CQ_RESULT result, s_QS_MoreInfoMapGetBitmap* pMoreInfo)
        {
            mxp((jl*)((nint)c + 16)).OnMapGetBitmapReply(result, pMoreInfo);
        }

        internal static void mxj(CqiCluster* c, e_CQ_RESULT result)
        {
            mxp((jl*)((nint)c + 16)).OnMapReleaseBitmapReply(result);
        }

        internal static s_QS_LinkToConductor* mxl(CqxMapItem* c)
        {
            s_QS_LinkToConductor* result = (s_QS_LinkToConductor*)*(int*)((nint)c + 184);
            return result;
        }

        /// <summary>
        /// Goes through the CqCluster embedded 104 bytes into the map item, so the result is the
        /// word 108 bytes in, read as a recorder pointer.
        /// </summary>
        internal static CqRecorder* mxm(CqxMapItem* c)
        {
            CqRecorder* result = mxf((CqCluster*)((nint)c + 104));
            return result;
        }

        /// <summary>
        /// Uses the same handle scheme as mmy, for an IClusterListener; mxo frees this slot.
        /// </summary>
        internal static jl* mxn(jl* c, CqiCluster.IClusterListener t)
        {
            var handle = (System.Runtime.InteropServices.GCHandle)System.Runtime.InteropServices.GCHandle.Alloc(t);
            *(int*)c = (int)((System.IntPtr)handle).ToPointer();
            return c;
        }

        /// <summary>
        /// Frees the cluster listener handle and zeroes the slot, after which mxp must not be
        /// called on it.
        /// </summary>
        internal static void mxo(jl* c)
        {
            var GCHandleObj = new System.IntPtr(*(int*)c);
            var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
            handle.Free();
            *(int*)c = 0;
        }
    }
}
