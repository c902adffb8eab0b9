/*
 * Turns cluster map-bitmap replies into managed callback calls. A caller registers a delegate for
 * each ReplyKind through PrepareReply. When the cluster calls OnMapGetBitmapReply or
 * OnMapReleaseBitmapReply, the native result is converted to MqsResult, packed with any payload
 * into an object array, and passed to PerformReply under the same kind and the default context ID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace DalvaTo
{
	#region ::ClusterListener

	internal class ClusterListener : ReplyManager, CqiCluster.IClusterListener
	{
		#region ::Enumerates

		/// <summary>
		/// Members are cast to int and used as reply IDs, so PrepareReply and the matching reply
		/// handler must use the same member.
		/// </summary>
		public enum ReplyKind
		{
			GetBitmap	   = 1,
			ReleaseBitmap  = 2,
		}

		#endregion
		#region ::Fields

		private CvnMapItemAsker m_hAsker;

		#endregion
		#region ::Constructor

		public ClusterListener(CvnMapItemAsker hAsker)
			: base()
		{
			this.m_hAsker = hAsker;
		}
		
		#endregion
		#region ::Public Use Method

		/// <summary>
		/// Returns whatever RegisterNewReply reports. The key is the pair of kind and default
		/// context that the reply handlers later pass to PerformReply.
		/// </summary>
		public bool PrepareReply(ReplyKind kind, Delegate replyCallback)
		{
			return this.RegisterNewReply((int)kind, ReplyManager.DefaultContextID, replyCallback);
		}
		#endregion

		#region ::CqiCluster.IClusterListener implementation

		/// <summary>
		/// OnMapGetBitmapReply()
		/// </summary>
		public virtual unsafe void OnMapGetBitmapReply(e_CQ_RESULT eResult, s_QS_MoreInfoMapGetBitmap* pMoreInfo)
		{
			object[] callbackArgs = null;
			string gVal = null;

			MqsResult result		  = ResultBuilder.ToManaged(eResult);
			// Reads bytes from the start of the reply struct up to the first zero byte and uses
			// them as the map file name.
			gVal                  = new string((sbyte*)pMoreInfo);
			string map_file_name	  = gVal;

			// The array order is result then file name, so the delegate registered for GetBitmap
			// must take (MqsResult, string) in that order, like CvnMapItemAsker.GetBitmapCallback.
			callbackArgs     = new object[2];
			callbackArgs[0]	 = result;
			callbackArgs[1]	 = map_file_name;

			this.PerformReply((int)ReplyKind.GetBitmap, ReplyManager.DefaultContextID, callbackArgs);
		}

		/// <summary>
		/// OnMapReleaseBitmapReply()
		/// </summary>
		public virtual void OnMapReleaseBitmapReply(e_CQ_RESULT eResult)
		{
			object[] callbackArgs = null;

			MqsResult result = ResultBuilder.ToManaged(eResult);

			callbackArgs     = new object[1];
			callbackArgs[0]	 = result;
			this.PerformReply((int)ReplyKind.ReleaseBitmap, ReplyManager.DefaultContextID, callbackArgs);
		}

		#endregion
	}

	#endregion
}
