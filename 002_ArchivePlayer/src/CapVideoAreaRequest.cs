/*
 * Defines the request objects passed to a video area. An abstract base records a
 * VideoAreaRequestType, and each concrete class fixes that type in its constructor and carries its
 * arguments as read-only properties. A consumer can switch on RequestType and cast to the matching
 * class. Bookmark record set requests derive from an intermediate class that adds a settable Rect
 * value, unlike the other requests, whose data is fixed at construction.
 */
using System.Collections.Generic;
using System;

namespace ArchivePlayer
{
    public abstract class CapVideoAreaRequest
    {
        /// <summary>
        /// Set once by the derived constructor and exposed without a setter, so a request's type
        /// cannot change afterwards.
        /// </summary>
        private VideoAreaRequestType  m_eRequestType;
        
        protected CapVideoAreaRequest(VideoAreaRequestType eRequestType)
        {
            m_eRequestType = eRequestType;
        }

        public VideoAreaRequestType RequestType
        {
            get { return m_eRequestType; }
        }
    }


    /// <summary>
    /// Abstract layer for requests that also carry Rect; only the two bookmark record set requests
    /// derive from it here.
    /// </summary>
    public abstract class CapVideoAreaRectRequest : CapVideoAreaRequest
    {
        protected CapVideoAreaRectRequest(VideoAreaRequestType eRequestType) :
            base(eRequestType)
        {
        }

        /// <summary>
        /// Unlike the constructor-fixed values of other requests, Rect is assigned after
        /// construction and stays 0 until then.
        /// </summary>
        public int Rect { get; set; }
    }


    /// <summary>
    /// Carries no data; the request type alone identifies the action.
    /// </summary>
    public class CapVideoAreaRequestActivatePlaybacks : CapVideoAreaRequest
    {    
        public CapVideoAreaRequestActivatePlaybacks() 
            : base(VideoAreaRequestType.ActivatePlaybacks)
        {
        }
    }
    
    public class CapVideoAreaRequestDeactivatePlaybacks : CapVideoAreaRequest
    {    
        public CapVideoAreaRequestDeactivatePlaybacks() 
            : base(VideoAreaRequestType.DeactivatePlaybacks)
        {
        }
    }
    
    public class CapVideoAreaRequestRemoveActivePlaybacks : CapVideoAreaRequest
    {
        private List<uint>            m_aPlaybacksToRemove;
        
        public CapVideoAreaRequestRemoveActivePlaybacks(List<uint> aActivePlaybacksToRemove) 
            : base(VideoAreaRequestType.RemoveActivePlaybacks)
        {
            // Stores the caller's list reference, so later changes to that list are visible
            // through PlaybacksToRemove.
            m_aPlaybacksToRemove  = aActivePlaybacksToRemove;
        }

        public List<uint> PlaybacksToRemove
        {
            get { return m_aPlaybacksToRemove; }
        }
    }


    public class CapVideoAreaRequestMovePlaybacks : CapVideoAreaRequest
    {
        /// <summary>
        /// Passed through unchanged for the consumer to act on.
        /// </summary>
        private DalvaTo.MqsMoveType m_eMoveType;

        public CapVideoAreaRequestMovePlaybacks(DalvaTo.MqsMoveType eMoveType)
            : base(VideoAreaRequestType.MovePlaybacks)
        {
            m_eMoveType = eMoveType;
        }

        public DalvaTo.MqsMoveType MoveType
        {
            get { return m_eMoveType; }
        }
    }

    public class CapVideoAreaRequestMovePlaybacksToTime : CapVideoAreaRequest
    {
        private DateTime m_dtMoveTime;

        public CapVideoAreaRequestMovePlaybacksToTime(DateTime dtMoveTime)
            : base(VideoAreaRequestType.MovePlaybacksToTime)
        {
            // The target time is kept as given, with no range check against playback limits here.
            m_dtMoveTime = dtMoveTime;
        }

        public DateTime MoveTime
        {
            get { return m_dtMoveTime; }
        }
    }

    public class CapVideoAreaRequestStartPlay : CapVideoAreaRequest
    {
        /// <summary>
        /// PlayStep is signed while SpeedPercent is unsigned, so only the step can hold a negative
        /// value.
        /// </summary>
        private int m_nPlayStep;
        private uint m_nSpeedPercent;
        private bool m_bGetFrameData;
        private bool m_bEpisodesOnly;

        public CapVideoAreaRequestStartPlay(int nPlayStep, uint nSpeedPercent, bool bGetFrameData, bool bEpisodesOnly)
            : base(VideoAreaRequestType.StartPlay)
        {
            m_nPlayStep = nPlayStep;
            m_nSpeedPercent = nSpeedPercent;
            m_bGetFrameData = bGetFrameData;
            m_bEpisodesOnly = bEpisodesOnly;
        }

        public int PlayStep
        {
            get { return m_nPlayStep; }
        }

        public uint SpeedPercent
        {
            get { return m_nSpeedPercent; }
        }

        public bool GetFrameData
        {
            get { return m_bGetFrameData; }
        }

        public bool EpisodesOnly
        {
            get { return m_bEpisodesOnly; }
        }
    }

    public class CapVideoAreaRequestStopPlay : CapVideoAreaRequest
    {
        /// <summary>
        /// Like the activate and deactivate requests, carries only its type.
        /// </summary>
        public CapVideoAreaRequestStopPlay()
            : base(VideoAreaRequestType.StopPlay)
        {
        }
    }

    public class CapVideoAreaRequestGetPlaybackLimits : CapVideoAreaRequest
    {
        private uint m_nPlaybackID;
        private uint m_nRequestID;

        /// <summary>
        /// Both identifiers are stored as given and read back unchanged through the properties
        /// below.
        /// </summary>
        public CapVideoAreaRequestGetPlaybackLimits(uint nPlaybackID, uint nRequestID)
            : base(VideoAreaRequestType.GetPlaybackLimits)
        {
            m_nPlaybackID = nPlaybackID;
            m_nRequestID = nRequestID;
        }

        public uint PlaybackID
        {
            get { return m_nPlaybackID; }
        }

        public uint RequestID
        {
            get { return m_nRequestID; }
        }
    }


    /// <summary>
    /// Uses the Rect-carrying base, so callers set Rect after constructing it.
    /// </summary>
    public class CapVideoAreaRequestActivateBookmarksRecordSet : CapVideoAreaRectRequest
    {    
        public CapVideoAreaRequestActivateBookmarksRecordSet() 
            : base(VideoAreaRequestType.ActivateBookmarksRecordSet)
        {
        }
    }

    /// <summary>
    /// Same shape as the activate request, differing only in the request type passed to the base.
    /// </summary>
    public class CapVideoAreaRequestDeactivateBookmarksRecordSet : CapVideoAreaRectRequest
    {    
        public CapVideoAreaRequestDeactivateBookmarksRecordSet() 
            : base(VideoAreaRequestType.DeactivateBookmarksRecordSet)
        {
        }
    }
}
