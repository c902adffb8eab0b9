using System;
using System.Linq;
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Alarms
{
    /// <summary>
    /// Possible alarm types.
    /// </summary>
    public enum AlarmType: uint
    {
        /// <summary>
        /// Reserved
        /// </summary>
        [XmlEnum("Reserved")]
        [FriendlyName("Reserved")]
        AlarmReserved = 0,

        /// <summary>
        /// External
        /// </summary>
        [XmlEnum("External")]
        [FriendlyName("External")]
        AlarmExternal = 1,

        /// <summary>
        /// Sensor
        /// </summary>
        [XmlEnum("Sensor")]
        [FriendlyName("Sensor")]
        AlarmSensor = 2,

        /// <summary>
        /// ActivityDetection
        /// </summary>
        [XmlEnum("ActivityDetection")]
        [FriendlyName("Activity Detection")]
        AlarmActivityDetection = 3,

        /// <summary>
        /// Video Loss
        /// </summary>
        [XmlEnum("VideoLoss")]
        [FriendlyName("Video Loss")]
        AlarmVideoLoss = 4,

        /// <summary>
        /// Extreme Illumination
        /// </summary>
        [XmlEnum("ExtremeIllumination")]
        [FriendlyName("Extreme Illumination")]
        AlarmExtrimeIllumination = 5,

        /// <summary>
        /// The image layout of the video source changed,
        /// this happen normally after a video loss alarm.
        /// </summary>
        [XmlEnum("VideoReconnection")]
        [FriendlyName("Reconnection")]
        AlarmVideoReconnection = 6,

        /// <summary>
        /// Something unexpected happened on the device.
        /// This alarm type is very vaguely definied and its meaning depends on the model and the
        /// reporting device
        /// </summary>
        [XmlEnum("DeviceMalfunction")]
        [FriendlyName("Malfunction")]
        AlarmDeviceMalfunction = 10,

        /// <summary>
        /// The device has been opened, broken, ripped from it's support.
        /// </summary>
        [XmlEnum("DeviceTamper")]
        [FriendlyName("Device Tamper")]
        AlarmDeviceTamper = 11,

        /// <summary>
        /// This alarm is a special-purpose alarm that is received by VAMP from external
        /// systems to tell VAMP to manufacture a flight recorder bookmark on that system.
        /// This type of alarm does not originate from internal VAMP code, but from
        /// stimulation from outside systems agreed upon by those systems and VAMP. It is
        /// not meant to be distributed to client software.
        /// </summary>
        [XmlEnum("ExternalBookmark")]
        [FriendlyName("External Bookmark")]
        AlarmExternalBookmark = 12,

        /// <summary>
        /// A video analytics alarm something happened in front of a camera.
        /// </summary>
        [XmlEnum("VideoAnalytics")]
        [FriendlyName("Video Analytics Alarm")]
        AlarmVaBit = 0x80000000, 

        /// <summary>
        /// Signals that the video from the camera has changed so much that the source
        /// has become useless.
        /// </summary>
        [XmlEnum("CameraTamper")]
        [FriendlyName("Camera Tamper")]
        AlarmVaCameraTamper = 0x80000001 + 0x10, 

        /// <summary>
        /// Signals that the source has degeneraded into a non-useful state.
        /// </summary>
        [XmlEnum("BadQuality")]
        [FriendlyName("Bad Quality")]
        AlarmVaBadQuality = 0x80000000 + 0x20, 

        /// <summary>
        /// The image has become saturated.
        /// </summary>
        [XmlEnum("BadQualitySaturated")]
        [FriendlyName("Video too saturated")]
        AlarmVaBadQualitySaturated = 0x80000000 + 0x20 + 1, 

        /// <summary>
        /// The image has become too dark.
        /// </summary>
        [XmlEnum("BadQualityDark")]
        [FriendlyName("Video too dark")]
        AlarmVaBadQualityDark = 0x80000000 + 0x20 + 2, 

        /// <summary>
        /// The image has become too noisy.
        /// </summary>
        [XmlEnum("BadQualityNoisy")]
        [FriendlyName("Video too noisy")]
        AlarmVaBadQualityNoisy = 0x80000000 + 0x20 + 3, 

        /// <summary>
        /// The image has become too powerfully shaky.
        /// </summary>
        [XmlEnum("BadQualityShaking")]
        [FriendlyName("Video too shaky")]
        AlarmVaBadQualityShaking = 0x80000000 + 0x20 + 4, 

        /// <summary>
        /// Signals that a foreign object has touched the lens of the camera.
        /// </summary>
        [XmlEnum("CameraBlocked")]
        [FriendlyName("Camera blocked")]
        AlarmVaCameraBlocked = 0x80000000 + 0x20 + 0x10, 

        /// <summary>
        /// The video from the camera went missing.
        /// </summary>
        [XmlEnum("NoVideo")]
        [FriendlyName("No video")]
        AlarmVaNoVideo = 0x80000000 + 0x40, 

        // attivita'

        /// <summary>
        /// A person has started to walk in an area of interest.
        /// </summary>
        [XmlEnum("PersonIntrusion")]
        [FriendlyName("Person moving in an area")]
        AlarmVaPersonIntrusion = 0x80000000 + 1 * 256 + 0 * 4 + 0, 

        /// <summary>
        /// A group of people has gathered in an area of interest.
        /// </summary>
        [XmlEnum("PersonCrowd")]
        [FriendlyName("Crowding")]
        AlarmVaPersonCrowd = 0x80000000 + 1 * 256 + 0 * 4 + 1, 

        /// <summary>
        /// A gang of people has been identified in an area of interest.
        /// </summary>
        [XmlEnum("PersonGang")]
        [FriendlyName("Gang")]
        AlarmVaPersonGang = 0x80000000 + 1 * 256 + 0 * 4 + 2, 
            
        /// <summary>
        /// A person has crossed an imaginary line.
        /// </summary>
        [XmlEnum("PersonCrossingLine")]
        [FriendlyName("Person Crossing a Line")]
        AlarmVaPersonCrossingLine = 0x80000000 + 1 * 256 + 0 * 4 + 3, 

        // aggregate people

        /// <summary>
        /// A person has entered a doorway to slip out before anyone in a set of areas of interest can sound the alarm..
        /// </summary>
        [XmlEnum("PersonTailgating")]
        [FriendlyName("Person Tailgating")]
        AlarmVaPersonTailgating = 0x80000000 + 1 * 256 + 1 * 4 + 0, 

        /// <summary>
        /// A person has remained in a region for a suspiciously long time.
        /// </summary>
        [XmlEnum("PersonLoitering")]
        [FriendlyName("Loitering")]
        AlarmVaPersonLoitering = 0x80000000 + 1 * 256 + 1 * 4 + 1, 

        /// <summary>
        /// A group of people has been recognised in a set of areas of interest.
        /// </summary>
        [XmlEnum("PersonGroupping")]
        [FriendlyName("Grouping")]
        AlarmVaPersonGroupping = 0x80000000 + 1 * 256 + 1 * 4 + 2, 

        /// <summary>
        /// A person has suddenly fallen in an area of interest.
        /// </summary>
        [XmlEnum("PersonFalling")]
        [FriendlyName("Falling Person")]
        AlarmVaPersonFalling = 0x80000000 + 1 * 256 + 1 * 4 + 3, 

        /// <summary>
        /// The number of people in one area of interest has got over a threshold.
        /// </summary>
        [XmlEnum("PersonCountExceeded")]
        [FriendlyName("Person Count Exceeded")]
        AlarmVaPersonCountExceeded = 0x80000000 + 1 * 256 + 2 * 4 + 0,

        /// <summary>
        /// A group of people has remained standing in a set of areas of interest.
        /// </summary>
        [XmlEnum("PersonGroupStanding")]
        [FriendlyName("Group Standing")]
        AlarmVaPersonGroupStanding = 0x80000000 + 1 * 256 + 2 * 4 + 1,

        // vehicles

        /// <summary>
        /// A vehicle is moving in a direction against the arrows that were drawn in the area of interest.
        /// </summary>
        [XmlEnum("VehicleForbiddenDirection")]
        [FriendlyName("Forbiden Direction")]
        AlarmVaVehicleForbiddenDirection = 0x80000000 + 2 * 256 + 0,
        /// <summary>
        /// A vehicle has turned in a not allowed direction.
        /// </summary>
        [XmlEnum("VehicleForbiddenTurn")]
        [FriendlyName("Foirbidden Turn")]
        AlarmVaVehicleForbiddenTurn = 0x80000000 + 2 * 256 + 1,
        /// <summary>
        /// A vehicle has done a forbidden U-turn.
        /// </summary>
        [XmlEnum("VehicleForbiddenUturn")]
        [FriendlyName("Foirbidden U-Turn")]
        AlarmVaVehicleForbiddenUturn = 0x80000000 + 2 * 256 + 2,
        /// <summary>
        /// A vehicle has stopped in a parking-forbidden lane, region, or direction.
        /// </summary>
        [XmlEnum("VehicleForbiddenParking")]
        [FriendlyName("Forbidden Parking")]
        AlarmVaVehicleForbiddenParking = 0x80000000 + 2 * 256 + 3,
        /// <summary>
        /// A vehicle has gone beyond a speed limit or has slowed down too much.
        /// </summary>
        [XmlEnum("VehicleSpeeding")]
        [FriendlyName("Speeding")]
        AlarmVaVehicleSpeeding = 0x80000000 + 2 * 256 + 8 * 4 + 0,
        /// <summary>
        /// A vehicle has gone beyond a speed limit or has slowed down too much.
        /// </summary>
        [XmlEnum("VehicleSlowing")]
        [FriendlyName("Slowing")]
        AlarmVaVehicleSlowing = 0x80000000 + 2 * 256 + 8 * 4 + 1,
        /// <summary>
        /// A vehicle has entered an area of interest.
        /// </summary>
        [XmlEnum("VehicleIntrusion")]
        [FriendlyName("Vehicle moving in an area")]
        AlarmVaVehicleIntrusion = 0x80000000 + 2 * 256 + 8 * 4 + 2,
        /// <summary>
        /// A vehicle has crossed an imaginary line.
        /// </summary>
        [XmlEnum("VehicleCrossingLine")]
        [FriendlyName("Vehicle Crossing a Line")]
        AlarmVaVehicleCrossingLine = 0x80000000 + 2 * 256 + 8 * 4 + 3,
        /// <summary>
        /// A vehicle has stopped in an area of interest.
        /// </summary>
        [XmlEnum("VehicleStopped")]
        [FriendlyName("Stopped Vehicle")]
        AlarmVaVehicleStopped = 0x80000000 + 2 * 256 + 9 * 4 + 0,
        /// <summary>
        /// A vehicle has slipped in right after another one.
        /// </summary>
        [XmlEnum("VehicleTailgating")]
        [FriendlyName("Vehicle Tailgating")]
        AlarmVaVehicleTailgating = 0x80000000 + 2 * 256 + 9 * 4 + 1,

        /// <summary>
        /// The number of vehicles in one area of interest has got over a threshold.
        /// </summary>
        [XmlEnum("VehicleCountExceeded")]
        [FriendlyName("Vehicle Count Exceeded")]
        AlarmVaVehicleCountExceeded = 0x80000000 + 2 * 256 + 9 * 4 + 2,

        // seascape

        /// <summary>
        /// A vessel has been detected in the sea. It equals VehicleIntrusion in real life.
        /// </summary>
        [XmlEnum("Vessel")]
        [FriendlyName("Vessel")]
        AlarmVaVessel = 0x80000000 + 3 * 256 + 0,

        /// <summary>
        /// An object has been left behind.
        /// </summary>
        [XmlEnum("ObjectAbandoned")]
        [FriendlyName("Abandoned Object")]
        AlarmVaObjectAbandoned = 0x80000000 + 4 * 256 + 0 * 4 + 0,
        /// <summary>
        /// A guarded object is no longer there.
        /// </summary>
        [XmlEnum("ObjectMissing")]
        [FriendlyName("Missing Object")]
        AlarmVaObjectMissing = 0x80000000 + 4 * 256 + 0 * 4 + 1,
        /// <summary>
        /// A guarded object has been tampered with.
        /// </summary>
        [XmlEnum("ObjectAssetsProtection")]
        [FriendlyName("Assets Protection")]
        AlarmVaObjectAssetsProtection = 0x80000000 + 4 * 256 + 0 * 4 + 2,
        /// <summary>
        /// An unmovable object has appeared in an area of interest.
        /// </summary>
        [XmlEnum("ObjectObstacleDetected")]
        [FriendlyName("Obstacle Detected")]
        AlarmVaObjectObstacleDetected = 0x80000000 + 4 * 256 + 0 * 4 + 3
    }
}
