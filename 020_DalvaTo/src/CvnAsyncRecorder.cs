/*
 * Owns a CvnRecorderRequester and re-raises its three notifications (initialization progress, new
 * alarms and nucleus state changes) through ContextDispatcher.Dispatch. The postCallbacks flag is
 * handed to the base. Each notification takes the path OnEvent_X, then Dispatch(FireEvent_X,
 * args), then raise_X, which invokes the public event. GetRecorder hands out the same requester as
 * an ICvnRecorder, and disposing this object disposes that requester.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace DalvaTo
{
	public class CvnAsyncRecorder : ContextDispatcher, IDisposable
	{
		public event Action<MqsDuringInitializationNotifyInfo> NotifyDuringInitializationEvent;
		public event NewAlarmCallback NewAlarmEvent;
		public event Action NucleusStateChangedEvent;

		CvnRecorderRequester m_base;

		public CvnAsyncRecorder([MarshalAs (UnmanagedType.U1)] bool postCallbacks)
		: 
			base(postCallbacks)
		{
			m_base = new CvnRecorderRequester();
			// Handlers are attached in the constructor, so every notification the requester raises
			// from now on goes through Dispatch.
			m_base.NotifyDuringInitializationEvent += OnEvent_NotifyDuringInitialization;
			m_base.NucleusStateChangedEvent += OnEvent_NucleusStateChanged;
			m_base.NewAlarmEvent += OnEvent_NewAlarm;
		}

		#region Operations

		public MqsNucleusInfo GetNucleusInfo()
		{
			return m_base.GetNucleusInfo();
		}

		/// <summary>
		/// Returns the owned requester itself typed as ICvnRecorder, the type CvnAsyncPtz's
		/// constructor takes; it is still disposed with this object.
		/// </summary>
		public ICvnRecorder GetRecorder()
		{
			return m_base;
		}
		#endregion


		#region Event firing

		private void OnEvent_NewAlarm(MqsAlarm alarm)
		{
			NewAlarmCallback meth = FireEvent_NewAlarm;
			// Dispatch receives the private FireEvent method, not the event delegate, so the
			// subscriber list is read only when the dispatched call runs. The alarm goes in a
			// one-element argument array.
			Dispatch(meth, new object[] { alarm });
		}

		private void FireEvent_NewAlarm(MqsAlarm alarm)
		{
			raise_NewAlarmEvent(alarm);
		}

		private void OnEvent_NucleusStateChanged()
		{
			Action meth = FireEvent_NucleusStateChanged;
			// A null argument array is passed because the callback takes no parameters.
			Dispatch(meth, null);
		}

		private void FireEvent_NucleusStateChanged()
		{
			raise_NucleusStateChangedEvent();
		}

		#endregion
		private void OnEvent_NotifyDuringInitialization(MqsDuringInitializationNotifyInfo info)
		{
			Action<MqsDuringInitializationNotifyInfo> meth = FireEvent_NotifyDuringInitialization;
			Dispatch(meth, new object[] { info });
		}
		private void FireEvent_NotifyDuringInitialization(MqsDuringInitializationNotifyInfo info)
		{
			raise_NotifyDuringInitializationEvent(info);
		}
		protected void raise_NotifyDuringInitializationEvent(MqsDuringInitializationNotifyInfo value0)
		{
			// The event is copied to a local so the null check and the call use the same delegate
			// even if a handler is removed in between.
			Action<MqsDuringInitializationNotifyInfo> hookerA = NotifyDuringInitializationEvent;
			if (hookerA != null) {
				hookerA(value0);
			}
		}
		protected void raise_NewAlarmEvent(MqsAlarm value0)
		{
			NewAlarmCallback hooker = NewAlarmEvent;
			if (hooker != null) {
				hooker(value0);
			}
		}
		protected void raise_NucleusStateChangedEvent()
		{
			Action hookerA = NucleusStateChangedEvent;
			if (hookerA != null) {
				hookerA();
			}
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

		~CvnAsyncRecorder()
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
