using System;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.ConstrainedExecution;

namespace DalvaTo
{
	/// <summary>
	/// 콜백 타입의 events를 관리하기 위한 자료구조
	/// </summary>
	internal class Eventer
	{
		#region ::Members

		private int m_eventID;
		private Delegate m_eventCallback;
		private SynchronizationContext m_eventTarget;

		#endregion

		#region ::Constructor

		public Eventer(int eventID, Delegate eventCallback, SynchronizationContext eventTarget)
		{
			this.m_eventID       = eventID;
			this.m_eventCallback = eventCallback;
			this.m_eventTarget   = eventTarget;
		}

		#endregion

		/// <summary>
		/// PostEventCallback()를 통해서 이벤트 핸들러(m_eventCallback)를 호출한다.
		/// </summary>
		/// <param name="eventParams">이벤트 핸들러를 호출시 넘길 파라미터들</param>
		public void InvokeEvent(object[] eventParams)
		{
			// With a context set, the handler runs asynchronously on that context (for WinForms,
			// the UI thread) and this call returns before it runs; without one it runs
			// synchronously on the calling thread.
			if (this.m_eventTarget != null)
			{
				this.m_eventTarget.Post(PostEventCallback, eventParams);
			}
			else
			{
				// DynamicInvoke wraps any exception thrown by the handler in a
				// TargetInvocationException, and the argument count and types must match the
				// delegate's signature at run time.
				this.m_eventCallback.DynamicInvoke(eventParams);
			}
		}

		public bool HasTheSameKey(int eventID)
		{
			return eventID == this.m_eventID;
		}

		#region ::Internal Functor

		/// <summary>
		/// Posted work receives only an object, so the parameter array is passed as the state and
		/// cast back here.
		/// </summary>
		private void PostEventCallback(object state)
		{
			object[] eventParams = null;

			eventParams = (object[])state;

			this.m_eventCallback.DynamicInvoke(eventParams);
		}

		#endregion
	}

	internal class Replier
	{
		#region ::Members

		private int               m_replyID;
		private uint              m_requestContext;
		private Delegate          m_replyCallback;
		private SynchronizationContext m_replyTarget;

		#endregion

		#region ::Constructor

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="replyID">등록하려는 응답 메세지의 식별 번호</param>
		/// <param name="requestContext">등록하려는 요청의 context번호로서, Stream request의 대응관계를 확인하기 위해서 사용한다</param>
		/// <param name="replyCallback">응답 메세지에 대한 델리게이트</param>
		/// <param name="replyTarget">응답 메세지에 대한 델리게이트를 호출하는 대상</param>
		public Replier(int replyID, uint requestContext, Delegate replyCallback, SynchronizationContext replyTarget)
		{
			this.m_replyID       = replyID;
			this.m_requestContext = requestContext;
			this.m_replyCallback = replyCallback;
			this.m_replyTarget   = replyTarget;
		}

		#endregion

		/// <summary>
		/// A reply matches only when both the reply ID and the request context are equal, so
		/// separate requests for the same reply kind can be kept apart by context.
		/// </summary>
		public bool HasTheSameKey(int replyID, uint requestContext)
		{
			return (replyID == this.m_replyID) && (requestContext == this.m_requestContext);
		}
		
		/// <summary>
		/// PostReplyCallback()를 통해서 응답 핸들러(m_replyCallback)를 호출한다.
		/// </summary>
		/// <param name="replyParams">응답 핸들러를 호출시 넘길 파라미터들</param>
		public void InvokeReply(object[] replyParams)
		{
			if (this.m_replyTarget != null)
			{
				this.m_replyTarget.Post(PostReplyCallback, replyParams);
			}
			else
			{
				this.m_replyCallback.DynamicInvoke(replyParams);
			}
		}

		#region ::Internal Functor

		private void PostReplyCallback(object state)
		{
			object[] replyParams = null;

			replyParams = (object[])state;
			
			this.m_replyCallback.DynamicInvoke(replyParams);
		}

		#endregion
	}

	public partial class ReplyManager
	{
		#region ::Members

		#region ::Constants
		#endregion

		#region ::Fields

		private List<Replier> m_repliers = new List<Replier>();		// 응답자
		private List<Eventer> m_eventers = new List<Eventer>();

