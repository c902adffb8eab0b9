using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DalvaTo
{
    internal class ArchiverListener : ReplyManager, IDisposable
    {
        /// <summary>
        /// These numeric values act as reply identifiers, starting at 1. Reordering the members
        /// changes the identifiers.
        /// </summary>
        public enum ReplyKind
		{
            Activate = 1,
            Deactivate,
            GetEstimatedSize,
            StartArchiving,
            CancelArchiving,
            EndArchiving
		};

		public enum EventKind
		{
            ArchivingProgress = 1
		};

		private CvnArchiver m_owner;

		public ArchiverListener(CvnArchiver owner) : base()
		{
            m_owner = owner;
		}

		/// <summary>
		///  Prepares the reception of the specified reply (that is a single element of asynchronous request).
		///  The specified delegate is called after the corresponding reply has been received.
		/// </summary>
		/// <param name="kind"> Specifies the kind of the reply to listen. </param>
		/// <param name="replyCallback"> Points the function which acts as the reply handler. </param>
		public Boolean PrepareReply(ReplyKind kind, Delegate replyCallback)
		{
			// The reply is keyed by kind and the default context ID, and CancelReply removes it
			// using the same pair.
			return RegisterNewReply((int)kind, ReplyManager.DefaultContextID, replyCallback);
		}

		/// <summary>
		///  Cancels a prepared reply. After the reception of the reply specified,
		///  no callback function is called.
		/// </summary>
		/// <param name="kind">
		///  Specifies the kind of the reply which must be removed.
		/// </param>
		public void CancelReply(ReplyKind kind)
		{
			UnregisterReply((int)kind, ReplyManager.DefaultContextID);
		}

		// Reply methods

		/// <summary>
		///  Completes the reply of the activation request.
		/// </summary>
		/// <param name="res"> Result code of the reply (being asynchronous request). </param>
		public virtual void OnActivateReply(e_CQ_RESULT res)
		{
			var managed = ResultBuilder.ToManaged(res);

			object[] args = new object[1];
			args[0] = managed;
			PerformReply((int)ReplyKind.Activate, ReplyManager.DefaultContextID, args);
		}

		/// <summary>
		///  Completes the reply of the deactivation request after notifying the owning archiver.
		/// </summary>
		/// <param name="res"> Result code of the reply (being asynchronous request). </param>
		public virtual void OnDeactivateReply(e_CQ_RESULT res)
		{
			var managed = ResultBuilder.ToManaged(res);

			// The owner is notified before the registered callback runs, so its state is already
			// updated when the callback executes.
			m_owner.OnDeactivateCompleted(managed);

			object[] args = new object[1];
			args[0] = managed;
			PerformReply((int)ReplyKind.Deactivate, ReplyManager.DefaultContextID, args);
		}

		public unsafe virtual void OnGetEstimatedSizeReply(e_CQ_RESULT res, s_QS_MoreInfoGetEstimatedSize *pMoreInfo)
		{
			MqsResult managed = ResultBuilder.ToManaged(res);

			UInt64 estimatedSize = 0;
			// pMoreInfo is dereferenced only on success. On any other result the reported size
			// stays 0.
			if(managed == MqsResult.OK)
			{
				// Joins two 32-bit halves. For example, hi 1 and lo 16 give 4294967312.
				estimatedSize = ((UInt64)(pMoreInfo->bytes_hi_) << 32) | pMoreInfo->bytes_lo_;
			}

			// Argument order, result then size, must match the parameters of the registered
			// callback.
			var args = new object[2];
			args[0] = managed;
			args[1] = estimatedSize;
			PerformReply((int)ReplyKind.GetEstimatedSize, ReplyManager.DefaultContextID, args);
		}

		public virtual void OnStartArchivingReply(e_CQ_RESULT res)
		{
			var managed = ResultBuilder.ToManaged(res);

			var args = new object[1];
			args[0] = managed;
			PerformReply((int)ReplyKind.StartArchiving, ReplyManager.DefaultContextID, args);
		}

		public virtual void OnCancelArchivingReply(e_CQ_RESULT res)
		{
			var managed = ResultBuilder.ToManaged(res);

			var args = new object[1];
			args[0] = managed;
			PerformReply((int)ReplyKind.CancelArchiving, ReplyManager.DefaultContextID, args);
		}

		public virtual void OnEndArchivingReply(e_CQ_RESULT res)
		{
			var managed = ResultBuilder.ToManaged(res);

			var args = new object[1];
			args[0] = managed;
			PerformReply((int)ReplyKind.EndArchiving, ReplyManager.DefaultContextID, args);
		}

		// Event methods

		/// <summary>
		///  Prepares the reception of the specified event (that has occured).
		///  The specified callback is called after the corresponding event has occured.
		/// </summary>
		public void PrepareEvent(EventKind kind, Delegate eventCallback)
		{
			RegisterEvent((int)kind, eventCallback);
		}

		/// <summary>
		///  Event handler which is called whenever the progress was updated for the active archiving operation.
		///  When pm is null, no progress data is passed on.
		/// </summary>
		public unsafe virtual void OnArchivingProgressEvent(s_QS_MoreInfoArchiveProgress *pm, e_CQ_RESULT cqResult)
		{
			ArchivingProgressData progress = null;

			MqsResult managed = ResultBuilder.ToManaged(cqResult);

			progress = null;
			if(pm != null)
			{
				progress = new ArchivingProgressData();
				// The device name is a null-terminated ANSI string at the start of the structure.
				// The site name begins 256 bytes later.
				progress.deviceName = Marshal.PtrToStringAnsi((IntPtr)pm);
				progress.siteName = Marshal.PtrToStringAnsi((IntPtr)((sbyte*)pm + 256));
				// Each 64-bit counter is joined from its hi and lo halves, the same way as the
				// estimated size.
				progress.numBytesCompletedForDevice = ((UInt64)(pm->numBytesCompletedForDevice_Hi) << 32) | pm->numBytesCompletedForDevice_Lo;
				progress.numBytesTotalForDevice = ((UInt64)(pm->numBytesTotalForDevice_Hi) << 32) | pm->numBytesTotalForDevice_Lo;
				progress.numBytesCompletedForArchive = ((UInt64)(pm->numBytesCompletedForArchive_Hi) << 32) | pm->numBytesCompletedForArchive_Lo;
				progress.numBytesTotalForArchive = ((UInt64)(pm->numBytesTotalForArchive_Hi) << 32) | pm->numBytesTotalForArchive_Lo;
				progress.percentForDevice = pm->percentForDevice;
				progress.percentForArchive = pm->percentForArchive;
				progress.currentDeviceIndex = pm->currentDeviceIndex;
				progress.numDevices = pm->numDevices;
				progress.stage = ArchivingStageBuilder.ToManaged((e_QS_ArchiveStage)pm->stage);
				progress.isNeroBurnLibUsed = (pm->isNeroBurnLibUsed != 0);
			}

			// Progress comes first, then the result, and progress is null when pm was null.
			object[] args = new object[2];
			args[0] = progress;
			args[1] = managed;
			PerformEvent((int)EventKind.ArchivingProgress, args);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
    }
}
