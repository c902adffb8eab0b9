/*
 * Holds a device map, which is a list of per-transmitter device lists, and moves it to and from
 * files, strings and byte arrays through a generic serializer. That serializer uses the JSON
 * data-contract serializer for SerializationKind.Json and the XML DataContractSerializer for every
 * other kind. It turns any SystemException into false or default, so the SystemDeviceMap wrappers
 * detect failure by a false or null result rather than an exception. Content comparison runs from
 * SystemDeviceMap down through TxDeviceMap to DeviceData and ignores list order at both levels,
 * and UpdateTxDeviceMapItem uses it to report whether a map really changed. File reads and writes
 * share one static lock and give up after five seconds.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;

#pragma warning restore 1591

namespace LorraVel.ManagedUtil.Settings
{
    /// <summary>
    /// Summary description for Serializer.
    /// </summary>
    public class Serializer<TData>
    {
        /// <summary>
        /// Returns true once the object is written. Any SystemException from the serializer, such
        /// as a serialization or I/O error, yields false instead. The U1 marshalling makes the bool
        /// a single byte for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteToStream(TData data, Stream outputStream, SerializationKind kind)
        {
            try
            {
                // Any kind other than Json, including Xml, takes the DataContractSerializer
                // branch.
                if (kind == SerializationKind.Json)
                {
                    DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(typeof(TData));
                    jsonSerializer.WriteObject(outputStream, data);
                }
                else
                {
                    DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(TData));
                    dataContractSerializer.WriteObject(outputStream, data);
                }
                return true;
            }
            catch (SystemException)
            {
                return false;
            }
        }

        /// <summary>
        /// Mirrors WriteToStream, so the kind must be the one used when writing. Any
        /// SystemException returns default(TData), which is null for a class such as
        /// SystemDeviceMap.
        /// </summary>
        public static TData ReadFromStream(Stream inputStream, SerializationKind kind)
        {
            try
            {
                if (kind == SerializationKind.Json)
                {
                    DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(typeof(TData));
                    return (TData)jsonSerializer.ReadObject(inputStream);
                }

                DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(TData));
                return (TData)dataContractSerializer.ReadObject(inputStream);
            }
            catch (SystemException)
            {
                return default(TData);
            }
        }
    }
}

namespace LorraVel.ManagedUtil.Settings
{

    /// <summary>
    /// One device of a transmitter. Public fields and a parameterless constructor let the
    /// serializers create and fill it.
    /// </summary>
    public class DeviceData
    {
        public MQS_DeviceAddress devAddr;
        public String name;
        public bool isPtz;

        //
        // Constructors
        //
        public DeviceData(MQS_DeviceAddress da, string nm, [MarshalAs(UnmanagedType.U1)] bool ptz)
        {
            devAddr = da;
            name = nm;
            isPtz = ptz;
        }
        public DeviceData() { }

        //
        // Methods
        //
        [return: MarshalAs(UnmanagedType.U1)]
        public bool EqualsByContents(DeviceData dd)
        {
            // devAddr is not part of this comparison. TxDeviceMap.EqualsByContents checks
            // addresses separately before calling here.
            return ((this.name == dd.name) && (this.isPtz == dd.isPtz));
        }
    }

    /// <summary>
    /// Devices of one transmitter, identified by the pair txType and txId.
    /// </summary>
    public class TxDeviceMap
    {
        /// <summary>
        /// Together with txId this forms the key that OfTx matches on.
        /// </summary>
        public UInt32 txType;
        public MQS_SiteId txId;
        public String txName;
        /// <summary>
        /// Read through Count by EqualsByContents, so it must be non-null before any comparison.
        /// </summary>
        public List<DeviceData> devices;

        //
        // Constructors
        //
        public TxDeviceMap(UInt32 st, MQS_SiteId sid, string nm, List<DeviceData> ds)
        {
            txType = st;
            txId = sid;
            txName = nm;
            devices = ds;
        }
        /// <summary>
        /// Leaves txId and devices null, so OfTx and EqualsByContents cannot be called until a
        /// deserializer or caller fills them.
        /// </summary>
        public TxDeviceMap()
        {
            txType = 0;
            txId = null;
            txName = "";
            devices = null;
        }

        //
        // Methods
        //
        [return: MarshalAs(UnmanagedType.U1)]
        public bool OfTx(UInt32 st, MQS_SiteId sid)
        {
            // Identity test used by SystemDeviceMap.UpdateTxDeviceMapItem. txId must be non-null
            // because EqualsTo is called on it.
            return ((this.txType == st) && (this.txId.EqualsTo(sid)));
        }

        /// <summary>
        /// Compares name and device list only, not txType or txId, which OfTx covers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool EqualsByContents(TxDeviceMap tdm)
        {
            if (this.txName != tdm.txName) return false;

            if (tdm.devices.Count != this.devices.Count) return false;
            
            //
            // NB: We only assume an arbitrary order of elements in the device list
            //
            foreach (DeviceData dd0 in tdm.devices)
            {
                // Each device of the argument must have a device here with the same address and
                // contents. With equal counts, lists [A,B] and [B,A] compare equal. The search is
                // quadratic in the device count.
                bool found = false;
                foreach (DeviceData dd1 in this.devices)
                {
                    if (dd0.devAddr.EqualsTo(dd1.devAddr) && dd0.EqualsByContents(dd1))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return false;
            }

            return true;
        }
    } // TxDeviceMap

    /// <summary>
    /// Whole device map: one TxDeviceMap per transmitter, compared, updated and serialized as a
    /// unit.
    /// </summary>
    public class SystemDeviceMap
    {
        public List<TxDeviceMap> txDeviceMaps = new List<TxDeviceMap>();

        //
        // Constructor
        //
        public SystemDeviceMap() 
        {
            // DllLoader.EnsureLoading runs when the type is first touched and again on every
            // construction.
            DllLoader.EnsureLoading();
        }

        static SystemDeviceMap()
        {
            DllLoader.EnsureLoading();
        }

        //
        // Methods
        //
        [return: MarshalAs(UnmanagedType.U1)]
        public bool EqualsByContents(SystemDeviceMap sdm)
        {
            // Same order-free scheme as TxDeviceMap.EqualsByContents, one level up. Counts must
            // match, then each entry of the argument needs a content-equal entry here; two maps
            // holding the same transmitters in reverse order are equal.
            if (sdm.txDeviceMaps.Count != this.txDeviceMaps.Count) return false;

            //
            // NB: We only assume an arbitrary order of elements in the txDeviceMap list
            //
            foreach (TxDeviceMap tdm0 in sdm.txDeviceMaps)
            {
                bool found = false;
                foreach (TxDeviceMap tdm1 in this.txDeviceMaps)
                {
                    if (tdm0.EqualsByContents(tdm1))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found) return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts or replaces the entry with the same txType and txId. Returns false only when
        /// such an entry already has the same contents. Otherwise it replaces that entry at its
        /// index or appends, and returns true, so callers can use the result as a changed flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool UpdateTxDeviceMapItem(TxDeviceMap txMap)
        {
            int idx = -1;
            TxDeviceMap tdm;
            for (int i = 0; i < this.txDeviceMaps.Count; ++i)
            {
                tdm = this.txDeviceMaps[i];
                // Only the first matching entry is considered.
                if (tdm.OfTx(txMap.txType, txMap.txId))
                {
                    if (tdm.EqualsByContents(txMap)) return false;
                    idx = i;
                    break;
                }
            }
            if (idx >= 0)
            {
                // RemoveAt then Insert at the same index keeps the list order. The old object is
                // dropped, not updated.
                txDeviceMaps.RemoveAt(idx);
                txDeviceMaps.Insert(idx, txMap);
            }
            else
            {
                txDeviceMaps.Add(txMap);
            }
            return true;
        }

        /// <summary>
        /// One lock shared by every instance and by both file reading and writing, so within this
        /// process a read cannot overlap a write.
        /// </summary>
        static object mt_locker = new object();
        
        //
        // Serialization
        //

        [return: MarshalAs(UnmanagedType.U1)]
        public bool WriteToFile(string fileNameWithoutExt)
        {
            // The public file entry points default to XML, whereas the string and buffer forms
            // default to JSON.
            return WriteToFile(fileNameWithoutExt, SerializationKind.Xml);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal bool WriteToFile(string fileNameWithoutExt, SerializationKind kind)
        {
            // Every non-Json kind gets .xml, matching the serializer choice made in Serializer.
            string ext = (kind == SerializationKind.Json) ? ".json" : ".xml";
            string fn = fileNameWithoutExt + ext;

            // Waits up to 5000 ms for the lock; on timeout nothing is written and false is
            // returned. Monitor is re-entrant, so a thread already holding the lock enters at
            // once.
            if (System.Threading.Monitor.TryEnter(mt_locker, 5000))
            {
                try
                {
                    // FileMode.Create makes a new file or truncates an existing one before
                    // writing.
                    using (FileStream stream = new FileStream(fn, FileMode.Create))
                    {
                        bool bSuccess = Serializer<SystemDeviceMap>.WriteToStream(this, stream, kind);
                        if (bSuccess)
                            Module1.ODS_BASIC(128, string.Format("SystemDeviceMap::WriteToFile[{0}; {1}] - OK!\n", kind, fn), 0, 0, 0, 0);
                        else
                            Module1.ODS_BASIC(1, string.Format("SystemDeviceMap::WriteToFile[{0}; {1}] - Failed\n", kind, fn), 0, 0, 0, 0);
                        return bSuccess;
                    }
                }
                finally
                {
                    // Released in finally so an exception while opening or writing still frees the
                    // lock for other threads.
                    System.Threading.Monitor.Exit(mt_locker);
                }
            }
            return false;
        }

        public static SystemDeviceMap ReadFromFile(string fileNameWithoutExt)
        {
            return ReadFromFile(fileNameWithoutExt, SerializationKind.Xml);
        }

        internal static SystemDeviceMap ReadFromFile(string fileNameWithoutExt, SerializationKind kind)
        {
            string ext = (kind == SerializationKind.Json) ? ".json" : ".xml";
            string fn = fileNameWithoutExt + ext;
            if (System.Threading.Monitor.TryEnter(mt_locker, 5000))
            {
                try
                {
                    // A missing file is reported and gives null. That is the same result as a
                    // parse failure or a lock timeout, so the return value alone does not tell
                    // these cases apart.
                    if (!File.Exists(fn))
                    {
                        Module1.ODS_BASIC(1, string.Format("SystemDeviceMap::ReadFromFile[{0}] - File doesn't exist\n", fn), 0, 0, 0, 0);
                        return null;
                    }
                    using (FileStream stream = new FileStream(fn, FileMode.Open))
                    {
                        SystemDeviceMap sdm = Serializer<SystemDeviceMap>.ReadFromStream(stream, kind);
                        if (sdm != null)
                            Module1.ODS_BASIC(128, string.Format("SystemDeviceMap::ReadFromFile[{0}; {1}] - OK!\n", kind, fn), 0, 0, 0, 0);
                        else
                            Module1.ODS_BASIC(1, string.Format("SystemDeviceMap::ReadFromFile[{0}; {1}] - Failed\n", kind, fn), 0, 0, 0, 0);
                        return sdm;
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(mt_locker);
                }
            }
            return null;
        }

        protected string WriteToString()
        {
            return WriteToString(SerializationKind.Json);
        }

        internal string WriteToString(SerializationKind kind)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                if (!Serializer<SystemDeviceMap>.WriteToStream(this, stream, kind)) return null;
                // WriteObject leaves the position at the end; without rewinding, ReadToEnd would
                // return an empty string.
                stream.Position = 0;
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    string str = reader.ReadToEnd();
                    return str;
                }
            }
        }

        protected static SystemDeviceMap ReadFromString(string str)
        {
            return ReadFromString(str, SerializationKind.Json);
        }

        internal static SystemDeviceMap ReadFromString(string str, SerializationKind kind)
        {
            byte[] buf;
            SystemDeviceMap devMap;
        
            // str must not be null: Encoding.UTF8.GetBytes throws on null, and nothing here
            // catches it.
            buf = System.Text.Encoding.UTF8.GetBytes(str);

            using (MemoryStream stream = new MemoryStream(buf))
            {
                // Returns null when the text cannot be parsed for the given kind.
                devMap = Serializer<SystemDeviceMap>.ReadFromStream(stream, kind);
                return devMap;
            }
        }

        public Byte[] WriteToBuffer()
        {
            return WriteToBuffer(SerializationKind.Json);
        }

        internal Byte[] WriteToBuffer(SerializationKind kind)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                if (!Serializer<SystemDeviceMap>.WriteToStream(this, ms, kind)) 
                {
                    Module1.ODS_BASIC(1, string.Format("SystemDeviceMap::WriteToBuffer[{0}] - Failed\n", kind), 0, 0, 0, 0);
                    return null;
                }
                // ToArray copies the whole stream regardless of Position, so unlike WriteToString
                // no rewind is needed.
                Byte[] buf = ms.ToArray();
                return buf;
            }
        }
        public static SystemDeviceMap ReadFromBuffer(Byte[] buf)
        {
            return ReadFromBuffer(buf, SerializationKind.Json);
        }
        internal static SystemDeviceMap ReadFromBuffer(Byte[] buf, SerializationKind kind)
        {
            SystemDeviceMap devMap = null;
            // buf must not be null, because the MemoryStream constructor throws on null outside
            // the serializer's catch.
            using (MemoryStream ms = new MemoryStream(buf))
            {
                devMap = Serializer<SystemDeviceMap>.ReadFromStream(ms, kind);
                if (devMap == null)
                {
                    Module1.ODS_BASIC(1, string.Format("SystemDeviceMap::ReadFromBuffer[{0}] - Failed\n", kind), 0, 0, 0, 0);
                    return null;
                }
                return devMap;
            }
        }

        /// <summary>
        /// Separate XML path through XmlSerializer rather than the data-contract serializers, so
        /// its XML does not follow the format that WriteToFile produces.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool WriteTo(TextWriter writer)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SystemDeviceMap));
                xmlSerializer.Serialize(writer, this);
                return true;
            }
            catch (SystemException)
            {
                return false;
            }
        }

        /// <summary>
        /// Counterpart of WriteTo. Returns null on any SystemException, including the
        /// InvalidOperationException that XmlSerializer raises for malformed XML.
        /// </summary>
        private static SystemDeviceMap ReadFrom(TextReader reader)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SystemDeviceMap));
                SystemDeviceMap devMap = (SystemDeviceMap)xmlSerializer.Deserialize(reader);
                return devMap;
            }
            catch (SystemException)
            {
                return null;
            }
        }
    } // class SystemDeviceMap
} // end of namespace "LorraVel.ManagedUtil.Settings"
