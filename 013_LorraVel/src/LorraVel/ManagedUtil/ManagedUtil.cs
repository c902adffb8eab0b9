/*
 * Wraps native data for managed code. Site and device identifiers are plain value classes, and
 * fixed-size native structs are copied into byte arrays that can be compared and serialized to
 * XML. Each typed buffer subclass pairs a struct pointer with a fixed byte count and calls the
 * base Fill to copy the bytes in or Extract to copy them back out, so the same bytes can go
 * through XML and be written back into native memory. DllLoader loads a native library once, from
 * its static constructor, and Debug forwards debug and process queries to Module1.
 */
#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;

namespace LorraVel.ManagedUtil
{
    /// <summary>
    /// Two-part site identifier; both parts zero counts as empty, and the parameterless constructor
    /// produces exactly that empty value.
    /// </summary>
    public class MQS_SiteId
    {
        public UInt32 part1;
        public UInt32 part2;

        public MQS_SiteId(UInt32 p1, UInt32 p2)
        {
            this.part1 = p1;
            this.part2 = p2;
        }

        public MQS_SiteId()
        {
            this.part1 = (UInt32)0;
            this.part2 = (UInt32)0;
        }

        /// <summary>
        /// Compares by value rather than by reference; a null argument yields false instead of
        /// throwing.
        /// </summary>
        public bool EqualsTo(MQS_SiteId sid)
        {
            if ((sid != null) && (sid.part1 == this.part1) &&
                (sid.part2 == this.part2))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool IsEmpty()
        {
            if ((this.part1 == 0) && (this.part2 == 0))
                return true;
            else
                return false;
        }
    };

    /// <summary>
    /// Device address made of a site type, a site id, a device type and a device id; the
    /// parameterless constructor leaves siteId null rather than an empty MQS_SiteId.
    /// </summary>
    public class MQS_DeviceAddress
    {
        public UInt32 siteType;
        public MQS_SiteId siteId;
        public UInt32 deviceType;
        public UInt32 deviceId;

        public MQS_DeviceAddress(UInt32 st, MQS_SiteId sid, UInt32 dt, UInt32 did)
        {
            this.siteType = st;
            this.siteId = sid;
            this.deviceType = dt;
            this.deviceId = did;
        }

        public MQS_DeviceAddress()
        {
            this.siteType = (UInt32)0;

            this.siteId = null;
            this.deviceType = (UInt32)0;
            this.deviceId = (UInt32)0;
        }

        public bool EqualsTo(MQS_DeviceAddress da)
        {
            // Two null siteIds count as equal, but one null and one set count as different. For
            // example, two addresses with siteType 1, siteId null, deviceType 2 and deviceId 3 are
            // equal, yet giving one of them siteId (0,0) makes them differ. The da != null check
            // runs first, so da.siteId is never read from a null argument.
            if ((da != null) && (da.siteType == this.siteType) &&
                (da.siteId == null ? this.siteId == null : da.siteId.EqualsTo(this.siteId)) &&
                (da.deviceType == this.deviceType) &&
                (da.deviceId == this.deviceId))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    };

    /// <summary>
    /// XmlInclude lists the subclasses an XmlSerializer may meet where a ManagedBuffer is declared,
    /// so they are written with a type marker and read back as the right subclass.
    /// </summary>
    [XmlInclude(typeof(MQS_MoreInfoDuringInitialization))]
    [XmlInclude(typeof(MQS_DeviceAddressBuffer))]
    [XmlInclude(typeof(MQS_MonitorAndRectBuffer))]
    [XmlInclude(typeof(MQS_DisplayOnMonitorBuffer))]
    [XmlInclude(typeof(MQS_MoreInfoRestartComputer))]
    [XmlInclude(typeof(MQS_MoreInfoRestartApplication))]
    [XmlInclude(typeof(MQS_MoreInfoUserNotify))]
    [XmlInclude(typeof(MQS_MsgFPS))]
    [Serializable]
    public class ManagedBuffer
    {
        /// <summary>
        /// Written to XML as base64 text; null means the buffer was never filled.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] pManagedBuffer;

