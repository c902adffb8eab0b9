/*
 * Plain data holders for reply payloads: every class exposes public fields, and the constructors
 * only copy their arguments into those fields without checks, so null or zero values pass through
 * unchanged.
 */
using System;

namespace DalvaTo
{
    public class TimePair
    {
        public DateTime time1;
        public DateTime time2;
    }

    public class EpisodeEndData
    {
        public DateTime episodeEndTime;
    }

    /// <summary>
    /// All fields start at null, zero or false, so any field a reply leaves unset keeps that
    /// default; nothing here derives the percentages from the byte counts.
    /// </summary>
    public class ArchivingProgressData
    {
        public string deviceName = null;

        public string siteName = null;

        public UInt64 numBytesCompletedForDevice = 0;

        public UInt64 numBytesTotalForDevice = 0;

        public UInt64 numBytesCompletedForArchive = 0;

        public UInt64 numBytesTotalForArchive = 0;

        public UInt32 percentForDevice = 0;

        public UInt32 percentForArchive = 0;

        public UInt32 currentDeviceIndex = 0;

        public UInt32 numDevices = 0;

        public MqsArchivingStage stage;

        public Boolean isNeroBurnLibUsed = false;
    }

    public class CurrentUserDetails
    {
        public CurrentUserDetails(string userName, UInt32 userPriority)
        {
            this.UserName = userName;
            this.UserPriority = userPriority;
        }

        public String UserName;

        public UInt32 UserPriority;
    }

    public class PtzInfo
    {
        public PtzInfo(UInt32 nPresets, UInt32 nAuxilliaries)
        {
            this.NumOfPresets = nPresets;
            this.NumAuxilliaries = nAuxilliaries;
        }

        public UInt32 NumOfPresets;

        public UInt32 NumAuxilliaries;
    }

    public class ExportFrameData
    {
        /// <summary>
        /// The array reference itself is stored, so later writes to the caller's array show through
        /// FrameBuffer.
        /// </summary>
        public ExportFrameData(Byte[] frameBuffer, MqsFrameDetails details)
        {
            this.FrameBuffer = frameBuffer;
            this.Details = details;
        }

        public Byte[] FrameBuffer;

        public MqsFrameDetails Details;
    }
}
