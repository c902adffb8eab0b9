/*
 * Exposes read-only views of a native AV playback object. Each property casts the stored pointer
 * to CqxPlayback*, calls a Module1 accessor, and wraps the result in a new managed value on every
 * read, so nothing is cached. InitTime returns null instead of throwing when the native time
 * cannot be converted.
 */
using System;
using DalvaTo;

unsafe partial class MyPlaybackData : IPlaybackData {
	/// <summary>
	/// Stored exactly as given and never freed here, so the native playback must outlive this
	/// object.
	/// </summary>
	private CqxAVPlayback		*	m_pPlayback;
	
	public MyPlaybackData(CqxAVPlayback* pPlayback)
	{
		m_pPlayback = pPlayback;
	}

	public virtual MqsSiteType DBSiteType
	{
		get
		{
			MqsSiteType fVal = new MqsSiteType(Module1.oia((CqxPlayback*)this.m_pPlayback));
			return fVal;
		}
	}


	public virtual MqsSiteID DBSiteID
	{
		get
		{
			s_QS_SiteID* pSiteID = Module1.oib((CqxPlayback*)this.m_pPlayback);
			MqsSiteID result = new MqsSiteID(pSiteID);
			return result;
		}
	}


	public virtual MqsDBInformation DBInformation
	{
		get
		{
			MqsDBInformation fVal = new MqsDBInformation(Module1.oif((CqxPlayback*)this.m_pPlayback));
			return fVal;
		}
	}


	public virtual ValueType InitTime
	{
		get
		{
			ValueType lhs = null;
			ValueType result;
			s_QS_Time* pTime = Module1.oig((CqxPlayback*)this.m_pPlayback);
			// Only ArgumentOutOfRangeException from the conversion is turned into null; other
			// exceptions propagate to the caller.
			try
			{
				lhs = Converter.GetDateTimeFromQsTime(pTime);
				result = lhs;
			}
			catch (ArgumentOutOfRangeException )
			{
				result = null;
			}
			return result;
		}
	}


	public virtual MqsPlaybackState CurrentState
	{
		get
		{
			PlaybackCurrentState pVal = Module1.oka((CqxPlayback*)this.m_pPlayback);
			MqsPlaybackState fVal = MqsPlaybackStateUtil.ToManaged(pVal);
			return fVal;
		}
	}
}