        /// <summary>
        /// Allocates a fresh array of bufferSize bytes and copies that many bytes from the native
        /// pointer, replacing any earlier contents; the pointer must reference at least bufferSize
        /// readable bytes.
        /// </summary>
        public void Fill(IntPtr pUnmanagedBuffer, int bufferSize)
        {
            pManagedBuffer = new byte[bufferSize];
            Marshal.Copy(pUnmanagedBuffer, pManagedBuffer, 0, bufferSize);
        }

        /// <summary>
        /// Copies bufferSize bytes from the array into native memory; the array must already hold
        /// at least that many bytes, so Fill or XML deserialization has to come first.
        /// </summary>
        public void Extract(IntPtr pUnmanagedBuffer, int bufferSize)
        {
            Marshal.Copy(this.pManagedBuffer, 0, pUnmanagedBuffer, bufferSize);
        }

        /// <summary>
        /// Compares byte by byte: different lengths or any differing byte give false, so {1,2}
        /// against {1,3} stops at index 1. other is dereferenced directly and must not be null.
        /// </summary>
        public bool Equals(ManagedBuffer other)
        {
            if ((this.pManagedBuffer == null) && (other.pManagedBuffer == null))
                return false;
            else if ((this.pManagedBuffer == null) || (other.pManagedBuffer == null))
                return false;

            if (this.pManagedBuffer.Length != other.pManagedBuffer.Length)
                return false;
            else
            {
                for (int i = 0; i < this.pManagedBuffer.Length; i++)
                {
                    if (this.pManagedBuffer[i] != other.pManagedBuffer[i])
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Orders buffers by null first, then by length, then by content. A null array sorts before
        /// any filled one, a 4-byte buffer sorts before any 8-byte one, and buffers of equal length
        /// fall through to a byte comparison.
        /// </summary>
        public unsafe int Compare(ManagedBuffer other)
        {
            if ((this.pManagedBuffer == null) && (other.pManagedBuffer == null))
                return 0;
            else if ((other.pManagedBuffer == null))
                return 1;
            else if ((this.pManagedBuffer == null))
                return -1;

            if (this.pManagedBuffer.Length < other.pManagedBuffer.Length)
                return -1;
            else if (this.pManagedBuffer.Length > other.pManagedBuffer.Length)
                return 1;
            else
            {
                // Both native blocks are sized from this buffer's length; that also fits the other
                // buffer because the branches above have already ruled out differing lengths.
                IntPtr thisPtr = Marshal.AllocHGlobal(this.pManagedBuffer.Length);
                IntPtr otherPtr = Marshal.AllocHGlobal(this.pManagedBuffer.Length);

                this.Extract(thisPtr, this.pManagedBuffer.Length);
                other.Extract(otherPtr, this.pManagedBuffer.Length);

                // The arrays are copied to unmanaged memory so Module1.memcmp can work on raw
                // pointers; its result is returned unchanged after both blocks are freed.
                int res = Module1.memcmp(thisPtr.ToPointer(), otherPtr.ToPointer(), (UInt32)this.pManagedBuffer.Length);

                Marshal.FreeHGlobal(otherPtr);
                Marshal.FreeHGlobal(thisPtr);
                return res;
            }
        }

        /// <summary>
        /// Empty means no array has been assigned; a zero-length array still counts as not empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (this.pManagedBuffer != null)
                return false;
            else
                return true;
        }
    };

    /// <summary>
    /// Each subclass from here on fixes the byte count for one native struct type, so callers pass
    /// only a pointer. The pointer must reference at least that many bytes, for example 292 for
    /// s_QS_SiteInfo.
    /// </summary>
    [Serializable]
    public class MQS_SiteInfoBuffer : ManagedBuffer
    {
        unsafe public void Fill(s_QS_SiteInfo* siteInfo)
        {
            Fill((System.IntPtr)siteInfo, 292);
        }

        unsafe public void Extract(s_QS_SiteInfo* siteInfo)
        {
            Extract((System.IntPtr)siteInfo, 292);
        }
    }

    [Serializable]
    public class MQS_SiteIDBuffer : ManagedBuffer
    {
        unsafe public void Fill(s_QS_SiteID* siteID)
        {
            Fill((System.IntPtr)siteID, 8);
        }

        unsafe public void Extract(s_QS_SiteID* siteID)
        {
            Extract((System.IntPtr)siteID, 8);
        }
    }

    [Serializable]
    public class MQS_DeviceAddressBuffer : ManagedBuffer
    {
        unsafe public void Fill(s_QS_DeviceAddress* devAddress)
        {
            Fill((System.IntPtr)devAddress, 20);
        }

        unsafe public void Extract(s_QS_DeviceAddress* devAddress)
        {
            Extract((System.IntPtr)devAddress, 20);
        }
    }

    /// <summary>
    /// Lets Array.Sort and sorted collections order device address buffers through
    /// ManagedBuffer.Compare; buf1 is dereferenced and must not be null.
    /// </summary>
    public class MQS_DeviceAddressBufferComparer : IComparer<MQS_DeviceAddressBuffer>
    {
        public virtual int Compare(MQS_DeviceAddressBuffer buf1, MQS_DeviceAddressBuffer buf2)
        {
            return buf1.Compare(buf2);
        }
    }

    [Serializable]
    [SuppressMessage("Microsoft.Naming", "CA1707")]
    public class MQS_DBInformationBuffer : ManagedBuffer
    {
        unsafe public void Fill(s_QS_DBInformation* dbInfo)
        {
            Fill((System.IntPtr)dbInfo, 776);
        }

        unsafe public void Extract(s_QS_DBInformation* dbInfo)
        {
            Extract((System.IntPtr)dbInfo, 776);
        }
    }

    [Serializable]
    public class MQS_IpAddressBuffer : ManagedBuffer
    {
        /// <summary>
        /// Takes a plain byte pointer instead of a struct pointer and copies 16 bytes from it.
        /// </summary>
        unsafe public void Fill(byte* ip)
        {
            Fill((System.IntPtr)ip, 16);
        }

        unsafe public void Extract(byte* ip)
        {
            Extract((System.IntPtr)ip, 16);
        }
    }

    [Serializable]
    public class MQS_MonitorAndRectBuffer : ManagedBuffer
    {
        unsafe public void Fill(s_QS_MonitorAndRect* monitorAndRect)
        {
            Fill((System.IntPtr)monitorAndRect, 24);
        }

        unsafe public void Extract(s_QS_MonitorAndRect* monitorAndRect)
        {
            Extract((System.IntPtr)monitorAndRect, 24);
        }
    }

    [Serializable]
    public class MQS_SiteAddressBuffer : ManagedBuffer
    {
        unsafe public void Fill(s_QS_SiteAddress* siteAddress)
        {
            Fill((System.IntPtr)siteAddress, 12);
        }

        unsafe public void Extract(s_QS_SiteAddress* siteAddress)
        {
            Extract((System.IntPtr)siteAddress, 12);
        }
    }

    public class MQS_TimeBuffer : ManagedBuffer
    {
        unsafe public void Fill(s_QS_Time* time)
        {
            Fill((System.IntPtr)time, 8);
        }

        unsafe public void Extract(s_QS_Time* time)
        {
            Extract((System.IntPtr)time, 8);
        }
    }

    public class MQS_MoreInfoUserNotify : ManagedBuffer
    {
        unsafe public void Fill(s_QS_MoreInfoUserNotify* notifyInfo)
        {
            Fill((System.IntPtr)notifyInfo, 1348);
        }

        unsafe public void Extract(s_QS_MoreInfoUserNotify* notifyInfo)
        {
            Extract((System.IntPtr)notifyInfo, 1348);
        }
    }

    public class MQS_MoreInfoRestartApplication : ManagedBuffer
    {
        unsafe public void Fill(s_QS_MoreInfoRestartApplication* moreInfo)
        {
            Fill((System.IntPtr)moreInfo, 4);
        }

        unsafe public void Extract(s_QS_MoreInfoRestartApplication* moreInfo)
        {
            Extract((System.IntPtr)moreInfo, 4);
        }
    }

    public class MQS_MoreInfoRestartComputer : ManagedBuffer
    {
        unsafe public void Fill(s_QS_MoreInfoRestartComputer* moreInfo)
        {
            Fill((System.IntPtr)moreInfo, 4);
        }

        unsafe public void Extract(s_QS_MoreInfoRestartComputer* moreInfo)
        {
            Extract((System.IntPtr)moreInfo, 4);
        }
    }

    public class MQS_MoreInfoDuringInitialization : ManagedBuffer
    {
        unsafe public void Fill(s_QS_MoreInfoDuringInitialization* moreInfo)
        {
            Fill((System.IntPtr)moreInfo, 1048);
        }

        unsafe public void Extract(s_QS_MoreInfoDuringInitialization* moreInfo)
        {
            Extract((System.IntPtr)moreInfo, 1048);
        }
    }

    public class MQS_MsgFPS : ManagedBuffer
    {
        unsafe public void Fill(s_QS_MsgFPS* moreInfo)
        {
            Fill((System.IntPtr)moreInfo, 64);
        }

        unsafe public void Extract(s_QS_MsgFPS* moreInfo)
        {
            Extract((System.IntPtr)moreInfo, 64);
        }
    }

    [Serializable]
    public class MQS_DisplayOnMonitorBuffer : ManagedBuffer
    {
        unsafe public void Fill(s_QS_DisplayOnMonitor* moreInfo)
        {
            Fill((System.IntPtr)moreInfo, 1460);
        }

        unsafe public void Extract(s_QS_DisplayOnMonitor* moreInfo)
        {
            Extract((System.IntPtr)moreInfo, 1460);
        }
    }

    /// <summary>
    /// Holds one MyWorker in a static field, and creating it in the static constructor ties the
    /// native load to the first use of this class.
    /// </summary>
    static public class DllLoader
    {
        /// <summary>
        /// Ties native loading to an object lifetime: construction loads through Loader.Instance(),
        /// and both disposal paths end in Unload.
        /// </summary>
        class MyWorker : IDisposable
        {
            Loader m_loader;

            public MyWorker()
            {
                this.Initialize();
            }

            #region Implementation of IDisposable

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose(bool disposing)
            {
                // Whether disposing is true or false, the call chain ends in Terminate, so both
                // paths unload the same way.
                if (disposing)
                {
                    this.Destroy();
                }
                else
                {
                    this.Release();
                }
            }
            #endregion

            void Destroy()
            {
                this.Release();
            }

            void Release()
            {
                this.Terminate();
            }

            void Initialize()
            {
                // The instance is kept so that Terminate unloads through the same object that did
                // the load.
                m_loader = Loader.Instance();
                m_loader.Load();
            }

            void Terminate()
            {
                m_loader.Unload();
            }
        };

        static DllLoader()
        {
            mt_worker = new MyWorker();
        }

        /// <summary>
        /// The body is empty. Calling it is a static member access, which makes the runtime run the
        /// static constructor, and so the load, before the call returns.
        /// </summary>
        public static void EnsureLoading()
        {
        }

        /// <summary>
        /// The static field keeps the worker reachable for as long as the type is loaded.
        /// </summary>
        static MyWorker mt_worker;
    };

    /// <summary>
    /// Static wrappers over Module1 debug and process queries. The boolean ones treat only a native
    /// result of 1 as true, so 0, -1 or 2 all give false.
    /// </summary>
    public class Debug
    {
        public static bool IsRunningFromCD()
        {
            int ret = Module1.QSR_IsRunningFromCD();
            bool bRunningFromCD;
            if (ret == 1)
                bRunningFromCD = true;
            else
                bRunningFromCD = false;

            return bRunningFromCD;
        }

        /// <summary>
        /// Each non-null name is copied into unmanaged memory as an ANSI string, and a null name is
        /// passed as a null pointer. nDefaultValue goes to Module1.QSR_GetIntFromDebugIni
        /// unchanged, and its result is returned.
        /// </summary>
        public static unsafe int GetIntFromDebugIni(String sSection, String sEntry, int nDefaultValue)
        {
            sbyte* pSection = null;
            sbyte* pEntry = null;

            IntPtr hSection;
            if (sSection != null)
            {
                hSection = Marshal.StringToHGlobalAnsi(sSection);
                pSection = (sbyte*)hSection.ToPointer();
            }

            IntPtr hEntry;
            if (sEntry != null)
            {
                hEntry = Marshal.StringToHGlobalAnsi(sEntry);
                pEntry = (sbyte*)hEntry.ToPointer();
            }

            int res = Module1.QSR_GetIntFromDebugIni(pSection, pEntry, nDefaultValue);

            // Frees only the copies that were made, rebuilding the IntPtr from the stored pointer
            // because the handle locals are assigned only on the non-null path.
            if (pSection != null)
            {
                IntPtr sectionIntPtr = new IntPtr(pSection);
                Marshal.FreeHGlobal(sectionIntPtr);
            }

            if (pEntry != null)
            {
                IntPtr entryIntPtr = new IntPtr(pEntry);
                Marshal.FreeHGlobal(entryIntPtr);
            }

            return res;
        }

        public static bool IsDiagnosticsLogo()
        {
            bool isDiagLogo;
            int res;
            res = Module1.QSR_IsDiagnosticsLogo();

            if (res == 1)
                isDiagLogo = true;
            else
                isDiagLogo = false;

            return isDiagLogo;
        }

        public static bool IsUsingDebugIni()
        {
            bool usingDebugIni;
            int res;
            res = Module1.QSR_IsUsingDebugIni();

            if (res == 1)
                usingDebugIni = true;
            else
                usingDebugIni = false;

            return usingDebugIni;
        }

        public static bool IsDebugRepeatedInfo()
        {
            bool debugRepeatedInfo;
            int res;
            res = Module1.QSR_IsDebugRepeatedInfo();

            if (res == 1)
                debugRepeatedInfo = true;
            else
                debugRepeatedInfo = false;

            return debugRepeatedInfo;
        }

        public static bool IsDebugInfo()
        {
            bool debugInfo;
            int res;
            res = Module1.QSR_IsDebugInfo();

            if (res == 1)
                debugInfo = true;
            else
                debugInfo = false;

            return debugInfo;
        }

        public static bool IsDebugObjectRepeatedInfo(UInt32 nObjectType)
        {
            bool debugInfo;
            int res;
            res = Module1.QSR_IsDebugObjectRepeatedInfo(nObjectType);

            if (res == 1)
                debugInfo = true;
            else
                debugInfo = false;

            return debugInfo;
        }

        public static UInt32 GetDebugFlags()
        {
            return Module1.QSR_GetDebugFlags();
        }

        /// <summary>
        /// Copies the null-terminated native string into a new managed string, so the returned
        /// value does not refer to the native buffer.
        /// </summary>
        public static unsafe String GetWorkingDirectoryName()
        {
            return (new String(Module1.QSR_GetWorkingDirectoryName()));
        }

        public static unsafe String GetApplicationName()
        {
            return (new String(Module1.QSR_GetApplicationName()));
        }

        public static unsafe String GetProcessName()
        {
            return (new String(Module1.QSR_GetProcessName()));
        }

        public static unsafe String GetApplicationNameWithUnderscore(bool bConvertForConfig)
        {
            // The flag crosses to native code as 1 for true or 0 for false.
            return (new String(Module1.QSR_GetApplicationNameWithUnderscore(bConvertForConfig ? 1 : 0)));
        }

        public static unsafe String GetProcessNameWithUnderscore()
        {
            return (new String(Module1.QSR_GetProcessNameWithUnderscore()));
        }

        public static unsafe String GetSELMEVIAPrefix()
        {
            return (new String(Module1.QSR_GetSELMEVIAPrefix()));
        }

        public static ulong GetTickCount()
        {
            return Module1.QSR_GetTickCount();
        }
    };

}
