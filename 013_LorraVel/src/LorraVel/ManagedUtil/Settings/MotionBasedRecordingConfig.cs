using System;
using System.Collections.Generic;
using LorraVel.ManagedUtil;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace LorraVel.ManagedUtil.Settings
{
    //This object represents the necessary information to configure recording policies for a particular motion based on entity
    //trigger. One entity can respond to different motion types with different policies for both onMotion and offMotion.
    //Wihin a MotionBasedRecordingConfig, there are multiple collections of policies with each collection representing a trigger for
    //an entity

    // defines a single recording policy
    public class RecordingPolicy
    {
        /// <summary>
        /// Defaults hold for a policy built in code and for any element missing from the XML, since
        /// XmlSerializer keeps constructor values.
        /// </summary>
        uint m_nQuality = 2u;
        uint m_nFramesPerSecond = 30u;
        
        /// <summary>
        /// XmlSerializer requires a public parameterless constructor to build this type on load.
        /// </summary>
        public RecordingPolicy()
        {
        }
        
        public uint Quality
        {
            get { return m_nQuality; }
            set { m_nQuality = value; }
        }
        
        public uint FramesPerSecond
        {
            get { return m_nFramesPerSecond; }
            set { m_nFramesPerSecond = value; }
        }
        
        public String ToXml() { return XmlSerializator.SerializeObject(this); }
        
        public static RecordingPolicy FromXml(String xml) { return (RecordingPolicy)XmlSerializator.DeserializeObject(xml, typeof(RecordingPolicy)); }
    }

    //This object represents configuration information for a single device. It defines
    //the activation state for both onMotion and offMotion events. Associated with this configuartion
    //is the policy to be applied for onMotion and offMotion events as well as the recording time after motion
    public class DeviceMotionRecording
    {
        bool m_bActivatedOnMotion;
        bool m_bActivatedOffMotion;
        /// <summary>
        /// Both policies start null, so callers must check before reading Quality or
        /// FramesPerSecond even when the matching Activated flag is set.
        /// </summary>
        RecordingPolicy m_OnMotionPolicy;
        RecordingPolicy m_OffMotionPolicy;
        uint m_nPostMotionRecordingTime;

        string m_sTxName;
        string m_sDeviceName;
        string m_sDeviceAddressString;
        int m_nCameraSystem;

        public DeviceMotionRecording()
        {
            // Only the address string is given a non-null default; TxName and DeviceName stay null
            // until set or loaded.
            m_sDeviceAddressString = string.Empty;
            m_nCameraSystem = 0;
            m_bActivatedOnMotion = false;
            m_bActivatedOffMotion = false;
            m_OnMotionPolicy = null;
            m_OffMotionPolicy = null;
            // Default post-motion time; if the unit is milliseconds this is 15 seconds, and
            // loading XML that omits the element keeps it.
            m_nPostMotionRecordingTime = 15000u;
        }

        public string DeviceAddressString
        {
            get { return m_sDeviceAddressString; }
            set { m_sDeviceAddressString = value; }
        }
        public string TxName
        {
            get { return m_sTxName; }
            set { m_sTxName = value; }
        }
        public int CameraSystem
        {
            get { return m_nCameraSystem; }
            set { m_nCameraSystem = value; }
        }
        public string DeviceName
        {
            get { return m_sDeviceName; }
            set { m_sDeviceName = value; }
        }
        public bool ActivatedOnMotion
        {
            get { return m_bActivatedOnMotion; }
            set { m_bActivatedOnMotion = value; }
        }
        public RecordingPolicy OnMotionPolicy
        {
            get { return m_OnMotionPolicy; }
            set { m_OnMotionPolicy = value; }
        }
        public bool ActivatedOffMotion
        {
            get { return m_bActivatedOffMotion; }
            set { m_bActivatedOffMotion = value; }
        }
        public RecordingPolicy OffMotionPolicy
        {
            get { return m_OffMotionPolicy; }
            set { m_OffMotionPolicy = value; }
        }
        public uint PostMotionRecordingTime
        {
            get { return m_nPostMotionRecordingTime; }
            set { m_nPostMotionRecordingTime = value; }
        }

        public String ToXml()
        {
            return XmlSerializator.SerializeObject(this);
        }
        public static DeviceMotionRecording FromXml(String xml)
        {
            return (DeviceMotionRecording)XmlSerializator.DeserializeObject(xml, typeof(DeviceMotionRecording));
        }
    }

    //This object represents all the configuration information perferning to motionbased recording for a specific capture
    //system on the program
    public class MotionBasedRecordingConfig
    {
        string m_sUserID;
        List<DeviceMotionRecording> m_items;

        /// <summary>
        /// The list is stored as passed, not copied, so later changes by the caller show up here; a
        /// null list leaves Items null.
        /// </summary>
        public MotionBasedRecordingConfig(string userID, List<DeviceMotionRecording> items)
        {
            m_sUserID = userID;
            m_items = items;
        }
        /// <summary>
        /// Used by XmlSerializer; Items must be non-null here because the property has no setter,
        /// so the serializer fills this list in place.
        /// </summary>
        public MotionBasedRecordingConfig()
        {
            m_items = new List<DeviceMotionRecording>();
        }

        /// <summary>
        /// Written as an attribute on the root element rather than as a child element.
        /// </summary>
        [XmlAttribute]
        public string UserIdString
        {
            get { return m_sUserID; }
            set { m_sUserID = value; }
        }

        public List<DeviceMotionRecording> Items { [XmlInclude(typeof(DeviceMotionRecording))] get { return m_items; } }

        public String ToXml()
        {
            return XmlSerializator.SerializeObject(this);
        }

        /// <summary>
        /// Returns null when the text cannot be parsed, so callers must check before using Items.
        /// </summary>
        public static MotionBasedRecordingConfig FromXml(String xml)
        {
            return (MotionBasedRecordingConfig)XmlSerializator.DeserializeObject(xml, typeof(MotionBasedRecordingConfig));
        }
    }
}
