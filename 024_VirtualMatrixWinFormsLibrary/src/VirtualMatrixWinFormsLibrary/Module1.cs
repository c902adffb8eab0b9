/*
 * Provides overloaded allocator-trait helpers for native containers of item pointers, plus readers
 * that copy native site data into managed MacroSite and MacroDevice objects. A call to
 * ConstructWrapped or DestroyWrapped casts its allocator pointer to a second allocator type and
 * passes on to ConstructTraits or DestroyTraits. Those pass on to DestroyElement or to external
 * helpers. Move and Forward return their argument unchanged, so they add no copying along that
 * path. The Allocate overloads multiply a count by a fixed element size after checking it against
 * the same constant that the matching MaxSizeAllocator returns. The site readers take fields from
 * fixed byte offsets in native structures.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace VirtualMatrixWinFormsLibrary
{
    partial class Module1
    {
        /// <summary>
        /// Returns the same pointer it receives; nothing is copied and the source is not cleared,
        /// so what _Val points at is still owned by the caller.
        /// </summary>
        internal static unsafe CqxGroupItem** Move(CqxGroupItem** _Val)
        {
            return _Val;
        }

        /// <summary>
        /// Reinterprets the std.pi allocator as std.pl* and calls the CqxGroupItem** DestroyTraits
        /// overload. That overload ends in an empty DestroyElement, so the item the slot points at
        /// is left untouched.
        /// </summary>
        internal static unsafe void DestroyWrapped(std.pi* allocator, CqxGroupItem** _Ptr)
        {
            DestroyTraits((std.pl*)allocator, _Ptr);
        }

        /// <summary>
        /// Container proxies take a different route: the allocator is cast to std.ez* and
        /// DestroyTraits hands the proxy to maw rather than to DestroyElement.
        /// </summary>
        internal static unsafe void DestroyWrapped(std.pq* allocator, std._Container_proxy* _Ptr)
        {
            DestroyTraits((std.ez*)allocator, _Ptr);
        }

        internal static unsafe std.pb** Move(std.pb** _Val)
        {
            return _Val;
        }

        /// <summary>
        /// The std.pb** slot reaches an empty DestroyElement through DestroyTraits(std.pr*), so
        /// destroying it has no effect on the pointee.
        /// </summary>
        internal static unsafe void DestroyWrapped(std.pm* allocator, std.pb** _Ptr)
        {
            DestroyTraits((std.pr*)allocator, _Ptr);
        }

        internal static unsafe std.pf** Move(std.pf** _Val)
        {
            return _Val;
        }

        /// <summary>
        /// Same pattern for std.pf** slots: the allocator is cast to std.ps* and the call ends in
        /// an empty DestroyElement.
        /// </summary>
        internal static unsafe void DestroyWrapped(std.po* allocator, std.pf** _Ptr)
        {
            DestroyTraits((std.ps*)allocator, _Ptr);
        }

        /// <summary>
        /// _V0 goes through mbh here and again inside ConstructTraits before mav receives it, so
        /// mbh is applied twice on this path.
        /// </summary>
        internal static unsafe void ConstructWrapped(std.pq* allocator, std._Container_proxy* _Ptr, std._Container_proxy* _V0)
        {
            ConstructTraits((std.ez*)allocator, _Ptr, mbh(_V0));
        }

        internal static unsafe CqxDeviceItem** Move(CqxDeviceItem** _Val)
        {
            return _Val;
        }

        /// <summary>
        /// CqxDeviceItem** slots end in an empty DestroyElement, so the device item itself is not
        /// released here.
        /// </summary>
        internal static unsafe void DestroyWrapped(std.pm* allocator, CqxDeviceItem** _Ptr)
        {
            DestroyTraits((std.pr*)allocator, _Ptr);
        }

        internal static unsafe CqxSiteItem** Move(CqxSiteItem** _Val)
        {
            return _Val;
        }

        /// <summary>
        /// CqxSiteItem** slots end in an empty DestroyElement, so the site item itself is not
        /// released here.
        /// </summary>
        internal static unsafe void DestroyWrapped(std.po* allocator, CqxSiteItem** _Ptr)
        {
            DestroyTraits((std.ps*)allocator, _Ptr);
        }

        /// <summary>
        /// Casts the allocator to std.pk* and forwards the unchanged source pointer; the
        /// construction itself happens in mys.
        /// </summary>
        internal static unsafe void ConstructWrapped(std.pg* allocator, std.oo** _Ptr, std.oo** _V0)
        {
            ConstructTraits((std.pk*)allocator, _Ptr, Forward(_V0));
        }

        internal static unsafe void ConstructWrapped(std.pi* allocator, std.ou** _Ptr, std.ou** _V0)
        {
            ConstructTraits((std.pl*)allocator, _Ptr, Forward(_V0));
        }

        internal static unsafe void ConstructWrapped(std.pm* allocator, std.pb** _Ptr, std.pb** _V0)
        {
            ConstructTraits((std.pr*)allocator, _Ptr, Forward(_V0));
        }

        internal static unsafe void ConstructWrapped(std.po* allocator, std.pf** _Ptr, std.pf** _V0)
        {
            ConstructTraits((std.ps*)allocator, _Ptr, Forward(_V0));
        }

        internal static unsafe std.oo* Allocate(uint _Count, std.oo* __unnamed001)
        {
            void* memblock = null;
            if (_Count != 0)
            {
                if (_Count <= 119304647u)
                {
                    memblock = @new(_Count * 36u);
                }
                if (memblock == null)
                {
                    sis();
                }
            }
            return (std.oo*) memblock;
        }

        /// <summary>
        /// Uses 12-byte elements. The cap 357913941 keeps the product in range, since 357913941 ×
        /// 12 = 4294967292. A count of 0 returns null, and a count above the cap reaches sis.
        /// </summary>
        internal static unsafe std.ou* Allocate(uint _Count, std.ou* __unnamed001)
        {
            void* memblock = null;
            if (_Count != 0)
            {
                if (_Count <= 357913941u)
                {
                    memblock = @new(_Count * 12u);
                }
                if (memblock == null)
                {
                    sis();
                }
            }
            return (std.ou*) memblock;
        }

        /// <summary>
        /// Same limits and zero handling as the std.ou overload, for std.pb elements; a count of 5
        /// requests 60 bytes.
        /// </summary>
        internal static unsafe std.pb* Allocate(uint _Count, std.pb* __unnamed001)
        {
            void* memblock = null;
            if (_Count != 0)
            {
                if (_Count <= 357913941u)
                {
                    memblock = @new(_Count * 12u);
                }
                if (memblock == null)
                {
                    sis();
                }
            }
            return (std.pb*) memblock;
        }

        /// <summary>
        /// Same 12-byte sizing and 357913941 cap as the std.ou and std.pb overloads.
        /// </summary>
        internal static unsafe std.pf* Allocate(uint _Count, std.pf* __unnamed001)
        {
            void* memblock = null;
            if (_Count != 0)
            {
                if (_Count <= 357913941u)
                {
                    memblock = @new(_Count * 12u);
                }
                if (memblock == null)
                {
                    sis();
                }
            }
            return (std.pf*) memblock;
        }

        /// <summary>
        /// Calls mwl on target, then frees it only when bit 0 of flags is set. target is returned
        /// either way. With flags 1 both steps run; with flags 2 bit 0 is clear, so there is no
        /// delete.
        /// </summary>
        internal static unsafe void* DeletingDestructor(std.mv* target, uint flags)
        {
            mwl(target);
            if ((flags & 1) != 0)
            {
                delete((void*) target);
            }
            return target;
        }

        /// <summary>
        /// Same flag handling as the std.mv overload, with mwn in place of mwl.
        /// </summary>
        internal static unsafe void* DeletingDestructor(std.mw* target, uint flags)
        {
            mwn(target);
            if ((flags & 1) != 0)
            {
                delete((void*) target);
            }
            return target;
        }

        /// <summary>
        /// Reinterprets holder as a pointer to a pointer and returns the pointer stored at its
        /// start.
        /// </summary>
        internal static unsafe std.oo* GetPtr(std.nb* holder)
        {
            return *(std.oo**) holder;
        }

        internal static unsafe std.ou* GetPtr(std.nc* holder)
        {
            return *(std.ou**) holder;
        }

        internal static unsafe std.pb* GetPtr(std.nd* holder)
        {
            return *(std.pb**) holder;
        }

        /// <summary>
        /// Forwards to mor; unlike DeletingDestructor, this path has no flag check and no delete.
        /// </summary>
        internal static unsafe void Destroy(std.mv* target)
        {
            mor(target);
        }

        internal static unsafe void Destroy(std.mw* target)
        {
            mox(target);
        }

        /// <summary>
        /// Casts std.pg to std.pk and chains through MaxSizeTraits to a constant in
        /// MaxSizeAllocator.
        /// </summary>
        internal static unsafe uint MaxSize(std.pg* allocator)
        {
            return MaxSizeTraits((std.pk*)allocator);
        }

        internal static unsafe uint MaxSize(std.pi* allocator)
        {
            return MaxSizeTraits((std.pl*)allocator);
        }

        internal static unsafe uint MaxSize(std.pm* allocator)
        {
            return MaxSizeTraits((std.pr*)allocator);
        }

        internal static unsafe uint MaxSizeTraits(std.pk* _Al)
        {
            return MaxSizeAllocator(_Al);
        }

        internal static unsafe uint MaxSizeTraits(std.pl* _Al)
        {
            return MaxSizeAllocator(_Al);
        }

        internal static unsafe uint MaxSizeTraits(std.pr* _Al)
        {
            return MaxSizeAllocator(_Al);
        }

        /// <summary>
        /// Returns 119304647, the same bound Allocate(std.oo) checks before multiplying by 36.
        /// </summary>
        internal static unsafe uint MaxSizeAllocator(std.pk* allocator)
        {
            return 119304647u;
        }

        /// <summary>
        /// Returns 357913941, the bound used by the 12-byte Allocate overloads.
        /// </summary>
        internal static unsafe uint MaxSizeAllocator(std.pl* allocator)
        {
            return 357913941u;
        }

        internal static unsafe uint MaxSizeAllocator(std.pr* allocator)
        {
            return 357913941u;
        }

        /// <summary>
        /// Forward overloads return their argument unchanged.
        /// </summary>
        internal static unsafe std.ct* Forward(std.ct* _Arg)
        {
            return _Arg;
        }

        internal static unsafe CqxGroupItem** Forward(CqxGroupItem** _Arg)
        {
            return _Arg;
        }

        internal static unsafe CqxDeviceItem** Forward(CqxDeviceItem** _Arg)
        {
            return _Arg;
        }

        internal static unsafe void DestroyTraits(std.pk* _Al, std.oo** _Ptr)
        {
            DestroyElement(_Al, _Ptr);
        }

        internal static unsafe void DestroyTraits(std.pk* _Al, std.ct* _Ptr)
        {
            DestroyElement(_Al, _Ptr);
        }

        internal static unsafe void DestroyTraits(std.pl* _Al, std.ou** _Ptr)
        {
            DestroyElement(_Al, _Ptr);
        }

        internal static unsafe void DestroyTraits(std.pl* _Al, CqxGroupItem** _Ptr)
        {
            DestroyElement(_Al, _Ptr);
        }

        /// <summary>
        /// Proxies are handed to maw instead of DestroyElement.
        /// </summary>
        internal static unsafe void DestroyTraits(std.ez* _Al, std._Container_proxy* _Ptr)
        {
            maw(_Al, _Ptr);
        }

        internal static unsafe void DestroyTraits(std.pr* _Al, std.pb** _Ptr)
        {
            DestroyElement(_Al, _Ptr);
        }

        internal static unsafe void DestroyTraits(std.ps* _Al, std.pf** _Ptr)
        {
            DestroyElement(_Al, _Ptr);
        }

        /// <summary>
        /// mbh is applied to _V0 before mav constructs the proxy at _Ptr.
        /// </summary>
        internal static unsafe void ConstructTraits(std.ez* _Al, std._Container_proxy* _Ptr, std._Container_proxy* _V0)
        {
            mav(_Al, _Ptr, mbh(_V0));
        }

        internal static unsafe void DestroyTraits(std.pr* _Al, CqxDeviceItem** _Ptr)
        {
            DestroyElement(_Al, _Ptr);
        }

        internal static unsafe void DestroyTraits(std.ps* _Al, CqxSiteItem** _Ptr)
        {
            DestroyElement(_Al, _Ptr);
        }

        internal static unsafe std.oo** Forward(std.oo** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Construction of the std.oo* slot is delegated to mys with the unchanged source pointer.
        /// </summary>
        internal static unsafe void ConstructTraits(std.pk* _Al, std.oo** _Ptr, std.oo** _V0)
        {
            mys(_Al, _Ptr, Forward(_V0));
        }

        internal static unsafe std.ou** Forward(std.ou** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Delegates to myt for std.ou* slots.
        /// </summary>
        internal static unsafe void ConstructTraits(std.pl* _Al, std.ou** _Ptr, std.ou** _V0)
        {
            myt(_Al, _Ptr, Forward(_V0));
        }

        internal static unsafe std.pb** Forward(std.pb** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Delegates to myu for std.pb* slots.
        /// </summary>
        internal static unsafe void ConstructTraits(std.pr* _Al, std.pb** _Ptr, std.pb** _V0)
        {
            myu(_Al, _Ptr, Forward(_V0));
        }

        internal static unsafe std.pf** Forward(std.pf** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Delegates to myv for std.pf* slots.
        /// </summary>
        internal static unsafe void ConstructTraits(std.ps* _Al, std.pf** _Ptr, std.pf** _V0)
        {
            myv(_Al, _Ptr, Forward(_V0));
        }

        /// <summary>
        /// Unlike the pointer-slot overloads, this std.ct overload constructs a whole element,
        /// through mza.
        /// </summary>
        internal static unsafe void ConstructWrapped(std.pg* allocator, std.ct* _Ptr, std.ct* _V0)
        {
            ConstructTraits((std.pk*)allocator, _Ptr, Forward(_V0));
        }

        internal static unsafe void ConstructWrapped(std.pi* allocator, CqxGroupItem** _Ptr, CqxGroupItem** _V0)
        {
            ConstructTraits((std.pl*)allocator, _Ptr, Forward(_V0));
        }

        internal static unsafe void ConstructWrapped(std.pm* allocator, CqxDeviceItem** _Ptr, CqxDeviceItem** _V0)
        {
            ConstructTraits((std.pr*)allocator, _Ptr, Forward(_V0));
        }

        /// <summary>
        /// The body is empty, so destroying a std.oo* slot releases nothing it points to.
        /// </summary>
        internal static unsafe void DestroyElement(std.pk* allocator, std.oo** _Ptr)
        {
        }

        /// <summary>
        /// Passes flags 0, so lyx runs but the element's storage is not deleted here.
        /// </summary>
        internal static unsafe void DestroyElement(std.pk* allocator, std.ct* _Ptr)
        {
            DeletingDestructor(_Ptr, 0u);
        }

        internal static unsafe void DestroyElement(std.pl* allocator, std.ou** _Ptr)
        {
        }

        internal static unsafe void DestroyElement(std.pl* allocator, CqxGroupItem** _Ptr)
        {
        }

        internal static unsafe void DestroyElement(std.pr* allocator, std.pb** _Ptr)
        {
        }

        internal static unsafe void DestroyElement(std.ps* allocator, std.pf** _Ptr)
        {
        }

        internal static unsafe void DestroyElement(std.pr* allocator, CqxDeviceItem** _Ptr)
        {
        }

        internal static unsafe void DestroyElement(std.ps* allocator, CqxSiteItem** _Ptr)
        {
        }

        /// <summary>
        /// Calls lyx on target, then deletes target only when bit 0 of flags is set; DestroyElement
        /// passes 0, so only lyx runs on that path.
        /// </summary>
        internal static unsafe void* DeletingDestructor(std.ct* target, uint flags)
        {
            lyx(target);
            if ((flags & 1) != 0)
            {
                delete((void*) target);
            }
            return target;
        }

        internal static unsafe void ConstructTraits(std.pk* _Al, std.ct* _Ptr, std.ct* _V0)
        {
            mza(_Al, _Ptr, Forward(_V0));
        }

        /// <summary>
        /// Delegates to mzb for CqxGroupItem* slots.
        /// </summary>
        internal static unsafe void ConstructTraits(std.pl* _Al, CqxGroupItem** _Ptr, CqxGroupItem** _V0)
        {
            mzb(_Al, _Ptr, Forward(_V0));
        }

        /// <summary>
        /// Delegates to mzc for CqxDeviceItem* slots.
        /// </summary>
        internal static unsafe void ConstructTraits(std.pr* _Al, CqxDeviceItem** _Ptr, CqxDeviceItem** _V0)
        {
            mzc(_Al, _Ptr, Forward(_V0));
        }

        /// <summary>
        /// Reads a 32-bit int at byte offset 1468 of the native site item and casts it to the enum.
        /// The result depends on that exact native layout.
        /// </summary>
        internal static unsafe e_QS_SiteSubType getUMDSubType(CqxSiteItem* siteItem)
        {
            return (e_QS_SiteSubType)(*(int*)((byte*)siteItem + 1468));
        }

        /// <summary>
        /// Writes into the objects passed in rather than creating new ones. The site fields come
        /// from fixed offsets in pSiteInfo, and the device fields come from pDevAddr and szDevName.
        /// </summary>
        internal static unsafe void FillMacroSiteAndDevice(MacroSite macroSite, MacroDevice macroDevice, s_QS_SiteInfo* pSiteInfo, s_QS_DeviceAddress* pDevAddr, sbyte* szDevName)
        {
            byte* siteInfo = (byte*)pSiteInfo;
            macroSite.eSiteType = (e_QS_SiteType)(*(int*)siteInfo);
            // A fresh 16-byte array replaces any existing ip, and Marshal.Copy fills it from
            // offset 12, so bytes 12 through 27 are read.
            macroSite.ip = new byte[16];
            Marshal.Copy((IntPtr)(siteInfo + 12), macroSite.ip, 0, 16);
            // The two 32-bit halves of the site ID come from offsets 4 and 8, just ahead of the ip
            // bytes.
            macroSite.siteID.Part1 = *(uint*)(siteInfo + 4);
            macroSite.siteID.Part2 = *(uint*)(siteInfo + 8);
            // The name starts at offset 28, right after the 16 ip bytes, and is read up to its
            // first zero byte.
            macroSite.strSiteName = new string((sbyte*)(siteInfo + 28));
            // The device address is copied into the existing macroDevice.devAddr object by
            // CopyDeviceAddressFromNative.
            CopyDeviceAddressFromNative(macroDevice.devAddr, pDevAddr);
            macroDevice.strDevName = new string(szDevName);
        }

        /// <summary>
        /// Reads the same offsets as the site half of FillMacroSiteAndDevice, but builds and
        /// returns a new MacroSite.
        /// </summary>
        internal static unsafe MacroSite CreateMacroSite(s_QS_SiteInfo* pSiteInfo)
        {
            byte* siteInfo = (byte*)pSiteInfo;
            MacroSite site = new MacroSite();
            site.eSiteType = (e_QS_SiteType)(*(int*)siteInfo);
            site.ip = new byte[16];
            Marshal.Copy((IntPtr)(siteInfo + 12), site.ip, 0, 16);
            site.siteID.Part1 = *(uint*)(siteInfo + 4);
            site.siteID.Part2 = *(uint*)(siteInfo + 8);
            site.strSiteName = new string((sbyte*)(siteInfo + 28));
            return site;
        }

    }
}
