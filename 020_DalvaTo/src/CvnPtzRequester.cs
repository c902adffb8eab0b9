/*
 * Wraps one PtzPerformer created for a recorder and device address. The Request* methods pass
 * their ReplyCbk straight to the performer and return its bool. Activate, Deactivate,
 * PerformPtzCommand and GetPtzInformation bind those methods and run them through TaskDoer with a
 * default result value to produce Tasks. Disposing this object disposes the performer.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.InteropServices;

namespace DalvaTo
{
	public class CvnPtzRequester : IDisposable
	{
		private PtzPerformer m_performer;

		public CvnPtzRequester(ICvnRecorder hRecorder, MqsDeviceAddress devAddr)
		{
			// The performer is created once here and is owned by this requester until dispose().
			m_performer = new PtzPerformer(hRecorder, devAddr);
		}
		#region Operations
		///<summary>Activate PTZ (camera) instance</summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestActivate(ReplyCbk<MqsResult> callback)
		{
			bool iploop = m_performer.RequestActivate(callback);
			return iploop;
		}


		///	<summary>Deactivate PTZ (camera) instance </summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestDeactivate(ReplyCbk<MqsResult> callback)
		{
			bool iaws = m_performer.RequestDeactivate(callback);
			return iaws;
		}


		///	<summary>Perform Ptz Command </summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestPerformPtzCommand(MqsPtzCommand command, uint param1, uint param2, ReplyCbk<MqsResult> callback)
		{
			// param1 and param2 are forwarded unchanged; nothing here checks them against the
			// command.
			bool paasch = m_performer.RequestPerformPtzCommand(command, param1, param2, callback);
			return paasch;
		}


		///	<summary>Get PTZ Information </summary>
		[return:MarshalAs (UnmanagedType.U1)]
		public bool RequestGetPtzInformation(ReplyCbk<DataReply<PtzInfo>> callback)
		{
			bool paash = m_performer.RequestGetPtzInformation(callback);
			return paash;
		}
		#endregion


		public Task<MqsResult> Activate()
		{
			Func<ReplyCbk<MqsResult>,bool> meth = RequestActivate;
			Task<MqsResult> task = TaskDoer<MqsResult>.Run(meth, MqsResult.Error);
			return task;
		}

		public Task<MqsResult> Deactivate()
		{
			Func<ReplyCbk<MqsResult>,bool> meth = RequestDeactivate;
			Task<MqsResult> task = TaskDoer<MqsResult>.Run(meth, MqsResult.Error);
			return task;
		}

		public Task<MqsResult> PerformPtzCommand(MqsPtzCommand command, uint param1, uint param2)
		{
			Func<MqsPtzCommand,uint,uint,ReplyCbk<MqsResult>,bool> meth = RequestPerformPtzCommand;
			Task<MqsResult> task = TaskDoer<MqsResult>.Run(command, param1, param2, meth, MqsResult.Error);
			return task;
		}

		public Task<DataReply<PtzInfo>> GetPtzInformation()
		{
			DataReply<PtzInfo> bogo = null;
			Func<ReplyCbk<DataReply<PtzInfo>>,bool> meth = RequestGetPtzInformation;
			// The default value is a DataReply holding a null PtzInfo, not a null reply, so
			// callers always get a reply object. The cast gives null the PtzInfo type for
			// constructor overload resolution.
			bogo = new DataReply<PtzInfo>((PtzInfo)null);
			Task<DataReply<PtzInfo>> task = TaskDoer<DataReply<PtzInfo>>.Run(meth, bogo);
			return task;
		}
		#region IDisposable Support
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs (UnmanagedType.U1)] bool disposing)
		{
			if (disposing) {
				dispose();
			}
			else {
				dispose();
			}
		}

		~CvnPtzRequester()
		{
			// The finalizer also disposes the performer if Dispose was never called.
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			// SuppressFinalize keeps the finalizer from disposing the performer again after an
			// explicit Dispose.
			GC.SuppressFinalize(this);
		}

		private void dispose()
		{
			// The performer is used through IDisposable, so PtzPerformer must implement it for
			// this to compile.
			IDisposable kree = m_performer;
			if (kree != null)
			{
				kree.Dispose();
			}
		}
		#endregion
	}
}
