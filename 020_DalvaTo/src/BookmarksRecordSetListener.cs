using System;

namespace DalvaTo
{
    /// Encapsulates the BookmarkRecordSet replies and events
    public unsafe class BookmarksRecordSetListener : ReplyManager, CqxiBookmarksRecordSet.IListener
    {
        /// An enumeration of all the BookmarksRecordSetListener replies.
        public enum ReplyKind
        {
            /// <summary>
            /// Reply kinds are cast to int and used as keys in the ReplyManager tables, so each
            /// value must stay unique within this enum.
            /// </summary>
            Activate = 1,
            Deactivate = 2,
        }

        /// An enumeration of all the BookmarksRecordSetListener events.
        public enum EventKind
        {
            /// <summary>
            /// Event kinds are keyed separately from replies, so this value may repeat a ReplyKind
            /// value without clashing.
            /// </summary>
            NewRecord = 1,
        }

        /// Constructor, keeps a reference to the owning CvnBookmarkRecordSet object.
        public BookmarksRecordSetListener(CvnBookmarkRecordSet owner)
        {
            // The owner is passed as the first parameter of every reply and event, so callbacks
            // can tell which record set raised them.
            m_owner = owner;
        }

        /// Prepare the class for a new expected callback of a given type.  Can only have one entry per kind of reply.
        public bool PrepareReply(ReplyKind kind, Delegate replyCallback)
        {
            // Every reply here uses the default context, so a second pending reply of the same
            // kind cannot be told apart from the first; the return value reports whether
            // registration took.
            return RegisterNewReply((int)kind, (uint)ReplyManager.DefaultContextID, replyCallback);
        }

        /// Cancel an expected reply because the request failed.
        public void CancelReply(ReplyKind kind)
        {
            // Removes the pending entry so a later PrepareReply for the same kind can register
            // again.
            UnregisterReply((int)kind, (uint)DefaultContextID);
        }

        /// <summary>
        /// This is the implementation of the mqsSiteBookmarksRecordSetActivateProcessed function of the
        ///	CqxiBookmarksRecordSet.IListener interface.
        /// </summary>
        public virtual void OnActivateBookmarksRecordSetReply(e_CQ_RESULT cqResult)
        {
            object[] parms = null;
            MqsResult result = ResultBuilder.ToManaged(cqResult);
            parms = new object[2];
	        // Callbacks for Activate receive (owner, result) in this order; delegates registered
	        // for this kind must match that signature.
	        parms[0] = this.m_owner;
            parms[1] = result;
            PerformReply((int)ReplyKind.Activate, ReplyManager.DefaultContextID, parms);
        }

        /// <summary>
        /// This is the implementation of the mqsSiteBookmarksRecordSetDeactivateProcessed function of the
        ///	CqxiBookmarksRecordSet.IListener interface.
        /// </summary>
        public virtual void OnDeactivateBookmarksRecordSetReply(e_CQ_RESULT cqResult)
        {
            object[] parms = null;
            MqsResult result = ResultBuilder.ToManaged(cqResult);
            parms = new object[2];
    	    // Same (owner, result) layout as the Activate reply.
    	    parms[0] = this.m_owner;
            parms[1] = result;
            PerformReply((int)ReplyKind.Deactivate, ReplyManager.DefaultContextID, parms);
        }
    
        /// Prepare an event callback.  Only one per kind, last one prepared is the only fully functional one.
        public void PrepareEvent(EventKind kind, Delegate eventCallback)
        {
            RegisterEvent((int)kind, eventCallback);
        }

        /// <summary>
        /// This is the implementation of the NewBookmarkRecordEvent function of the
        ///	CqxiBookmarksRecordSet.IListener interface.
        /// </summary>
        public virtual void OnNewBookmarkRecordEvent(sbyte* pszBookmarkXml)
        {
	        object[] parms = null;
            string bookmarkInXML = null;

	        // The native text is read as a null-terminated sbyte string, so the pointer must be
	        // valid for the duration of this call.
	        bookmarkInXML = new string(pszBookmarkXml);
            parms = new object[2];
	        parms[0] = this.m_owner;
            // Callbacks for NewRecord receive (owner, bookmark XML string).
            parms[1] = bookmarkInXML;
            PerformEvent((int)EventKind.NewRecord, parms);
        }

        private CvnBookmarkRecordSet m_owner;
    }
}
