/*
 * Keeps the devices picked for viewing and mirrors them in a WinForms list box. DevInfo pairs a
 * DeviceIdentity with its MqsSiteInfo. SelectContainer owns a list of these, refuses a second
 * entry whose deviceAddress equals one it already holds, and rebuilds the list box text after
 * every add or remove. LiveTxDevice and DatabaseTxDevice both implement ITxDevice. The first also
 * carries a site identity and IP address; the second carries a site identity, database
 * information, and an assistant site with its IP address.
 */
using System;
using System.Collections.Generic;
using DalvaTo;
using System.Windows.Forms;

namespace DalvaToDemo
{
    public class DevInfo
    {
        public DevInfo(DeviceIdentity d, MqsSiteInfo s) {
            Device = d;
            SiteInfo = s;
        }

        public DeviceIdentity Device { get; private set; }
        public MqsSiteInfo SiteInfo { get; private set; }
    }


    interface ITxDevice
    {
        DeviceIdentity Dev { get; }
    }


    class LiveTxDevice : ITxDevice
    {
        public LiveTxDevice(DeviceIdentity dev, SiteIdentity tx, System.Net.IPAddress txIP) {
            m_devIdentity = dev;
            m_txIdentity = tx;
            m_txIP = txIP;
        }

        public DeviceIdentity Dev
        {
            get { return m_devIdentity; }
        }

        public SiteIdentity Tx
        {
            get { return m_txIdentity; }
        }
        public System.Net.IPAddress TxIP
        {
            get { return m_txIP; }
        }
        private DeviceIdentity m_devIdentity;
        private SiteIdentity m_txIdentity;
        private System.Net.IPAddress m_txIP;
    }


    class DatabaseTxDevice : ITxDevice
    {
        public DatabaseTxDevice(DeviceIdentity dev, SiteIdentity tx, MqsDBInformation dbInfo, SiteIdentity assistantSite, System.Net.IPAddress assistantIP) {
            m_devIdentity = dev;
            m_txIdentity = tx;
            m_dbInfo = dbInfo;
            m_assistantSite = assistantSite;
            m_assistantIP = assistantIP;
        }

        public DeviceIdentity Dev
        {
            get { return m_devIdentity; }
        }

        public SiteIdentity Tx
        {
            get { return m_txIdentity; }
        }
        public MqsDBInformation Database
        {
            get { return m_dbInfo; }
        }
        public SiteIdentity Assistant
        {
            get { return m_assistantSite; }
        }
        public System.Net.IPAddress AssistantIP
        {
            get { return m_assistantIP; }
        }


        private DeviceIdentity m_devIdentity;
        private SiteIdentity m_txIdentity;
        private MqsDBInformation m_dbInfo;
        private SiteIdentity m_assistantSite;
        private System.Net.IPAddress m_assistantIP;
    }


    class SelectContainer
    {
        private ListBox myListBox;
        /// <summary>
        /// Row i of the list box always shows entry i of this list, because Refresh adds rows in
        /// list order.
        /// </summary>
        private List<DevInfo> myDevInfos;

        public SelectContainer(ListBox selectedDevicesListBox) {
            myListBox = selectedDevicesListBox;
            myDevInfos = new List<DevInfo>();
        }

        public IEnumerable<DevInfo> DevInfos
        {
            get { return myDevInfos; }
        }

        public IEnumerable<DeviceIdentity> DeviceIdentities
        {
            get
            {
                foreach (DevInfo d in myDevInfos)
                {
                    yield return d.Device;
                }
            }
        }

        public int Count
        {
            get
            {
                return myDevInfos.Count;
            }
        }

        /// <summary>
        /// Duplicates are judged by deviceAddress alone, so the same address with a different site
        /// still returns false, leaving both the list and the list box unchanged. On success the
        /// entry is appended and the box redrawn.
        /// </summary>
        public bool AddDevice(DeviceIdentity device, MqsSiteInfo site) {
            foreach(DevInfo d in myDevInfos) {
                if(d.Device.deviceAddress.Equals(device.deviceAddress)) {
                    return false;
                }
            }
            myDevInfos.Add(new DevInfo(device, site));
            Refresh();

            return true;
        }

        /// <summary>
        /// SelectedIndex is -1 when no row is selected, so nothing is removed then. Otherwise the
        /// selected row's index is used directly as the list index, which is valid only because
        /// Refresh keeps the rows in list order.
        /// </summary>
        public void RemoveCurrentDevice() {
            if (myListBox.SelectedIndex >= 0)
            {
                myDevInfos.RemoveAt(myListBox.SelectedIndex);
                Refresh();
            }
        }

        /// <summary>
        /// Clearing first and re-adding every entry means each row reads "name; siteName", for
        /// example "Cam A; Site 1", in list order.
        /// </summary>
        private void Refresh() {
            myListBox.Items.Clear();
            foreach(DevInfo d in myDevInfos) {
                myListBox.Items.Add(d.Device.name + "; " + d.SiteInfo.siteName);
            }
        }

    }


}
