/*
 * Wraps a CvnPtzRequester for one recorder and device address in a ContextDispatcher, passing the
 * postCallbacks flag to the base. Disposing this object, whether by Dispose or by the finalizer,
 * disposes the wrapped requester.
 */
using System;
using System.Runtime.InteropServices;

namespace DalvaTo
{
	public class CvnAsyncPtz : ContextDispatcher, IDisposable
	{
		CvnPtzRequester m_base;
		public CvnAsyncPtz(ICvnRecorder hRecorder, MqsDeviceAddress devAddr, [MarshalAs (UnmanagedType.U1)] bool postCallbacks)
		: 
			base(postCallbacks)
		{
			// The requester is created here and owned by this object; dispose() releases it.
			m_base = new CvnPtzRequester(hRecorder, devAddr);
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

		~CvnAsyncPtz()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void dispose()
		{
			IDisposable hoose = m_base;
			if (hoose != null)
			{
				hoose.Dispose();
			}
		}
		#endregion
	}
}
