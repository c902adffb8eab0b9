using System;
using System.Net;
using DalvaTo;

/// <summary>
/// The rest of the playback data: the database site's address, the device, the current position
/// and the current frame, read from the native playback.
/// </summary>
unsafe partial class MyPlaybackData
{
	public virtual IPAddress DBSiteIP
	{
		get
		{
			return new IPAddress(((CqxPlayback*)this.m_pPlayback)->dbSiteIPv4);
		}
	}

	public virtual MqsDeviceAddress DeviceAddress
	{
		get
		{
			return new MqsDeviceAddress(&((CqxPlayback*)this.m_pPlayback)->devAddr);
		}
	}

	public virtual MqsDBPosition CurrentDBPosition
	{
		get
		{
			return new MqsDBPosition(Module1.CqPlayback_GetPosition(&((CqxPlayback*)this.m_pPlayback)->core));
		}
	}

	public virtual MqsFrameDetails CurrentFrameDetails
	{
		get
		{
			s_QS_FrameDetails* pDetails = Module1.mvo(&((CqxPlayback*)this.m_pPlayback)->core);
			return pDetails == null ? null : new MqsFrameDetails(pDetails);
		}
	}
}
