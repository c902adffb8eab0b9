using System;
using System.Collections.Generic;

namespace DalvaTo
{
	/// <summary>
	/// The reply half of ReplyManager: a request registers its callback under a reply kind and a
	/// request context before it goes out; the listener performs the reply when it arrives.
	/// </summary>
	public partial class ReplyManager
	{
		/// <summary>
		/// False when a reply of this kind and context is already pending.
		/// </summary>
		protected bool RegisterNewReply(int replyID, uint requestContext, Delegate replyCallback)
		{
			lock (m_repliers)
			{
				foreach (Replier replier in m_repliers)
				{
					if (replier.HasTheSameKey(replyID, requestContext))
						return false;
				}
				m_repliers.Add(new Replier(replyID, requestContext, replyCallback, m_bUseReplyTarget ? m_replyTarget : null));
			}
			return true;
		}

		/// <summary>
		/// Registers the reply callback under its kind (default context), sends the request, and takes
		/// the callback back when the request is refused. False when a reply of this kind is already
		/// pending or the request is refused.
		/// </summary>
		internal bool SendRequest(int replyID, Delegate replyCallback, Func<bool> request)
		{
			if (!RegisterNewReply(replyID, DefaultContextID, replyCallback))
				return false;
			bool ok = request();
			if (!ok)
				UnregisterReply(replyID, DefaultContextID);
			return ok;
		}

		protected void UnregisterReply(int replyID, uint requestContext)
		{
			lock (m_repliers)
			{
				m_repliers.RemoveAll(r => r.HasTheSameKey(replyID, requestContext));
			}
		}

		/// <summary>
		/// Hands the reply to the callback registered for it, once; a reply nobody waits for is dropped.
		/// </summary>
		protected void PerformReply(int replyID, uint requestContext, object[] replyParams)
		{
			Replier found = null;
			lock (m_repliers)
			{
				found = m_repliers.Find(r => r.HasTheSameKey(replyID, requestContext));
				if (found != null)
					m_repliers.Remove(found);
			}
			if (found != null)
				found.InvokeReply(replyParams);
		}
	}
}