		private SynchronizationContext m_replyTarget     = null;
		private bool                   m_bUseReplyTarget = true;
		#endregion

		#endregion

		#region ::Constructor
		#endregion

		#region ::Destructor
		#endregion
		
		#region ::Public Use Method

		/// <summary>
		/// Only the first eventer with a matching ID is invoked. RegisterEvent keeps IDs unique, so
		/// this is the only one.
		/// </summary>
		public void PerformEvent(int eventID, object[] eventParams)
		{
			Eventer eventer = null;

			foreach (Eventer my_eventer in this.m_eventers)
			{
				eventer = my_eventer;

				if (eventer.HasTheSameKey(eventID))
				{
					eventer.InvokeEvent(eventParams);
					break;
				}
			}
		}

		#endregion
		#region ::Public Properity

		/// <summary>
		/// This throws if InvokingTarget has not been set, because no null check is made here.
		/// </summary>
		public void PostToContext(SendOrPostCallback action, object actionParam)
		{
			this.m_replyTarget.Post(action, actionParam);
		}

		/// <summary>
		/// Client원격호출에 대한 응답을 처리할 SynchronizationContext를 설정한다
		/// </summary>
		/// <remarks>
		/// WinForm에서 응답 핸들러가 UI처리를 할 수 있다. 응답 핸들러의 invoke는 여기서 설정한 대상이 한다.
		/// </remarks>
		public SynchronizationContext InvokingTarget
		{
			get
			{
				return this.m_replyTarget;
			}
			set
			{
				this.m_replyTarget = value;
			}
		}

		/// <summary>
		/// Reply후 Callback호출시 Control창에 Invoke하는 것을 방지
		/// </summary>
		public void PreventInvokingControl()
		{
			// This affects only registrations made after the call. Eventers that already exist
			// keep the target they were created with.
			this.m_bUseReplyTarget = false;
		}

		/// <summary>
		/// Reply후 Callback호출시 Control창에 Invoke하는 것을 복구(Control창에 Invoke하도록 한다.)
		/// </summary>
		public void AllowInvokingControl()
		{
			this.m_bUseReplyTarget = true;
		}

		/// <summary>
		/// 우리가 사용하는 모든 context_id의 기본값
		/// </summary>
		public static uint DefaultContextID
		{
			get
			{
				uint context_id = 0;
				return context_id;
			}
		}

		#endregion
		#region ::Protected Use Method

		/// <summary>
		/// When this is true, code is already running on the target context and can call a handler
		/// directly instead of posting to it.
		/// </summary>
		protected bool IsMyContextCurrent()
		{
			return SynchronizationContext.Current == m_replyTarget;
		}

		/// <summary>
		/// 이벤트와 델리게이트를 매핑(이벤트 델리게이트를 등록한다.)
		/// </summary>
		/// <param name="eventID">이벤트 ID</param>
		/// <param name="eventCallback">이벤트 핸들러</param>
		/// <remarks>
		/// 이미 등록된 상태에서 다시 등록할 경우, 예전 매핑을 삭제 해 버린다.
		/// </remarks>
		protected void RegisterEvent(int eventID, Delegate eventCallback)
		{
			// RemoveAt shifts later items down and the index still advances, so the item after a
			// removed one is skipped. Registration keeps at most one entry per ID, which leaves at
			// most one match anyway.
			for (int nt = 0; nt < this.m_eventers.Count; ++nt)
			{
				if (this.m_eventers[nt].HasTheSameKey(eventID))
				{
					this.m_eventers.RemoveAt(nt);
				}
			}

			// A null callback only removes the existing mapping, so RegisterEvent(id, null)
			// unregisters the event.
			if (eventCallback != null)
			{
				SynchronizationContext new_targer = null;
				// The target is captured when the event is registered. Changing InvokingTarget or
				// the invoking flag later does not redirect events that are already registered.
				if (m_bUseReplyTarget)
				{
					new_targer = this.m_replyTarget;
				}

				this.m_eventers.Add(new Eventer(eventID, eventCallback, new_targer));
			}
		}

		#endregion
		#region ::Protected Properity
		#endregion
		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity
		#endregion
		#region ::Private Use Method
		#endregion
		#region ::Private Properity
		#endregion
	}

}
