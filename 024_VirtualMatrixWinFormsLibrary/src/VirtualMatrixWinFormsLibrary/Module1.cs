using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace VirtualMatrixWinFormsLibrary
{
    partial class Module1
    {
        internal static unsafe CqxGroupItem** Move(CqxGroupItem** _Val)
        {
            // Returns the argument unchanged; nothing is copied or cleared.
            return _Val;
        }

        /// <summary>
        /// Each Wrapped overload reinterprets the allocator as its traits type and delegates. The
        /// pairings (pi to pl, pq to ez, pm to pr, po to ps, pg to pk) must match on the construct
        /// and destroy sides.
        /// </summary>
        internal static unsafe void DestroyWrapped(std.pi* allocator, CqxGroupItem** _Ptr)
        {
            DestroyTraits((std.pl*)allocator, _Ptr);
        }

        internal static unsafe void DestroyWrapped(std.pq* allocator, std._Container_proxy* _Ptr)
        {
            DestroyTraits((std.ez*)allocator, _Ptr);
        }

        internal static unsafe std.pb** Move(std.pb** _Val)
        {
            return _Val;
        }

        internal static unsafe void DestroyWrapped(std.pm* allocator, std.pb** _Ptr)
        {
            DestroyTraits((std.pr*)allocator, _Ptr);
        }

        internal static unsafe std.pf** Move(std.pf** _Val)
        {
            return _Val;
        }

        internal static unsafe void DestroyWrapped(std.po* allocator, std.pf** _Ptr)
        {
            DestroyTraits((std.ps*)allocator, _Ptr);
        }

        internal static unsafe void ConstructWrapped(std.pq* allocator, std._Container_proxy* _Ptr, std._Container_proxy* _V0)
        {
            ConstructTraits((std.ez*)allocator, _Ptr, mbh(_V0));
        }

        internal static unsafe CqxDeviceItem** Move(CqxDeviceItem** _Val)
        {
            return _Val;
        }

        internal static unsafe void DestroyWrapped(std.pm* allocator, CqxDeviceItem** _Ptr)
        {
            DestroyTraits((std.pr*)allocator, _Ptr);
        }

        internal static unsafe CqxSiteItem** Move(CqxSiteItem** _Val)
        {
            return _Val;
        }

        internal static unsafe void DestroyWrapped(std.po* allocator, CqxSiteItem** _Ptr)
        {
            DestroyTraits((std.ps*)allocator, _Ptr);
        }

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
                // The cap keeps _Count * 36 within 32 bits: 119304647 * 36 = 4294967292, just
                // under uint.MaxValue, while one more element would wrap to a small byte count.
                // Above the cap memblock stays null, so an over-large count takes the same sis()
                // path as a failed allocation.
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

        internal static unsafe std.ou* Allocate(uint _Count, std.ou* __unnamed001)
        {
            void* memblock = null;
            if (_Count != 0)
            {
                // Same guard for 12-byte elements: 357913941 * 12 = 4294967292. A count of zero
                // skips both the allocation and sis() and returns null.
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

        internal static unsafe std.pb* Allocate(uint _Count, std.pb* __unnamed001)
        {
            void* memblock = null;
            if (_Count != 0)
            {
                // The cap and the 12-byte element size must stay in step with MaxSizeAllocator for
                // std.pr.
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

        internal static unsafe std.pf* Allocate(uint _Count, std.pf* __unnamed001)
        {
            void* memblock = null;
            if (_Count != 0)
            {
                // Same 12-byte overflow guard as the other 12-byte element types.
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

        internal static unsafe void* DeletingDestructor(std.mv* target, uint flags)
        {
            mwl(target);
            // Bit 0 of flags decides whether the storage is freed after teardown. With it clear,
            // the object is torn down in place and its memory is not released. target is returned
            // either way.
            if ((flags & 1) != 0)
            {
                delete((void*) target);
            }
            return target;
        }

        internal static unsafe void* DeletingDestructor(std.mw* target, uint flags)
        {
            mwn(target);
            if ((flags & 1) != 0)
            {
                delete((void*) target);
            }
            return target;
        }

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

        internal static unsafe void Destroy(std.mv* target)
        {
            mor(target);
        }

        internal static unsafe void Destroy(std.mw* target)
        {
            mox(target);
        }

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
        /// Must equal the cap in Allocate for std.oo. A larger value would admit counts whose byte
        /// size wraps past 32 bits.
        /// </summary>
        internal static unsafe uint MaxSizeAllocator(std.pk* allocator)
        {
            return 119304647u;
        }

        /// <summary>
        /// Matches the 12-byte cap in Allocate for std.ou.
        /// </summary>
        internal static unsafe uint MaxSizeAllocator(std.pl* allocator)
        {
            return 357913941u;
        }

        /// <summary>
        /// Matches the 12-byte cap in Allocate for std.pb.
        /// </summary>
        internal static unsafe uint MaxSizeAllocator(std.pr* allocator)
        {
            return 357913941u;
        }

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

        internal static unsafe void ConstructTraits(std.pk* _Al, std.oo** _Ptr, std.oo** _V0)
        {
            mys(_Al, _Ptr, Forward(_V0));
        }

        internal static unsafe std.ou** Forward(std.ou** _Arg)
        {
            return _Arg;
        }

        internal static unsafe void ConstructTraits(std.pl* _Al, std.ou** _Ptr, std.ou** _V0)
        {
            myt(_Al, _Ptr, Forward(_V0));
        }

        internal static unsafe std.pb** Forward(std.pb** _Arg)
        {
            return _Arg;
        }

        internal static unsafe void ConstructTraits(std.pr* _Al, std.pb** _Ptr, std.pb** _V0)
        {
            myu(_Al, _Ptr, Forward(_V0));
        }

        internal static unsafe std.pf** Forward(std.pf** _Arg)
        {
            return _Arg;
        }

        internal static unsafe void ConstructTraits(std.ps* _Al, std.pf** _Ptr, std.pf** _V0)
        {
            myv(_Al, _Ptr, Forward(_V0));
        }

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
        /// The element is a pointer, so there is nothing to tear down. The object it points to is
        /// left alone.
        /// </summary>
        internal static unsafe void DestroyElement(std.pk* allocator, std.oo** _Ptr)
        {
        }

        internal static unsafe void DestroyElement(std.pk* allocator, std.ct* _Ptr)
        {
            // Flags 0 tears the element down without freeing its storage.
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

        internal static unsafe void ConstructTraits(std.pl* _Al, CqxGroupItem** _Ptr, CqxGroupItem** _V0)
        {
            mzb(_Al, _Ptr, Forward(_V0));
        }

        internal static unsafe void ConstructTraits(std.pr* _Al, CqxDeviceItem** _Ptr, CqxDeviceItem** _V0)
        {
            mzc(_Al, _Ptr, Forward(_V0));
        }

        internal static unsafe e_QS_SiteSubType getUMDSubType(CqxSiteItem* siteItem)
        {
            // Reads a 32-bit sub-type at byte 1468 of the native site item. The offset is tied to
            // that native layout.
            return (e_QS_SiteSubType)(*(int*)((byte*)siteItem + 1468));
        }

        /// <summary>
        /// Only the pause and display-on-monitor types get a label. The recall-preset types break
        /// to the final return and yield null, as unlisted types do, so callers must handle null.
        /// </summary>
        internal static string GetCmdSubTypeString(e_QS_MacroCmdType eCmdSubType)
        {
            string str = null;
            string str2 = null;
            switch (eCmdSubType)
            {
                case e_QS_MacroCmdType.QS_MACROCMD_PAUSE:
                    return StringTable.LoadString("IDS_PAUSE");

                case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_WALL:
                case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_MAINMENU:
                case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_TIMER:
                case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_TOUCHPAD:
                case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_GROUP:
                case e_QS_MacroCmdType.QS_MACROCMD_RECALLPRESET_PECONSOLE:
                    break;

                case e_QS_MacroCmdType.QS_MACROCMD_DISPLAYONMONITOR:
                    return StringTable.LoadString("IDS_DISPLAY_ONMONITOR");

                case e_QS_MacroCmdType.QS_MACROCMD_RECORDDISPLAYONMONITOR:
                    str2 = StringTable.LoadString("IDS_RECORD_DISPLAY_ONMONITOR");
                    // Doubled ampersands collapse to one, so "A && B" becomes "A & B".
                    str = str2.Replace("&&", "&");
                    return str;

                case e_QS_MacroCmdType.QS_MACROCMD_DISPLAYONMONITOR_TEXT:
                    return StringTable.LoadString("IDS_DISPLAY_TEXT_ONMONITOR");

                default:
                    return null;
            }
            return null;
        }

        internal static string GetDurationString(uint nSeconds)
        {
            int num2;
            int num4;
            string str = null;
            // 0xe10 is 3600. For example, 3725 seconds gives 1 hour, 2 minutes and 5 seconds,
            // shown as "01:02:05". Hours are not capped at two digits: 360000 seconds gives
            // "100:00:00".
            int num = (int)(nSeconds / 3600);
            int num3 = (int)((nSeconds - (num * 0xe10)) / 60);
            int num5 = (((int)nSeconds) - (num * 0xe10)) - (num3 * 60);
            // All three parts are zero only when nSeconds is 0, which is shown as unlimited rather
            // than "00:00:00".
            if (((num == 0) && (num3 == 0)) && (num5 == 0))
            {
                str = StringTable.LoadString("IDS_UNLIMITED");
            }
            else
            {
                num2 = num3;
                num4 = num;
                str = num4.ToString("00") + ":" + num2.ToString("00") + ":" + num5.ToString("00");
            }
            // Both branches get the duration label and a space in front.
            return (StringTable.LoadString("IDS_DURATION") + " " + str);
        }

        /// <summary>
        /// Counts one per auxiliary and one per preset in each display entry. An entry with both
        /// adds 2 and an entry with neither adds 0. commands must not be null.
        /// </summary>
        internal static uint GetCountOfDispalyOnMonitor(ArrayList commands)
        {
            uint num = 0;
            IEnumerator enumerator = null;
            MacroCmdRecordDisplayOnMonitor monitor = null;
            IEnumerator enumerator2 = null;
            DisplayOnMonitor monitor2 = null;
            MacroCmd current = null;
            monitor = null;
            enumerator2 = null;
            monitor2 = null;
            num = 0;
            enumerator = commands.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    current = (MacroCmd)enumerator.Current;
                    switch (current.eType)
                    {
                        case e_QS_MacroCmdType.QS_MACROCMD_DISPLAYONMONITOR:
                        case e_QS_MacroCmdType.QS_MACROCMD_RECORDDISPLAYONMONITOR:
                            // A command of either type whose object is not a
                            // MacroCmdRecordDisplayOnMonitor is skipped rather than throwing.
                            monitor = current as MacroCmdRecordDisplayOnMonitor;
                            if (monitor == null)
                            {
                                break;
                            }
                            enumerator2 = monitor.deviceList.GetEnumerator();
                            try
                            {
                                while (enumerator2.MoveNext())
                                {
                                    monitor2 = (DisplayOnMonitor)enumerator2.Current;
                                    if (monitor2.auxiliary != null)
                                    {
                                        num++;
                                    }
                                    if (monitor2.preset != null)
                                    {
                                        num++;
                                    }
                                }
                            }
                            finally
                            {
                                // Disposes the enumerator as foreach would, even when the loop
                                // throws.
                                IDisposable disposable = enumerator2 as IDisposable;
                                if (disposable != null)
                                {
                                    disposable.Dispose();
                                }
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            finally
            {
                IDisposable disposable2 = enumerator as IDisposable;
                if (disposable2 != null)
                {
                    disposable2.Dispose();
                }
            }
            return num;
        }

        /// <summary>
        /// pDevAddr may be null, in which case macroDevice.devAddr keeps its values. pSiteInfo and
        /// szDevName must point to readable data.
        /// </summary>
        internal static unsafe void FillMacroSiteAndDevice(MacroSite macroSite, MacroDevice macroDevice, s_QS_SiteInfo* pSiteInfo, s_QS_DeviceAddress* pDevAddr, sbyte* szDevName)
        {
            byte* siteInfo = (byte*)pSiteInfo;
            // Site info layout: site type at 0, site ID halves at 4 and 8, 16-byte IP at 12, and a
            // zero-terminated name at 28.
            macroSite.eSiteType = (e_QS_SiteType)(*(int*)siteInfo);
            macroSite.ip = new byte[16];
            Marshal.Copy((IntPtr)(siteInfo + 12), macroSite.ip, 0, 16);
            macroSite.siteID.Part1 = *(uint*)(siteInfo + 4);
            macroSite.siteID.Part2 = *(uint*)(siteInfo + 8);
            // The name is read up to its terminating zero byte and decoded with the system ANSI
            // code page.
            macroSite.strSiteName = new string((sbyte*)(siteInfo + 28));
            CopyDeviceAddressFromNative(macroDevice.devAddr, pDevAddr);
            macroDevice.strDevName = new string(szDevName);
        }

        /// <summary>
        /// Device address layout: site type at 0, site ID halves at 4 and 8, device type at 12,
        /// device ID at 16, 20 bytes in all. A null pointer leaves devAddr unchanged.
        /// </summary>
        internal static unsafe void CopyDeviceAddressFromNative(DeviceAddress devAddr, s_QS_DeviceAddress* pDevAddr)
        {
            if (pDevAddr == null)
            {
                return;
            }
            byte* address = (byte*)pDevAddr;
            devAddr.deviceID = *(uint*)(address + 16);
            devAddr.eDeviceType = (e_QS_DeviceType)(*(int*)(address + 12));
            devAddr.siteID.Part1 = *(uint*)(address + 4);
            devAddr.siteID.Part2 = *(uint*)(address + 8);
            devAddr.eSiteType = (e_QS_SiteType)(*(int*)address);
        }

        /// <summary>
        /// Writes the same offsets that CopyDeviceAddressFromNative reads, so the two must change
        /// together. A null pointer writes nothing.
        /// </summary>
        internal static unsafe void CopyDeviceAddressToNative(DeviceAddress devAddr, s_QS_DeviceAddress* pDevAddr)
        {
            if (pDevAddr == null)
            {
                return;
            }
            byte* address = (byte*)pDevAddr;
            *(uint*)(address + 16) = devAddr.deviceID;
            *(int*)(address + 12) = (int)devAddr.eDeviceType;
            *(uint*)(address + 4) = devAddr.siteID.Part1;
            *(uint*)(address + 8) = devAddr.siteID.Part2;
            *(int*)address = (int)devAddr.eSiteType;
        }

        /// <summary>
        /// Returns the first item whose five address fields all match. Every list element must be
        /// an Auxiliary, or the foreach cast throws.
        /// </summary>
        internal static Auxiliary FindAuxiliary(ArrayList auxList, DeviceAddress devAddr)
        {
            if ((auxList == null) || (auxList.Count == 0))
            {
                return null;
            }
            foreach (Auxiliary auxiliary in auxList)
            {
                if ((auxiliary.devAddr.siteID.Part1 == devAddr.siteID.Part1) && (auxiliary.devAddr.siteID.Part2 == devAddr.siteID.Part2) && (auxiliary.devAddr.eSiteType == devAddr.eSiteType) && (auxiliary.devAddr.deviceID == devAddr.deviceID) && (auxiliary.devAddr.eDeviceType == devAddr.eDeviceType))
                {
                    return auxiliary;
                }
            }
            return null;
        }

        /// <summary>
        /// Same five-field match as FindAuxiliary, but every list element must be a Preset,
        /// whatever the parameter is called.
        /// </summary>
        internal static Preset FindPreset(ArrayList auxList, DeviceAddress devAddr)
        {
            if ((auxList == null) || (auxList.Count == 0))
            {
                return null;
            }
            foreach (Preset preset in auxList)
            {
                if ((preset.devAddr.siteID.Part1 == devAddr.siteID.Part1) && (preset.devAddr.siteID.Part2 == devAddr.siteID.Part2) && (preset.devAddr.eSiteType == devAddr.eSiteType) && (preset.devAddr.deviceID == devAddr.deviceID) && (preset.devAddr.eDeviceType == devAddr.eDeviceType))
                {
                    return preset;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same site layout as FillMacroSiteAndDevice. pSiteInfo must not be null.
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

        /// <summary>
        /// Record layout: transmit site block at 0, source device address at 284 with its name at
        /// 304, assistant site block at 560, monitor site block at 844, and monitor device address
        /// at 1128 with its name at 1148. Each site block spans 284 bytes, with the same inner
        /// offsets as s_QS_SiteInfo. A null pointer yields null.
        /// </summary>
        internal static unsafe DisplayOnMonitor CreateDisplayOnMonitor(s_QS_DisplayOnMonitor* pDisplayOnMonitor)
        {
            if (pDisplayOnMonitor == null)
            {
                return null;
            }
            byte* data = (byte*)pDisplayOnMonitor;
            DisplayOnMonitor display = new DisplayOnMonitor();
            display.Tx.eSiteType = (e_QS_SiteType)(*(int*)data);
            display.Tx.ip = new byte[16];
            Marshal.Copy((IntPtr)(data + 12), display.Tx.ip, 0, 16);
            display.Tx.siteID.Part1 = *(uint*)(data + 4);
            display.Tx.siteID.Part2 = *(uint*)(data + 8);
            display.Tx.strSiteName = new string((sbyte*)(data + 28));
            CopyDeviceAddressFromNative(display.sourceDevice.devAddr, (s_QS_DeviceAddress*)(data + 284));
            display.sourceDevice.strDevName = new string((sbyte*)(data + 304));
            display.Assistant.eSiteType = (e_QS_SiteType)(*(int*)(data + 560));
            display.Assistant.ip = new byte[16];
            Marshal.Copy((IntPtr)(data + 572), display.Assistant.ip, 0, 16);
            display.Assistant.siteID.Part1 = *(uint*)(data + 564);
            display.Assistant.siteID.Part2 = *(uint*)(data + 568);
            display.Assistant.strSiteName = new string((sbyte*)(data + 588));
            display.monitorSite.eSiteType = (e_QS_SiteType)(*(int*)(data + 844));
            display.monitorSite.ip = new byte[16];
            Marshal.Copy((IntPtr)(data + 856), display.monitorSite.ip, 0, 16);
            display.monitorSite.siteID.Part1 = *(uint*)(data + 848);
            display.monitorSite.siteID.Part2 = *(uint*)(data + 852);
            display.monitorSite.strSiteName = new string((sbyte*)(data + 872));
            CopyDeviceAddressFromNative(display.monitorDevice.devAddr, (s_QS_DeviceAddress*)(data + 1128));
            display.monitorDevice.strDevName = new string((sbyte*)(data + 1148));
            display.eRect = (e_QS_MonitorRect)(*(int*)(data + 1404));
            display.videoFormat.dwQuality = *(uint*)(data + 1412);
            display.videoFormat.bHaveSourceRect = *(int*)(data + 1416);
            // The native rectangle is stored as left, top, right and bottom at 1420 to 1432. Width
            // and height are differences, so left 10 and right 330 give width 320.
            display.videoFormat.sourceRect.Height = *(int*)(data + 1432) - *(int*)(data + 1424);
            display.videoFormat.sourceRect.X = *(int*)(data + 1420);
            display.videoFormat.sourceRect.Width = *(int*)(data + 1428) - *(int*)(data + 1420);
            display.videoFormat.sourceRect.Y = *(int*)(data + 1424);
            display.videoFormat.Mode = *(uint*)(data + 1436);
            display.videoFormat.eLowBandWidthType = (e_QS_LowBandWidthType)(*(int*)(data + 1440));
            // Frame-rate request: type at 1448, minimum at 1452, maximum at 1456.
            display.fpsRequest.nMaxFps = *(uint*)(data + 1456);
            display.fpsRequest.nMinFps = *(uint*)(data + 1452);
            display.fpsRequest.Type = *(uint*)(data + 1448);
            return display;
        }
    }
}
