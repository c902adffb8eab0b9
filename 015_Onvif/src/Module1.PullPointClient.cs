/*
 * Wraps ONVIF event-service operations over WCF for callers that hold native structs by pointer:
 * reading event properties, creating a pull-point subscription, pulling messages, renewing,
 * setting a synchronization point and unsubscribing. Each async builder creates a fresh
 * ServiceEntry from the caller's credentials, a timeout and an endpoint, then returns the
 * in-flight task. The synchronous wrappers poll that task with 10 ms sleeps and pass it to a
 * completion handler, which turns faults into e_QSR_RESULT codes or false. Managed objects kept
 * inside native structs are stored as GCHandle values in the struct's first four bytes: Init
 * allocates the handle, Get/Peek/Set read or replace its target, and Free releases it and zeroes
 * the slot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml;
using OnvifWcfLib;
using OnvifWcfLib.Event;

internal partial class Module1
{
	/// <summary>
	/// Blocks the calling thread until the GetEventProperties call finishes. The only bound on the
	/// wait is the HTTP timeout given to the ServiceEntry. Returns true only when the handler
	/// reports QSR_OK.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetEventPropertiesLight(std.NativeString* eventServiceUri, UserCredentials* creds, TimePassCheckerRef* pCheckerRef, EventPropertiesInfoHolder* pResultEventPropHolder)
	{
		Task<GetEventPropertiesResponse> task = null;
		task = GetEventPropertiesAsync(eventServiceUri, creds);
		// Waiting for IsCompleted before the handler runs means its later read of task.Result does
		// not block.
		while (!task.IsCompleted)
		{
			Sleep((uint)10);
		}
		return HandleGetEventPropertiesCompleted(task, pCheckerRef, pResultEventPropHolder) == e_QSR_RESULT.QSR_OK;
	}

	/// <summary>
	/// Converts the native URI through bff into a managed string, builds an event-port client with
	/// WS-Addressing 1.0 and sends an empty GetEventPropertiesRequest. The returned task is still
	/// running; the caller must wait for it before reading the result.
	/// </summary>
	internal static unsafe Task<GetEventPropertiesResponse> GetEventPropertiesAsync(std.NativeString* eventServiceUri, UserCredentials* credentials)
	{
		Task<GetEventPropertiesResponse> result1;
		GetEventPropertiesRequest getEventPropertiesRequest;
		ServiceEntry<EventPortTypeClient, EventPortType> serviceEntry3;
		AddressingVersion addressingVersion;
		WcfCredentials wcfCredentials;
		string eventServiceUri2 = null;
		wcfCredentials = null;
		addressingVersion = null;
		serviceEntry3 = null;
		getEventPropertiesRequest = null;
		result1 = null;
		eventServiceUri2 = new string(bff((std.cz*)eventServiceUri));
		wcfCredentials = GetWcfCredentials(credentials);
		var defaultHttpTimeoutSeconds = GetDefaultHttpTimeoutSeconds();
		addressingVersion = AddressingVersion.WSAddressing10;
		serviceEntry3 = new ServiceEntry<EventPortTypeClient, EventPortType>(eventServiceUri2, wcfCredentials, defaultHttpTimeoutSeconds, addressingVersion);
		getEventPropertiesRequest = new GetEventPropertiesRequest();
		result1 = serviceEntry3.Client.GetEventPropertiesAsync(getEventPropertiesRequest);
		Task<GetEventPropertiesResponse> result;
		result = result1;
		return result;
	}

	/// <summary>
	/// On a fault, logs the exception message and returns QSR_FAILED without touching the holder.
	/// Otherwise it copies the topic namespace location, the topic set's Any elements and the
	/// fixed-topic-set flag into a new EventPropertiesInfo and stores it in the caller's holder.
	/// </summary>
	internal static unsafe e_QSR_RESULT HandleGetEventPropertiesCompleted(Task<GetEventPropertiesResponse> task, TimePassCheckerRef* pCheckerRef, EventPropertiesInfoHolder* pResultEventProp)
	{
		e_QSR_RESULT result2;
		GetEventPropertiesResponse getEventPropertiesResponse = null;
		EventPropertiesInfo eventPropertiesInfo = null;
		TopicSetType topicSetType = null;
		e_QSR_RESULT result;
		if (task.IsFaulted)
		{
			ODS_BASIC(1u, $"HandleGetEventPropertiesCompleted - Fault: {task.Exception.Message}\n", 0, 0u, 0, 0);
			result = e_QSR_RESULT.QSR_FAILED;
		}
		else
		{
			getEventPropertiesResponse = task.Result;
			eventPropertiesInfo = new EventPropertiesInfo();
			eventPropertiesInfo.TopicNamespaceLocation = getEventPropertiesResponse.TopicNamespaceLocation;
			topicSetType = getEventPropertiesResponse.TopicSet;
			eventPropertiesInfo.Topics = topicSetType.Any;
			eventPropertiesInfo.IsTopicSetFixed = getEventPropertiesResponse.FixedTopicSet;
			// The holder memory is reinterpreted as an EventPropertiesInfoSlot, so both types must
			// share the same layout.
			SetEventPropertiesInfo((EventPropertiesInfoSlot*)pResultEventProp, eventPropertiesInfo);
			result2 = e_QSR_RESULT.QSR_OK;
			return result2;
		}
		result2 = result;
		return result2;
	}

	internal static unsafe void DisposeSubscriptionInfoHolder(PullPointSubscriptionInfoHolder* d)
	{
		DisposeSubscriptionInfoStore((PullPointSubscriptionInfoStore*)d);
	}

	/// <summary>
	/// Same poll-then-handle pattern as the other wrappers. The handler only returns a boolean, so
	/// every failure becomes QSR_FAILED and no timeout or authorization code is reported.
	/// </summary>
	internal static unsafe e_QSR_RESULT RenewSubscription(WcfPullPointClient* d)
	{
		Task<RenewResponse1> task = null;
		task = RenewSubscriptionAsync(d);
		while (!task.IsCompleted)
		{
			Sleep((uint)10);
		}
		e_QSR_RESULT result;
		if (!HandleRenewCompleted(d, task))
		{
			result = e_QSR_RESULT.QSR_FAILED;
		}
		else
		{
			result = e_QSR_RESULT.QSR_OK;
		}
		e_QSR_RESULT result2;
		result2 = result;
		return result2;
	}

	/// <summary>
	/// Sends a Renew to the subscription manager address kept in psmSvcAddress. The requested
	/// termination time, "PT5M", is an xs:duration of five minutes rather than an absolute time.
	/// </summary>
	internal static unsafe Task<RenewResponse1> RenewSubscriptionAsync(WcfPullPointClient* d)
	{
		Renew renew;
		RenewRequest renewRequest;
		Task<RenewResponse1> result4;
		ServiceEntry<SubscriptionManagerClient, SubscriptionManager> serviceEntry3;
		WcfCredentials wcfCredentials = null;
		serviceEntry3 = null;
		renewRequest = null;
		renew = null;
		result4 = null;
		wcfCredentials = GetWcfCredentials(&((*d).credentials));
		int defaultHttpTimeoutSeconds = GetDefaultHttpTimeoutSeconds();
		// This ServiceEntry constructor gets no addressing version, unlike the event-port clients
		// built with WSAddressing10.
		serviceEntry3 = new ServiceEntry<SubscriptionManagerClient, SubscriptionManager>(GetEndpointAddress(&((*d).psmSvcAddress)), wcfCredentials, defaultHttpTimeoutSeconds);
		renewRequest = new RenewRequest();
		renew = new Renew();
		renew.TerminationTime = "PT5M";
		renewRequest.Renew = renew;
		result4 = serviceEntry3.Client.RenewAsync(renewRequest);
		Task<OnvifWcfLib.Event.RenewResponse1> result;
		result = result4;
		return result;
	}

	/// <summary>
	/// Renewal is due when the gap between subscriptionRenewTime and (now plus
	/// subscriptionDurationTs), minus the pull timeout, is under 6 seconds. Example with a zero
	/// duration and the renew time 60 s ahead: a 50 s pull gives 10, so false; a 55 s pull gives 5,
	/// so true. A pull that runs its full timeout therefore ends at least 6 s before renewal.
	/// DateTime.Now is local time, so the stored renew time must use the same base.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsRenewalDue(WcfPullPointClient* d, int pullRequestTimeoutSecs)
	{
		DateTime dateTime = DateTime.Now + GetTimeSpan(&((*d).subscriptionDurationTs));
		return ((GetDateTime(&((*d).subscriptionRenewTime)) - dateTime).TotalSeconds - (double)pullRequestTimeoutSecs < 6.0) ? true : false;
	}

	internal static unsafe void ReleasePullPointClient(WcfPullPointClient* d)
	{
		ReleasePullPointClientResources(d);
	}

	/// <summary>
	/// Reads the URI as a null-terminated sbyte string. Subscribes with no filter, no subscription
	/// policy, an empty Any array and an initial termination of five minutes. Returns the pending
	/// task.
	/// </summary>
	internal static unsafe Task<CreatePullPointSubscriptionResponse> CreatePullPointSubscriptionAsync(sbyte* pszEventServiceUri, UserCredentials* credentials)
	{
		string eventServiceUri = null;
		WcfCredentials wcfCredentials = null;
		FilterType filter = null;
		string initialTerminationTime = null;
		CreatePullPointSubscriptionSubscriptionPolicy subscriptionPolicy = null;
		XmlElement[] any = null;
		AddressingVersion addressingVersion = null;
		ServiceEntry<EventPortTypeClient, EventPortType> serviceEntry3 = null;
		CreatePullPointSubscriptionRequest createPullPointSubscriptionRequest = null;
		Task<CreatePullPointSubscriptionResponse> result5 = null;
		eventServiceUri = new string(pszEventServiceUri);
		wcfCredentials = GetWcfCredentials(credentials);
		int defaultHttpTimeoutSeconds = GetDefaultHttpTimeoutSeconds();
		filter = null;
		initialTerminationTime = "PT5M";
		subscriptionPolicy = null;
		any = new XmlElement[0];
		addressingVersion = AddressingVersion.WSAddressing10;
		serviceEntry3 = new ServiceEntry<EventPortTypeClient, EventPortType>(eventServiceUri, wcfCredentials, defaultHttpTimeoutSeconds, addressingVersion);
		createPullPointSubscriptionRequest = new CreatePullPointSubscriptionRequest();
		createPullPointSubscriptionRequest.Filter = filter;
		createPullPointSubscriptionRequest.InitialTerminationTime = initialTerminationTime;
		createPullPointSubscriptionRequest.SubscriptionPolicy = subscriptionPolicy;
		createPullPointSubscriptionRequest.Any = any;
		result5 = serviceEntry3.Client.CreatePullPointSubscriptionAsync(createPullPointSubscriptionRequest);
		Task<CreatePullPointSubscriptionResponse> result;
		result = result5;
		return result;
	}

	/// <summary>
	/// Returns the subscription endpoint's address text, or "?" when the address or its value is
	/// null. Each PeekEndpointAddress call resolves the same handle again.
	/// </summary>
	internal static unsafe string GetSubscriptionAddressText(WcfPullPointClient* d)
	{
		string result;
		if (PeekEndpointAddress(&((*d).psmSvcAddress)).Address != null && PeekEndpointAddress(&((*d).psmSvcAddress)).Address.Value != null)
		{
			result = PeekEndpointAddress(&((*d).psmSvcAddress)).Address.Value;
		}
		else
		{
			result = "?";
		}
		return result;
	}

	/// <summary>
	/// Builds the message from the notification, the event properties held in propHolder and the
	/// client's maxEventsCacheSize.
	/// </summary>
	internal static unsafe EventMessage BuildEventMessageFromNotification(WcfPullPointClient* d, NotificationMessageHolderType notif)
	{
		EventPropertiesInfo eventPropertiesInfo = null;
		EventMessage result7 = null;
		eventPropertiesInfo = GetEventPropertiesInfo(&((*d).propHolder));
		EventMessage result6 = BuildEventMessage(notif, eventPropertiesInfo, (*d).maxEventsCacheSize);
		result7 = result6;
		return result7;
	}

	/// <summary>
	/// Clamps both the pull timeout and the message limit to the client's maximums, where a maximum
	/// of 0 or less means no cap. Example: a 60 s request with maxTimeoutParamSecs 30 sends "PT30S"
	/// and uses an HTTP timeout of 40 s.
	/// </summary>
	internal static unsafe Task<PullMessagesResponse> PullMessagesAsync(WcfPullPointClient* d, int pullTimeoutParamSecs, int messageLimit)
	{
		PullMessagesRequest pullMessagesRequest;
		int num;
		int num2;
		Task<PullMessagesResponse> result8;
		ServiceEntry<PullPointSubscriptionClient, PullPointSubscription> serviceEntry2;
		string text;
		WcfCredentials wcfCredentials = null;
		text = null;
		pullMessagesRequest = null;
		serviceEntry2 = null;
		result8 = null;
		wcfCredentials = GetWcfCredentials(&((*d).credentials));
		num = pullTimeoutParamSecs;
		if ((*d).maxTimeoutParamSecs > 0 && num > (*d).maxTimeoutParamSecs)
		{
			num = (*d).maxTimeoutParamSecs;
		}
		num2 = messageLimit;
		if ((*d).maxMessageLimit > 0 && num2 > (*d).maxMessageLimit)
		{
			num2 = (*d).maxMessageLimit;
		}
		text = $"PT{num}S";
		// The extra 10 seconds let the device hold the long poll for its full timeout before the
		// HTTP layer gives up.
		int httpTimeoutSeconds = num + 10;
		pullMessagesRequest = new PullMessagesRequest();
		pullMessagesRequest.Timeout = text;
		pullMessagesRequest.MessageLimit = num2;
		// Unlike the subscription request, which sends an empty array, Any is left null here.
		pullMessagesRequest.Any = null;
		serviceEntry2 = new ServiceEntry<PullPointSubscriptionClient, PullPointSubscription>(GetEndpointAddress(&((*d).psmSvcAddress)), wcfCredentials, httpTimeoutSeconds);
		result8 = serviceEntry2.Client.PullMessagesAsync(pullMessagesRequest);
		Task<OnvifWcfLib.Event.PullMessagesResponse> result;
		result = result8;
		return result;
	}

	/// <summary>
	/// Sends SetSynchronizationPoint to the subscription address and maps the handler's boolean to
	/// QSR_OK or QSR_FAILED.
	/// </summary>
	internal static unsafe e_QSR_RESULT SetSynchronizationPoint(WcfPullPointClient* d)
	{
		Task task = null;
		task = SetSynchronizationPointAsync(d);
		while (!task.IsCompleted)
		{
			Sleep((uint)10);
		}
		e_QSR_RESULT result;
		if (!HandleSetSynchronizationPointCompleted(d, task))
		{
			result = e_QSR_RESULT.QSR_FAILED;
		}
		else
		{
			result = e_QSR_RESULT.QSR_OK;
		}
		e_QSR_RESULT result2;
		result2 = result;
		return result2;
	}

	internal static unsafe Task SetSynchronizationPointAsync(WcfPullPointClient* d)
	{
		Task result10;
		ServiceEntry<PullPointSubscriptionClient, PullPointSubscription> serviceEntry2;
		WcfCredentials wcfCredentials = null;
		serviceEntry2 = null;
		result10 = null;
		wcfCredentials = GetWcfCredentials(&((*d).credentials));
		int defaultHttpTimeoutSeconds = GetDefaultHttpTimeoutSeconds();
		serviceEntry2 = new ServiceEntry<PullPointSubscriptionClient, PullPointSubscription>(GetEndpointAddress(&((*d).psmSvcAddress)), wcfCredentials, defaultHttpTimeoutSeconds);
		result10 = serviceEntry2.Client.SetSynchronizationPointAsync();
		Task result;
		result = result10;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HandleSetSynchronizationPointCompleted(WcfPullPointClient* d, Task task)
	{
		bool result11;
		if (task.IsFaulted)
		{
			HandlePullPointFault(d, task.Exception);
			result11 = false;
			return result11;
		}
		result11 = true;
		return result11;
	}

	/// <summary>
	/// Same wait pattern as RenewSubscription; only success or QSR_FAILED comes back.
	/// </summary>
	internal static unsafe e_QSR_RESULT UnsubscribeSubscription(WcfPullPointClient* d)
	{
		Task task = null;
		task = UnsubscribeSubscriptionAsync(d);
		while (!task.IsCompleted)
		{
			Sleep((uint)10);
		}
		e_QSR_RESULT result;
		if (!HandleUnsubscribeSubscriptionCompleted(d, task))
		{
			result = e_QSR_RESULT.QSR_FAILED;
		}
		else
		{
			result = e_QSR_RESULT.QSR_OK;
		}
		e_QSR_RESULT result2;
		result2 = result;
		return result2;
	}

	/// <summary>
	/// The typed UnsubscribeResponse1 task is returned as a plain Task, because the handler only
	/// checks whether it faulted.
	/// </summary>
	internal static unsafe Task UnsubscribeSubscriptionAsync(WcfPullPointClient* d)
	{
		UnsubscribeRequest unsubscribeRequest;
		Task<UnsubscribeResponse1> result13;
		ServiceEntry<SubscriptionManagerClient, SubscriptionManager> serviceEntry2;
		WcfCredentials wcfCredentials = null;
		serviceEntry2 = null;
		unsubscribeRequest = null;
		result13 = null;
		wcfCredentials = GetWcfCredentials(&((*d).credentials));
		int defaultHttpTimeoutSeconds = GetDefaultHttpTimeoutSeconds();
		serviceEntry2 = new ServiceEntry<SubscriptionManagerClient, SubscriptionManager>(GetEndpointAddress(&((*d).psmSvcAddress)), wcfCredentials, defaultHttpTimeoutSeconds);
		unsubscribeRequest = new UnsubscribeRequest();
		// An empty Unsubscribe body is attached; the request carries no other fields.
		unsubscribeRequest.Unsubscribe = new Unsubscribe();
		result13 = serviceEntry2.Client.UnsubscribeAsync(unsubscribeRequest);
		Task result;
		result = result13;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HandleUnsubscribeSubscriptionCompleted(WcfPullPointClient* d, Task task)
	{
		bool result14;
		if (task.IsFaulted)
		{
			HandlePullPointFault(d, task.Exception);
			result14 = false;
			return result14;
		}
		result14 = true;
		return result14;
	}

	/// <summary>
	/// GCHandle.Alloc creates a normal handle, which keeps t alive until the matching Free. The
	/// handle is written as a 32-bit int into the first four bytes, and every Get, Set and Free
	/// later reads those same four bytes back.
	/// </summary>
	internal static unsafe EventPropertiesInfoRef* InitEventPropertiesInfoRef(EventPropertiesInfoRef* d, EventPropertiesInfo t)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(t);
		*(int*)d = (int)handle;
		return d;
	}

	internal static unsafe EndpointAddressHolder* InitEndpointAddressHolder(EndpointAddressHolder* d, EndpointReferenceType t)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(t);
		*(int*)d = (int)handle;
		return d;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeEndpointAddressHolder(EndpointAddressHolder* d)
	{
		// Releases the handle and zeroes the slot, so a freed holder holds 0 instead of a stale
		// handle value.
		IntPtr value = new IntPtr(*(int*)d);
		GCHandle handle = (GCHandle)value;
		handle.Free();
		*(int*)d = 0;
	}

	[SecuritySafeCritical]
	internal static unsafe EndpointReferenceType GetEndpointAddress(EndpointAddressHolder* d)
	{
		IntPtr value = new IntPtr(*(int*)d);
		GCHandle handle = (GCHandle)value;
		return (EndpointReferenceType)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe EndpointReferenceType PeekEndpointAddress(EndpointAddressHolder* d)
	{
		IntPtr value = new IntPtr(*(int*)d);
		GCHandle handle = (GCHandle)value;
		return (EndpointReferenceType)handle.Target;
	}

	/// <summary>
	/// DateTime is a value type, so Alloc boxes it and the handle's target is that box.
	/// </summary>
	internal static unsafe DateTimeHolder* InitDateTimeHolder(DateTimeHolder* d, DateTime t)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(t);
		*(int*)d = (int)handle;
		return d;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeDateTimeHolder(DateTimeHolder* d)
	{
		IntPtr value = new IntPtr(*(int*)d);
		GCHandle handle = (GCHandle)value;
		handle.Free();
		*(int*)d = 0;
	}

	/// <summary>
	/// Replacing Target stores a new box under the same handle, so the int in the struct stays
	/// valid and does not change.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe DateTimeHolder* SetDateTimeHolder(DateTimeHolder* d, DateTime t)
	{
		IntPtr value = new IntPtr(*(int*)d);
		GCHandle handle = (GCHandle)value;
		handle.Target = t;
		return d;
	}

	[SecuritySafeCritical]
	internal static unsafe DateTime GetDateTime(DateTimeHolder* d)
	{
		IntPtr value = new IntPtr(*(int*)d);
		GCHandle handle = (GCHandle)value;
		return (DateTime)handle.Target;
	}

	/// <summary>
	/// Works like the DateTime holder: the TimeSpan is boxed behind a normal handle.
	/// </summary>
	internal static unsafe TimeSpanHolder* InitTimeSpanHolder(TimeSpanHolder* d, TimeSpan t)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(t);
		*(int*)d = (int)handle;
		return d;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeTimeSpanHolder(TimeSpanHolder* d)
	{
		IntPtr value = new IntPtr(*(int*)d);
		GCHandle handle = (GCHandle)value;
		handle.Free();
		*(int*)d = 0;
	}

	/// <summary>
	/// Swaps in a new boxed TimeSpan without reallocating the handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe TimeSpanHolder* SetTimeSpanHolder(TimeSpanHolder* d, TimeSpan t)
	{
		IntPtr value = new IntPtr(*(int*)d);
		GCHandle handle = (GCHandle)value;
		handle.Target = t;
		return d;
	}

	[SecuritySafeCritical]
	internal static unsafe TimeSpan GetTimeSpan(TimeSpanHolder* d)
	{
		IntPtr value = new IntPtr(*(int*)d);
		GCHandle handle = (GCHandle)value;
		return (TimeSpan)handle.Target;
	}

	/// <summary>
	/// Reads the subscription info through the handle kept in the store's info field.
	/// </summary>
	internal static unsafe PullPointSubscriptionInfo GetSubscriptionInfo(PullPointSubscriptionInfoStore* d)
	{
		PullPointSubscriptionInfo result15 = null;
		result15 = GetSubscriptionInfoFromRef(&((*d).info));
		return result15;
	}

	/// <summary>
	/// Allocates a handle with a null target, so GetSubscriptionInfoFromRef returns null until a
	/// target is assigned.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe PullPointSubscriptionInfoRef* InitSubscriptionInfoRef(PullPointSubscriptionInfoRef* d)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)d = (int)handle;
		return d;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeSubscriptionInfoRef(PullPointSubscriptionInfoRef* d)
	{
		IntPtr value = new IntPtr(*(int*)d);
		GCHandle handle = (GCHandle)value;
		handle.Free();
		*(int*)d = 0;
	}

	[SecuritySafeCritical]
	internal static unsafe PullPointSubscriptionInfo GetSubscriptionInfoFromRef(PullPointSubscriptionInfoRef* d)
	{
		IntPtr value = new IntPtr(*(int*)d);
		GCHandle handle = (GCHandle)value;
		return (PullPointSubscriptionInfo)handle.Target;
	}

	/// <summary>
	/// Zeroes three consecutive 4-byte fields at offsets 0, 4 and 8.
	/// </summary>
	internal static unsafe AudioStreamCfg* InitAudioStreamCfg(AudioStreamCfg* d)
	{
		*(int*)d = 0;
		*(int*)((nint)d + 4) = 0;
		*(int*)((nint)d + 8) = 0;
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreCredentialsEmpty(UserCredentials* d)
	{
		int result;
		if (bfr(&((*d).username)) == 0u)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// A SingleParam is one double at offset 0.
	/// </summary>
	internal static unsafe SingleParam* SetSingleParam(SingleParam* d, double val)
	{
		*(double*)d = val;
		return d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSingleParamSet(SingleParam* d)
	{
		int result;
		if (*(double*)d < GetUnsetParamValue() - 1.0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	internal static unsafe double GetSingleParamValue(SingleParam* d)
	{
		double result16 = *(double*)d;
		return result16;
	}

	internal static double GetUnsetParamValue()
	{
		return 9E+12;
	}

	/// <summary>
	/// A PairParam holds doubles at offsets 0 and 8. Only the first one decides whether the pair
	/// counts as set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsPairParamSet(PairParam* d)
	{
		bool result17 = IsSingleParamSet((SingleParam*)d);
		return result17;
	}

	/// <summary>
	/// Copies the value into the caller's SingleParam e and returns e, so the result does not point
	/// into the pair.
	/// </summary>
	internal static unsafe SingleParam* GetPairFirstParam(PairParam* d, SingleParam* e)
	{
		SetSingleParam(e, GetSingleParamValue((SingleParam*)d));
		SingleParam* result18 = e;
		return result18;
	}

	internal static unsafe SingleParam* GetPairSecondParam(PairParam* d, SingleParam* e)
	{
		// The second double sits 8 bytes after the first.
		SetSingleParam(e, GetSingleParamValue((SingleParam*)((nint)d + 8)));
		SingleParam* result19 = e;
		return result19;
	}

	/// <summary>
	/// The zoom value sits at offset 16. The returned pointer points into d itself, or is null when
	/// zoom is unset, so it is only valid while d is.
	/// </summary>
	internal static unsafe SingleParam* GetZoomParamOrNull(OnvifPtzParam* d)
	{
		SingleParam* result20 = (SingleParam*)((!IsSingleParamSet((SingleParam*)((nint)d + 16))) ? 0 : ((nint)d + 16));
		return result20;
	}

	/// <summary>
	/// Empty credentials produce a default WcfCredentials. Otherwise the username and password
	/// strings come from coe and cof. bss chooses WS-Security, which also passes cog's value as the
	/// maximum clock skew in minutes, over the username-in-message mode.
	/// </summary>
	internal static unsafe WcfCredentials GetWcfCredentials(UserCredentials* uc)
	{
		WcfCredentials result26;
		string text = null;
		string text2 = null;
		if (AreCredentialsEmpty(uc))
		{
			result26 = new WcfCredentials();
		}
		else
		{
			text = new string(coe(uc));
			text2 = new string(cof(uc));
			if (!bss(uc))
			{
				result26 = new WcfCredentials(SecurityKind.UsernameMessage, text, text2);
			}
			else
			{
				int maxClockSkewMinutes = cog(uc);
				result26 = new WcfCredentials(SecurityKind.WsSecurity, text, text2, (long)maxClockSkewMinutes);
			}
		}
		return result26;
	}

	/// <summary>
	/// Compares ordinally and ignores case. A null list returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ContainsItemAnyCased(List<string> multipleString, string item)
	{
		string text = null;
		if (multipleString == null)
		{
			return false;
		}
		List<string>.Enumerator enumerator = multipleString.GetEnumerator();
		while (enumerator.MoveNext())
		{
			text = enumerator.Current;
			if (text.Equals(item, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Polls every 10 ms with Thread.Sleep. Only IsFaulted is checked, so a task that ends canceled
	/// returns QSR_OK.
	/// </summary>
	internal static e_QSR_RESULT CompleteRunnedTask(Task task)
	{
		while (!task.IsCompleted)
		{
			System.Threading.Thread.Sleep(10);
		}
		return task.IsFaulted ? HandleTaskException(task.Exception) : e_QSR_RESULT.QSR_OK;
	}

	/// <summary>
	/// Flatten merges nested AggregateExceptions into one list. Precedence is NotAuthorized, then
	/// Timeout, then Failed. Example: [timeout, 401] goes Failed to Timeout to NotAuthorized, and
	/// once NotAuthorized is reached later exceptions are ignored.
	/// </summary>
	internal static e_QSR_RESULT HandleTaskException(AggregateException ae)
	{
		e_QSR_RESULT result21 = e_QSR_RESULT.QSR_FAILED;
		using (var enumerator = ae.Flatten().InnerExceptions.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Exception current = enumerator.Current;
				// Null uri and action mean no logging takes place for each inner exception.
				e_QSR_RESULT e_QSR_RESULT2 = HandleWcfResponseException(current, null, null);
				if (result21 != e_QSR_RESULT.QSR_NOT_AUTHORIZED)
				{
					if (e_QSR_RESULT2 == e_QSR_RESULT.QSR_NOT_AUTHORIZED)
					{
						result21 = e_QSR_RESULT.QSR_NOT_AUTHORIZED;
					}
					if (e_QSR_RESULT2 == e_QSR_RESULT.QSR_TIMEOUT && result21 != e_QSR_RESULT.QSR_TIMEOUT)
					{
						result21 = e_QSR_RESULT.QSR_TIMEOUT;
					}
				}
			}
		}
		return result21;
	}

	/// <summary>
	/// Classifies an exception with three checks in order, each skipped once an earlier one has
	/// matched. First, a SOAP fault whose code or subcode name contains "NotAuthorized"; then an
	/// HTTP 401; then a TimeoutException. Each check looks at e and at most its direct
	/// InnerException.
	/// </summary>
	internal static unsafe e_QSR_RESULT HandleWcfResponseException(Exception e, string uri, string action)
	{
		e_QSR_RESULT result24;
		FaultException ex = null;
		bool result22 = false;
		if (!result22)
		{
			ex = e as FaultException;
			if (ex == null)
			{
				ProtocolException pe = e as ProtocolException;
				if (pe != null)
				{
					// A ProtocolException is first parsed into a FaultException by Util, so
					// devices that send faults over a non-SOAP status path are still checked for
					// NotAuthorized.
					ex = Util.ParseProtocolExceptionAsFault(pe);
				}
			}
			if (ex != null && ex.Code != null)
			{
				string b = "NotAuthorized";
				// This is a substring match, so code names with extra text around "NotAuthorized"
				// also count.
				if (ex.Code.Name.Contains(b))
				{
					result22 = true;
				}
				else if (ex.Code.SubCode != null && ex.Code.SubCode.Name != null && ex.Code.SubCode.Name.Contains(b))
				{
					result22 = true;
				}
			}
		}
		if (!result22)
		{
			var webException = e as System.Net.WebException;
			if (webException == null && e.InnerException != null)
			{
				webException = (e.InnerException as System.Net.WebException);
			}
			if (webException != null)
			{
				// Only a WebException whose response is an HttpWebResponse with status 401 counts
				// as unauthorized.
				var httpWebResponse = webException.Response as System.Net.HttpWebResponse;
				if (httpWebResponse != null && httpWebResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
				{
					result22 = true;
				}
			}
		}
		bool flag = false;
		if (!result22)
		{
			var timeoutException = e as TimeoutException;
			if (timeoutException == null && e.InnerException != null)
			{
				timeoutException = (e.InnerException as TimeoutException);
			}
			if (timeoutException != null)
			{
				flag = true;
			}
		}
		uint flags = 1u;
		string s = null;
		string source = null;
		// The exception is logged only when both uri and action are supplied.
		if (uri != null && action != null)
		{
			source = $"WcfResponse[{uri}, {action}], ";
			s = "Exception: " + e.Message;
			ODS_BASIC(flags, source + s + "\n", 0, 0u, 0, 0);
		}
		// NotAuthorized wins over Timeout, and anything else becomes QSR_FAILED.
		e_QSR_RESULT result23 = (!result22) ? ((!flag) ? e_QSR_RESULT.QSR_FAILED : e_QSR_RESULT.QSR_TIMEOUT) : e_QSR_RESULT.QSR_NOT_AUTHORIZED;
		result24 = result23;
		return result24;
	}
}
