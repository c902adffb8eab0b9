/*
 * Request objects that carry one operation each. The base class holds the request type, a
 * completion callback with its user data, a return code and a stand-alone flag. Classes derived
 * through CqwStandAloneRequest get the flag set to true by base(true); those derived directly from
 * CqwVellatroRequest get false from the parameterless constructor. Each subclass adds only public
 * fields with the arguments its operation needs, and no constructor sets them, so they start at
 * their defaults.
 */
using System;

using LorraVel.VirtualMatrix;
using LorraVel.ManagedUtil;


namespace VirtualMatrixWinFormsLibrary
{
	public class CqwVellatroRequest
	{
		/// <summary>
		/// The flag is fixed at construction; stand-alone subclasses pass true through this
		/// overload.
		/// </summary>
		public CqwVellatroRequest(bool bIsStandAlone)
		{
			bIsStandAloneRequest = bIsStandAlone;
		}

		public CqwVellatroRequest()
		{
			bIsStandAloneRequest = false;
		}

		public VmcRequestType		eRequestType;
		/// <summary>
		/// WaitCallback takes a single object argument.
		/// </summary>
		public System.Threading.WaitCallback	pReturnCallback;
		public System.Object		pUserData;
		/// <summary>
		/// Neither constructor sets this, so it starts at the enum's zero value.
		/// </summary>
		public MQS_RESULT			eReturnCode;
		public bool					bIsStandAloneRequest;

	}

	public class CqwStandAloneRequest : CqwVellatroRequest
	{
		public CqwStandAloneRequest()
		:
			base(true)
		{
		}
	}

	public class CqwChangeModeRequest	: CqwStandAloneRequest
	{
		public MQS_DeviceAddressBuffer	pDeviceAddress;
		public MQS_MonitorMode			eMonitorMode;
		public MQS_MonitorRect			eRectangle;
	}

	/// <summary>
	/// Stop, live, playback and masking requests derive directly from the base, so their
	/// stand-alone flag is false.
	/// </summary>
	public class CqwStopSwitchRequest : CqwVellatroRequest
   {
		public MQS_MonitorAndRectBuffer		pMonitorAndRect;
	}

	public class CqwLiveSwitchRequest : CqwVellatroRequest
	{
		public MQS_DeviceAddressBuffer			pCameraDeviceAddress;
		public MQS_MonitorAndRectBuffer			pMonitorAndRect;
		public UInt32							nQuality;
		public UInt32							nMode;
	}

	public class CqwPlaybackSwitchRequest : CqwVellatroRequest
	{
		public CwsPlaybackItem			pPlaybackItem;		// MONO
		public MQS_TimeBuffer			pStartTime;			// MONO
		public MQS_TimeBuffer			pEndTime;			// MONO
		public MQS_TimeBuffer			pInitTime;			// MONO
	}

	public class CqwPlaybackGroupSwitchRequest : CqwVellatroRequest
	{
		public CwsPlaybackItem[]		pPlaybackItems;		// MONO
		public MQS_TimeBuffer			pStartTime;			// MONO
		public MQS_TimeBuffer			pEndTime;			// MONO
		public MQS_TimeBuffer			pInitTime;			// MONO
	}

	/// <summary>
	/// Camera parameter, frame, play, pause, next-frame and text requests derive from
	/// CqwStandAloneRequest, so their flag is true.
	/// </summary>
	public class CqwChangeLiveCameraParamsRequest : CqwStandAloneRequest
	{
		public UInt32	nStream;
		public UInt32	nQuality;
		public UInt32	nMode;
	}

	public class CqwGettingFramesRequest : CqwStandAloneRequest
	{
		public UInt32	nStreamContext;
	}

	public class CqwPlayRequest : CqwStandAloneRequest
	{
		public UInt32	nStreamContext;
		public Int32	nPlayStep;
		public UInt32	nSpeedPrecent;
	}

	public class CqwPauseRequest : CqwStandAloneRequest
	{
		public UInt32	nStreamContext;
	}

	public class CqwNextFrameRequest : CqwStandAloneRequest
	{
		public UInt32			 nStreamContext;
		public MQS_MoveType	 eMoveType;
	}

	public class CqwDisplayFreeTextRequest : CqwStandAloneRequest
	{
		public MQS_MonitorAndRectBuffer	pMonitorAndRect;
		public string				sTextToDisplay;
		public UInt32				nDuration;
	}

	public class CqwClearTextRequest : CqwStandAloneRequest
	{
		public MQS_MonitorAndRectBuffer	pMonitorAndRect;
		public MQS_TextType				eTextType;
	}

	public class CqwChangeMaskingStateRequest : CqwVellatroRequest
	{
		public MQS_MonitorAndRectBuffer	pMonitorAndRect;
		public bool					bMask;
	}
}
