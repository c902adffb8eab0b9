/*
 * Provides helpers for camera and device objects. Most take a raw pointer as their first argument
 * and read or write fields at fixed byte offsets, so each depends on the native layout of the type
 * it is given. Some groups share state through those layouts: the PeriodicWaiter methods share
 * budget, step and elapsed words, and StopReading and CloseReader set the same reader flag. The
 * quality-mapper helpers build on GetQualityMapper and GetEntryCount, and GetHardwareName reaches
 * GetStringBuffer through GetCString. The HTTP helpers send get.oid queries or cek requests
 * through the client and interpret the text answers. Many camera, vision and hardware entry points
 * only return a fixed status or do nothing.
 */
using System;
using System.Net.Configuration;
using System.Reflection;
using System.Runtime.InteropServices;

internal partial class Module1 {
	/// <summary>
	/// The return is marshaled as a single byte, as in every bool-returning method here, so native
	/// callers read one byte rather than a four-byte BOOL.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsDeviceSupported(CqhDevice* s)
	{
		bool supported = true;
		return supported;
	}
	
	internal static unsafe s_DebugEntity* GetCameraDebugEntity(CqhCamera* s)
	{
		// Dereferences the pointer field at offset 432 and returns what it holds; compare
		// GetHardwareDebugEntity, which returns the address of an entity embedded in the object.
		s_DebugEntity* debugEntity = *(s_DebugEntity**)((int)s+432);
		return debugEntity;
	}
	
	internal static unsafe void SetNumGopFrames(CqhCamera* s, uint numGopFrames)
	{
		return;
	}
	
	/// <summary>
	/// Clears the first three 32-bit words (bytes 0 to 11) and returns the same pointer, so the
	/// call can be used where an initialized object is expected.
	/// </summary>
	internal static unsafe CMemoryBitstream* InitMemoryBitstream(CMemoryBitstream* s)
	{
		*(int*)s = 0;
		*(int*)((int)s+4) = 0;
		*(int*)((int)s+8) = 0;
		return s;
	}
	
	internal static unsafe e_QSR_RESULT CameraStopVideo(CqhIQeyeCamera* s, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT CameraStartDirectDisplay(CqhIQeyeCamera* s, s_QSR_DirectDisplayRequest* pRequest, uint SurfaceAddress, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT CameraChangeDirectDisplay(CqhIQeyeCamera* s, s_QSR_DirectDisplayRequest* pRequest, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT CameraStopDirectDisplay(CqhIQeyeCamera* s, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT CameraSetSensitivity(CqhIQeyeCamera* s, s_QSR_Sensitivity* pSensitivity, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT CameraSetAlarmTimeout(CqhIQeyeCamera* s, int nSeconds, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT CameraActivateAlarm(CqhIQeyeCamera* s, e_QS_AlarmType eAlarmType, int bActivate, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT CameraSetBlockmap(CqhIQeyeCamera* s, byte* aBlockmap, uint nBMSize, uint nMinimumNumberOfBlocks, int nSensitivityPercent, e_QSD_BlockmapType eBMType, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe s_DebugEntity* GetHardwareDebugEntity(CqhHardware* s)
	{
		// The entity lives inside the hardware object at offset 972, so the result is an interior
		// address that is valid only while that object is.
		return (s_DebugEntity*)((int)s+972);
	}
	
	internal static unsafe e_QSR_RESULT CameraPtzAction(CqhIQeyeCamera* s, s_QS_PtzAction* pPtzAction, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe void CameraSetQuality(CqhIQeyeCamera* s, s_QSR_VideoState* pVideoState, int nIQeyeQuality)
	{
		if (pVideoState == null)
		{
			return;
		}
		// Quality is bucketed into the 16-bit field at offset 8. Values 8 to 60 write 144, 61 to
		// 92 write 96, and any other value leaves the field as it was. For example 60 gives 144,
		// 61 gives 96, and 7 or 93 change nothing. A null state is ignored.
		if (nIQeyeQuality >= 8 && nIQeyeQuality <= 60)
		{
			*(short*)((int)pVideoState+8) = (short)144;
		}
		else if (nIQeyeQuality > 60 && nIQeyeQuality <= 92)
		{
			*(short*)((int)pVideoState+8) = (short)96;
		}
	}
	
	internal static unsafe float GetBrightnessFactor(s_QS_PictureSettings* pPictureSettings, [MarshalAs(UnmanagedType.U1)] bool bNormalaizeForPanoramic)
	{
		// Maps the int v at offset 4 linearly as 0.2 + (v + 128) / 320, so v = -128 gives 0.2, v =
		// 0 gives 0.6 and v = 127 gives about 0.997. The sum is computed in double and narrowed to
		// float.
		float factor = (float)(0.200000002980232238869346734933d+(double)(*(int*)((int)pPictureSettings+4)+128)/320d);
		return factor;
	}
	
	internal static unsafe float GetSaturationFactor(s_QS_PictureSettings* pPictureSettings, [MarshalAs(UnmanagedType.U1)] bool bNormalaizeForPanoramic)
	{
		// Uses the int at offset 12 as (v + 128) / 128, so -128 gives 0, 0 gives exactly 1 and 127
		// gives about 1.99.
		float factor = (float)((double)(*(int*)((int)pPictureSettings+12)+128)/128d);
		return factor;
	}
	
	internal static unsafe float GetContrastFactor(s_QS_PictureSettings* pPictureSettings, [MarshalAs(UnmanagedType.U1)] bool bNormalaizeForPanoramic)
	{
		// Uses the int at offset 8 as 0.1 + (v + 128) / 100, so -128 gives 0.1, 0 gives 1.38 and
		// 127 gives 2.65. The pointer is read unconditionally and must be non-null.
		float factor = (float)(0.100000001490116119384765625d+(double)(*(int*)((int)pPictureSettings+8)+128)/100d);
		return factor;
	}
	
	internal static unsafe byte[] ReadApplicationData(CqhIQeyeCamera* s, CMemoryBitstream* pStream)
	{
		byte[] result;
		uint length;
		// The length header is a width-1 read followed by a width-7 read. With the flag clear, the
		// second value is the byte count itself, so 5 means 5 bytes. With the flag set, it says
		// how many bytes the real count spans, so 2 makes the next read 16 wide.
		uint hasLongLength = cpe(pStream, 1u);
		length = cpe(pStream, 7u);
		if (0u != hasLongLength)
		{
			uint lengthBytes = length;
			length = cpe(pStream, lengthBytes*8u);
		}
		// A zero length yields null, not an empty array, so callers must check for null before
		// passing the result on, including to ParseApplicationData.
		if (0u == length)
		{
			result = null;
		}
		else
		{
			byte[] buffer = new byte[length];
			for (uint index = 0u; index < length; index++)
			{
				// Each payload byte comes from its own width-8 read, truncated to a byte, in
				// stream order.
				buffer[index] = (byte)cpe(pStream, 8u);
			}
			result = buffer;
		}
		return result;
	}
	
	internal static unsafe void ParseApplicationData(CqhIQeyeCamera* s, byte[] applicationData)
	{
		int count;
		byte[] payload;
		// The data needs a 20-byte header whose last byte, index 19, gives the payload size in
		// 4-byte units. If that byte is 3, the payload is 12 bytes and reaches bka only when the
		// array holds at least 32 bytes. Shorter input is ignored silently, and a null array
		// throws on the Length read.
		if (applicationData.Length >= 20)
		{
			count = (int)applicationData[19]*4;
			if (count+20 <= applicationData.Length)
			{
				payload = new byte[count];
				Array.Copy(applicationData, 20, payload, 0, count);
				bka(s, payload);
			}
		}
	}
	
	internal static unsafe void NotifyEvent(CqhIQeyeCamera* s, s_QS_Time* pEventTime)
	{
		// Forwards the event time together with the int stored at offset 744 of the camera.
		cjk(*(int*)((int)s+744), pEventTime);
	}
	
	internal static unsafe void* DeleteSocket(CqhIQeyeSocket* s, uint A_0)
	{
		// The socket is always closed first, and bit 0 of A_0 decides whether the object's memory
		// is also released. The returned pointer is the same address either way and must not be
		// dereferenced once freed.
		CloseSocket(s);
		if (0 != (A_0&1))
		{
			delete(s);
		}
		void* result = s;
		return result;
	}
	
	internal static unsafe sbyte* GetHttpClientHost(CqhIQeyeHttpClient* s)
	{
		// Returns the address of a character buffer held inline at offset 4, not a copy.
		return (sbyte*)((int)s+4);
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasPrimaryFlag(IQeyeEventer* s)
	{
		// The two flags occupy adjacent bytes 1812 and 1813, and any nonzero byte counts as set.
		bool flag = 0 != *(byte*)((int)s+1812);
		return flag;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasSecondaryFlag(IQeyeEventer* s)
	{
		bool flag = 0 != *(byte*)((int)s+1813);
		return flag;
	}
	
	/// <summary>
	/// These three fields are shared by the waiter methods: offset 0 holds the overall budget,
	/// offset 4 the step and offset 8 the elapsed total, which starts at zero. Call this first,
	/// then alternate WaitStep with IsExpired.
	/// </summary>
	internal static unsafe PeriodicWaiter* InitPeriodicWaiter(PeriodicWaiter* s, uint overallMillis, uint stepMillis)
	{
		*(int*)s = (int)overallMillis;
		*(int*)((int)s+4) = (int)stepMillis;
		*(int*)((int)s+8) = 0;
		return s;
	}
	
	internal static unsafe void WaitStep(PeriodicWaiter* s)
	{
		// Elapsed grows by the step amount, not by measured time, so it tracks requested sleep
		// only.
		Sleep((uint)*(int*)((int)s+4));
		*(int*)((int)s+8) = *(int*)((int)s+8)+*(int*)((int)s+4);
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsExpired(PeriodicWaiter* s)
	{
		int expired;
		// The comparison is unsigned. With overall 1000 and step 300, the waiter reads 900 after
		// three steps (not expired) and 1200 after four (expired). An overall of 0 is expired
		// before any step.
		if ((uint)*(int*)((int)s+8) >= (uint)*(int*)s)
		{
			expired = 1;
		}
		else
		{
			expired = 0;
		}
		bool result = 0 != expired;
		return result;
	}
	
	internal static unsafe uint GetElapsedMillis(PeriodicWaiter* s)
	{
		uint elapsed = (uint)*(int*)((int)s+8);
		return elapsed;
	}
	
	internal static unsafe uint GetStreamWidth(IqeyeStream* s)
	{
		// Width, height and rate are consecutive 32-bit fields at offsets 8, 12 and 16,
		// reinterpreted as unsigned.
		uint value = (uint)*(int*)((int)s+8);
		return value;
	}
	
	internal static unsafe uint GetStreamHeight(IqeyeStream* s)
	{
		uint value = (uint)*(int*)((int)s+12);
		return value;
	}
	
	internal static unsafe uint GetStreamRate(IqeyeStream* s)
	{
		uint value = (uint)*(int*)((int)s+16);
		return value;
	}
	
	internal static unsafe void DestroyStream(IqeyeStream* s)
	{
		blm((IVideoItem*)s);
		return;
	}
	
	internal static unsafe sbyte* GetHardwareUserName(CqhHardware* s)
	{
		// The user name and password are inline buffers at 376 and 632, so the user name occupies
		// at most the 256 bytes between them.
		return (sbyte*)((int)s+376);
	}
	
	internal static unsafe sbyte* GetHardwarePassword(CqhHardware* s)
	{
		return (sbyte*)((int)s+632);
	}
	
	internal static unsafe byte* GetNalData(H264NalUnit* s)
	{
		// The data pointer sits at offset 0, and its byte count at offset 4 is read by GetNalSize.
		byte* data = *(byte**)s;
		return data;
	}
	
	internal static unsafe uint GetNalSize(H264NalUnit* s)
	{
		uint size = (uint)*(int*)((int)s+4);
		return size;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLocked(MonitoredEventLocker* s)
	{
		int locked;
		// The first 32-bit word is the lock indicator, and any nonzero value means locked.
		if (0 != *(int*)s)
		{
			locked = 1;
		}
		else
		{
			locked = 0;
		}
		bool result = 0 != locked;
		return result;
	}
	
	internal static unsafe void DestroyQualityMappers(kn* s)
	{
		bpp((std.lv*)s);
		return;
	}
	
	internal static unsafe void H264CameraSetQuality(CqhIQeyeH264CameraNew* s, s_QSR_VideoState* pVideoState, int nIQeyeQuality)
	{
		if (pVideoState == null)
		{
			return;
		}
		if (nIQeyeQuality >= 8 && nIQeyeQuality <= 60)
		{
			*(short*)((int)pVideoState+8) = (short)144;
		}
		else if (nIQeyeQuality > 60 && nIQeyeQuality <= 92)
		{
			*(short*)((int)pVideoState+8) = (short)96;
		}
	}
	
	internal static unsafe void H264CameraOnAudioFrame(CqhIQeyeH264CameraNew* s, s_QSR_HWAFrame* pAFrame, CqhRtspExClient* pClient)
	{
		return;
	}
	
	internal static unsafe kn* InitQualityMappers(kn* s)
	{
		brd((std.lv*)s);
		return s;
	}
	
	internal static unsafe uint GetQualityMapperCount(kn* s)
	{
		uint count = GetEntryCount((std.lv*)s);
		return count;
	}
	
	internal static unsafe e_QS_FrameFormat GetQualityMapperFormat(kn* s, uint idx)
	{
		// The int at the address brg gives for idx is read as the frame format, so idx should be
		// below GetQualityMapperCount.
		e_QS_FrameFormat format = (e_QS_FrameFormat)(*(int*)brg((std.lv*)s, idx));
		return format;
	}
	
	internal static unsafe QsQualityMapper* GetQualityMapper(kn* s, e_QS_FrameFormat id)
	{
		std.lx* entry = brc(s, id);
		int address;
		// The mapper address is 4 bytes past the entry brc finds. A missing entry becomes a null
		// mapper rather than an offset from null.
		if (entry != null)
		{
			address = (int)entry+4;
		}
		else
		{
			address = 0;
		}
		QsQualityMapper* mapper = (QsQualityMapper*)address;
		return mapper;
	}
	
	internal static unsafe e_QsQualitySpot GetQualitySpot(kn* s, e_QS_FrameFormat id, uint width, uint height)
	{
		QsQualityMapper* mapper = GetQualityMapper(s, id);
		e_QsQualitySpot spot;
		// Without a mapper for the format the spot is QsQualitySpot_None, so an unknown format
		// never reaches cqe.
		if (mapper != null)
		{
			spot = cqe(mapper, width, height);
		}
		else
		{
			spot = e_QsQualitySpot.QsQualitySpot_None;
		}
		return spot;
	}
	
	internal static unsafe uint GetEntryCount(std.lv* s)
	{
		// The count is the byte distance between the pointers at offsets 8 and 4, divided by an
		// entry size of 36. A gap of 72 bytes yields 2, and equal pointers yield 0.
		uint count = (uint)((*(int*)((int)s+8)-*(int*)((int)s+4))/36);
		return count;
	}
	
	internal static unsafe sbyte* GetStringBuffer(std.cc* s)
	{
		sbyte* buffer;
		// When the 32-bit value at offset 24 is 16 or more, the characters live in separate memory
		// pointed to from offset 4. Below 16 they are stored inline starting at offset 4. For
		// example, 15 returns the inline address and 31 returns the stored pointer.
		if (16u <= (uint)*(int*)((int)s+24))
		{
			buffer = AsPointer(*(sbyte**)((int)s+4));
		}
		else
		{
			buffer = (sbyte*)((int)s+4);
		}
		return buffer;
	}
	
	internal static unsafe sbyte* AsPointer(sbyte* value)
	{
		sbyte* result = value;
		return result;
	}
	
	internal static unsafe string GetCameraModel(CqhIQeyeHttpClient* s, uint maxNumAttempts)
	{
		string response = null;
		// Queries are retried immediately with no delay. An empty string counts as a failed
		// attempt just like null, and a maxNumAttempts of 0 returns null without sending a
		// request.
		for (uint attempt = 0u; attempt < maxNumAttempts; attempt++)
		{
			response = cee(s, "get.oid?2.4");
			if (!String.IsNullOrEmpty(response))
			{
				return response;
			}
		}
		return null;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCameraReachable(CqhIQeyeHttpClient* s)
	{
		// A single attempt decides the result, so one failed query reports the camera as
		// unreachable.
		string model = GetCameraModel(s, 1u);
		bool reachable;
		if (String.IsNullOrEmpty(model))
		{
			reachable = false;
		}
		else
		{
			reachable = true;
		}
		return reachable;
	}
	
	internal static unsafe e_QSR_RESULT CheckCameraModel(CqhIQeyeHttpClient* s)
	{
		string request = "";
		string response = "";
		string error = "";
		request = request+"get.oid?2.4";
		// Sends the same query as GetCameraModel but returns only the status from cdn; the
		// response and error text are discarded.
		e_QSR_RESULT result = cdn(s, request, ref response, ref error);
		return result;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsOptionEnabled(CqhIQeyeHttpClient* s)
	{
		string response = cee(s, "get.oid?1.9.5");
		int enabled;
		// Any non-null response other than the exact, case-sensitive text "disabled" counts as
		// enabled, including an empty string.
		if (null != response && response != "disabled")
		{
			enabled = 1;
		}
		else
		{
			enabled = 0;
		}
		bool result = 0 != enabled;
		return result;
	}
	
	internal static unsafe int GetH264Support(CqhIQeyeHttpClient* s)
	{
		string formats = cek(s);
		// There are three outcomes. The result is -1 when the response contains "Err", 1 when any
		// comma-separated entry contains "h264", and 0 otherwise, including null. For example
		// "jpeg,h264" gives 1 and "jpeg" gives 0.
		if (null != formats && formats.Contains("Err"))
		{
			return -1;
		}
		if (formats != null)
		{
			char[] separators = new char[1];
			separators[0] = ',';
			String[] parts = formats.Split(separators);
			for (int index = 0; index < parts.Length; index++)
			{
				if (parts[index].Contains("h264"))
				{
					return 1;
				}
			}
		}
		return 0;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetJpegResolution(CqhIQeyeHttpClient* s, int* nWidth, int* nHeight)
	{
		string formats = cek(s);
		if (null != formats && formats.Contains("Err"))
		{
			return false;
		}
		if (formats != null)
		{
			char[] separators = new char[1];
			separators[0] = ',';
			String[] parts = formats.Split(separators);
			for (int index = 0; index < parts.Length; index++)
			{
				// Only the first entry containing "jpeg" is checked, and its position is passed
				// 1-based to ced, so "h264,jpeg" passes 2. Later jpeg entries are not tried.
				if (parts[index].Contains("jpeg"))
				{
					// Success also requires both dimensions to be nonzero after ced returns.
					if (ced(s, index+1, nWidth, nHeight) == true && *nWidth != 0 && *nHeight != 0)
					{
						return true;
					}
					return false;
				}
			}
		}
		return false;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EnableUnsafeHeaderParsing(CqhIQeyeHttpClient* s)
	{
		// The instance only serves to locate the assembly that defines SettingsSection. Reflection
		// then fetches the internal static Section object and sets its private
		// useUnsafeHeaderParsing field, which affects the whole process. False is returned when
		// any type, property or field along the way is not found.
		SettingsSection section = new SettingsSection();
		Assembly assembly = Assembly.GetAssembly(section.GetType());
		if (assembly != (Assembly)null)
		{
			Type settingsType = assembly.GetType("System.Net.Configuration.SettingsSectionInternal");
			if (settingsType != (Type)null)
			{
				Object instance = settingsType.InvokeMember("Section", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty, (Binder)null, (Object)null, (Object[])null);
				if (instance != null)
				{
					FieldInfo field = settingsType.GetField("useUnsafeHeaderParsing", BindingFlags.Instance | BindingFlags.NonPublic);
					if (field != (FieldInfo)null)
					{
						field.SetValue(instance, true);
						return true;
					}
				}
			}
		}
		return false;
	}
	
	internal static unsafe void SetLastErrorText(CqhIQeyeHttpClient* s, string strError)
	{
		// The 1024-byte buffer at offset 776 is cleared first, so a null string, or one of 1024 or
		// more characters, leaves empty text rather than the previous text.
		memset((void*)((int)s+776), 0, 1024u);
		if (null != strError && strError.Length < 1024)
		{
			// The string is converted to ANSI in unmanaged memory and copied with a 1024-byte
			// limit. The temporary block is freed before returning.
			IntPtr text = Marshal.StringToHGlobalAnsi(strError);
			strcpy_s((sbyte*)((int)s+776), 1024u, (sbyte*)text.ToPointer());
			Marshal.FreeHGlobal(text);
		}
	}
	
	internal static unsafe sbyte* GetLastErrorText(CqhIQeyeHttpClient* s)
	{
		// Returns the same buffer SetLastErrorText fills, which stays owned by the client.
		return (sbyte*)((int)s+776);
	}
	
	internal static unsafe int GetStreamIndex(CqhIQeyeHttpClient* s, e_QS_FrameFormat eFrameFormat)
	{
		int index = -1;
		return index;
	}
	
	internal static unsafe int FindH264StreamIndex(CqhIQeyeHttpClient* s)
	{
		// Streams 1 to 4 are queried in order, and the first whose answer is exactly "h264" wins.
		// If stream 1 answers "jpeg" and stream 2 "h264", the result is 2; -1 means none matched.
		for (int stream = 1; stream <= 4; stream++)
		{
			string request = String.Format("get.oid?1.17.2.19.1.{0}", stream);
			string response = cee(s, request);
			if (response == "h264")
			{
				return stream;
			}
		}
		return -1;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStream1H264(CqhIQeyeHttpClient* s)
	{
		// Runs the same query as one FindH264StreamIndex iteration, fixed to stream 1; the next
		// two methods do the same for streams 2 and 3.
		string response = cee(s, "get.oid?1.17.2.19.1.1");
		bool result = response == "h264";
		return result;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStream2H264(CqhIQeyeHttpClient* s)
	{
		string response = cee(s, "get.oid?1.17.2.19.1.2");
		bool result = response == "h264";
		return result;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStream3H264(CqhIQeyeHttpClient* s)
	{
		string response = cee(s, "get.oid?1.17.2.19.1.3");
		bool result = response == "h264";
		return result;
	}
	
	/// <summary>
	/// Sets the byte at offset 13 to 1, the same flag CloseReader sets before closing the thread
	/// handle.
	/// </summary>
	internal static unsafe void StopReading(CRead* s)
	{
		*(sbyte*)((int)s+13) = 1;
		return;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool UpdateDownscale(IQeyeMjpgCamera* s)
	{
		// The factor derived from the video state embedded at offset 628 is stored at offset 780.
		// The switch then rewrites the first two 16-bit fields of that state. Factors 1, 2 and 4
		// set 1600x1200, 800x600 and 400x300 with scales 1, 0.5 and 0.25. Factor 8 sets scale
		// 0.125 and keeps the size, and anything else falls back to 1600x1200 at scale 1.
		float scale = 1f;
		*(int*)((int)s+780) = GetDownscaleFactor((s_QSR_VideoState*)((int)s+628));
		switch (*(int*)((int)s+780)-1)
		{
		case 0:
			*(short*)((int)s+628) = (short)1600;
			*(short*)((int)s+630) = (short)1200;
			scale = 1f;
			break;
		case 1:
			*(short*)((int)s+628) = (short)800;
			*(short*)((int)s+630) = (short)600;
			scale = 0.5f;
			break;
		case 3:
			*(short*)((int)s+628) = (short)400;
			*(short*)((int)s+630) = (short)300;
			scale = 0.25f;
			break;
		case 7:
			scale = 0.125f;
			break;
		default:
			*(short*)((int)s+628) = (short)1600;
			*(short*)((int)s+630) = (short)1200;
			break;
		}
		float step = 0f;
		// The ratio divides the product of the ints at 772 and 776 by the product of the ints at
		// 788 and 792, computed in float.
		float ratio = (float)((double)(float)(*(int*)((int)s+772) * *(int*)((int)s+776))/(double)(float)(*(int*)((int)s+788) * *(int*)((int)s+792)));
		// The factor at 780 is recomputed only when the ratio is below 1 and the scale is reduced.
		// It comes from ratio / scale, floored at 1: up to 1.5 gives 1, up to 2.5 gives 2, up to
		// 3.5 gives 4, and anything larger gives 8. For example, factor 4 (scale 0.25) with ratio
		// 0.5 yields 2 and becomes factor 2. Ratio 0.2 yields 0.8, is raised to 1 and becomes
		// factor 1.
		if (ratio < 1d && scale < 1d)
		{
			if ((double)ratio/(double)scale < 1d)
			{
				step = 1f;
			}
			else
			{
				step = (float)((double)ratio/(double)scale);
			}
			if (step == 1d)
			{
				*(int*)((int)s+780) = 1;
			}
			else if (step > 1d && step <= 1.5d)
			{
				*(int*)((int)s+780) = 1;
			}
			else if (step > 1.5d && step <= 2.5d)
			{
				*(int*)((int)s+780) = 2;
			}
			else if (step > 2.5d && step <= 3.5d)
			{
				*(int*)((int)s+780) = 4;
			}
			else
			{
				*(int*)((int)s+780) = 8;
			}
		}
		bool result = true;
		return result;
	}
	
	internal static unsafe void MjpgSetResolution(IQeyeMjpgCamera* s, int width, int height)
	{
		return;
	}
	
	internal static unsafe int GetDownscaleFactor(s_QSR_VideoState* pVideoState)
	{
		int factor;
		if (null == pVideoState)
		{
			factor = 1;
		}
		else
		{
			// The byte at offset 10 is read relative to 128: 128 gives 1, 129 gives 2, 130 gives
			// 4, and 131 and 132 both give 8. Every other value, like a null state, gives 1.
			switch (*(byte*)((int)pVideoState+10)-128)
			{
			case 0:
				factor = 1;
				break;
			case 1:
				factor = 2;
				break;
			case 2:
				factor = 4;
				break;
			case 3:
			case 4:
				factor = 8;
				break;
			default:
				factor = 1;
				break;
			}
		}
		return factor;
	}
	
	internal static unsafe void MjpgSetQuality(IQeyeMjpgCamera* s, s_QSR_VideoState* pVideoState, int nIQeyeQuality)
	{
		if (pVideoState == null)
		{
			return;
		}
		if (nIQeyeQuality >= 8 && nIQeyeQuality <= 60)
		{
			*(short*)((int)pVideoState+8) = (short)144;
		}
		else if (nIQeyeQuality > 60 && nIQeyeQuality <= 92)
		{
			*(short*)((int)pVideoState+8) = (short)96;
		}
	}
	
	internal static unsafe void* DeleteReader(CRead* s, uint A_0)
	{
		// Follows the same pattern as DeleteSocket: the reader is always closed, and its memory is
		// released only when bit 0 of A_0 is set.
		CloseReader(s);
		if (0 != (A_0&1))
		{
			delete(s);
		}
		void* result = s;
		return result;
	}
	
	internal static unsafe s_DebugEntity* GetMicrophoneDebugEntity(CqhMicrophone* s)
	{
		// Like the camera variant, this dereferences a stored pointer at offset 300 rather than
		// returning an embedded entity.
		s_DebugEntity* debugEntity = *(s_DebugEntity**)((int)s+300);
		return debugEntity;
	}
	
	internal static unsafe s_QS_AudioFormat* GetAudioFormat(CqhRtspExClient* s)
	{
		return (s_QS_AudioFormat*)((int)s+1968);
	}
	
	internal static unsafe void OnMicrophoneAudioFrame(CqhIQeyeRtspMicrophone* s, s_QSR_HWAFrame* pAFrame, CqhRtspExClient* __unnamed001)
	{
		// s points 328 bytes into a CqhMicrophone, so subtracting 328 recovers the start of that
		// object, and s must therefore always come from that position.
		byte* microphone = (byte*)s-328;
		// The 20 bytes at offset 380 and the int at offset 400 of the microphone are copied into
		// the frame at offsets 8 and 56 before cqx receives it.
		memcpy((void*)((int)pAFrame+8), (void*)(microphone+380), 20u);
		*(int*)((int)pAFrame+56) = *(int*)(microphone+400);
		cqx((CqhMicrophone*)microphone, pAFrame);
		return;
	}
	
	internal static unsafe CqhIQeyeSocket* InitSocket(CqhIQeyeSocket* s, sbyte* host, sbyte* UserName, sbyte* Password)
	{
		// Each string goes into its own 256-byte inline buffer at offsets 4, 264 and 520, so each
		// source must fit in 255 characters plus the terminator for strcpy_s to succeed.
		strcpy_s((sbyte*)((int)s+4), 256u, host);
		strcpy_s((sbyte*)((int)s+264), 256u, UserName);
		strcpy_s((sbyte*)((int)s+520), 256u, Password);
		return s;
	}
	
	internal static unsafe void CloseSocket(CqhIQeyeSocket* s)
	{
		// A value of -1 marks a closed socket, and resetting to -1 after closesocket makes a
		// second call do nothing.
		if (*(int*)s != -1)
		{
			closesocket((uint)*(int*)s);
			*(int*)s = -1;
		}
		return;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsTimerActive(WaitableTimer* s)
	{
		int active;
		// The timer is active when the int at offset 8 is nonzero.
		if (0 != *(int*)((int)s+8))
		{
			active = 1;
		}
		else
		{
			active = 0;
		}
		bool result = 0 != active;
		return result;
	}
	
	internal static unsafe void HardwareTick(CqhHardware* s)
	{
		return;
	}
	
	internal static unsafe e_QSR_RESULT GetAdditionalData(CqhHardware* s, e_QS_DeviceType deviceType, uint deviceNumber, sbyte** ppAdditionalData, uint* pnAdditionalDataSize)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT SetAdditionalData(CqhHardware* s, sbyte* pAdditionalData)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe void SetMessageResult(CqhHardware.Message* s, e_QSR_RESULT eResult)
	{
		*(int*)((int)s+40) = (int)eResult;
		return;
	}
	
	internal static unsafe sbyte* GetHardwareName(CqhHardware* s)
	{
		// The name is the string object at offset 64, and GetCString and GetStringBuffer resolve
		// whether its characters are inline or separate.
		sbyte* name = GetCString((std.bw*)((int)s+64));
		return name;
	}
	
	internal static unsafe sbyte* GetCString(std.bw* s)
	{
		sbyte* text = GetStringBuffer((std.cc*)s);
		return text;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsHardwareBusy(CqhHardware* s)
	{
		bool busy = false;
		return busy;
	}
	
	internal static unsafe e_QSR_RESULT HardwareStartVideo(CqhHardware* s, uint nCameraNumber, s_QSR_VideoRequest* pRequest, s_QS_PictureSettings* pPictureSettings, s_QS_FpsRequest* pFpsRequest, int bOptimize, uint nRequester, uint nContextID, uint nBitRate)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe void OnDeviceStarted(CqhHardware* s, uint nDeviceID, e_QSR_RESULT eResult, uint nContextID, void* pMoreInfo)
	{
		return;
	}
	
	internal static unsafe void OnDeviceStopped(CqhHardware* s, uint nDeviceID, e_QSR_RESULT eResult, uint nContextID, int bRestart, uint nDSPnumber)
	{
		return;
	}
	
	internal static unsafe void OnMicrophoneStarted(CqhHardware* s, uint nMicrophoneNumber, e_QSR_RESULT eResult, uint nContextID, void* pMoreInfo, uint nDSPnumber)
	{
		return;
	}
	
	internal static unsafe void OnMicrophoneStopped(CqhHardware* s, uint nMicrophoneNumber, e_QSR_RESULT eResult, uint nContextID, uint nDSPnumber)
	{
		return;
	}
	
	internal static unsafe e_QSR_RESULT VisionStopCamera(CqhIQeyeVision* s, uint nCameraNumber, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT VisionSetSensitivity(CqhIQeyeVision* s, uint nCameraNumber, s_QSR_Sensitivity* pSensitivity, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT VisionSetAlarmTimeout(CqhIQeyeVision* s, uint nCameraNumber, int nSeconds, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT VisionStartSensor(CqhIQeyeVision* s, uint nSensorNumber, int bStart, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT VisionActivateAlarm(CqhIQeyeVision* s, uint nCameraNumber, e_QS_AlarmType eAlarmType, int bActivate, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT VisionSetTime(CqhIQeyeVision* s, s_QS_Time* pNewTime, s_QS_Time* pTimeBeforeChange, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT VisionSetBlockmap(CqhIQeyeVision* s, uint nCameraNumber, byte* aBlockmap, uint nBMSize, uint nMinimumNumberOfBlocks, int nSensitivityPercent, e_QSD_BlockmapType eBMType, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT VisionRelayAction(CqhIQeyeVision* s, uint nRelayNumber, e_QS_RelayAction eRelayAction, uint nMomentaryTime, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT VisionSetOutputs(CqhIQeyeVision* s, uint nNumOfOutputs, uint* aInputIDsForOutput, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT VisionSetFps(CqhIQeyeVision* s, int bEnableFPS, uint nNumOfDevices, s_QS_FPSDevice* aFpsDevice, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_SUPPORTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT SensorSetPreset(CqhSensor* s, uint nContextID, uint SensorsMap, uint SensorsPresetMask)
	{
		// This entry answers QSR_NOT_IMPLEMENTED, whereas the camera, vision and hardware entry
		// points above answer QSR_NOT_SUPPORTED.
		e_QSR_RESULT result = e_QSR_RESULT.QSR_NOT_IMPLEMENTED;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT SimpleSensorStart(CqhSimpleSensor* s, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_OK;
		return result;
	}
	
	internal static unsafe e_QSR_RESULT SimpleSensorStop(CqhSimpleSensor* s, uint nContextID)
	{
		e_QSR_RESULT result = e_QSR_RESULT.QSR_OK;
		return result;
	}
	
	internal static unsafe void ReleaseHardware(IQeyeAccessor* s, CqhHardware** ppHardware)
	{
		// Null pointers at either level are tolerated, and clearing the caller's pointer after cku
		// makes a repeat call a no-op.
		if (null != ppHardware && *ppHardware != null)
		{
			cku(*ppHardware);
			*ppHardware = null;
		}
		return;
	}
	
	internal static unsafe void OnTimerFired(IQeyeHardwareTimer* s)
	{
		// Passes the timer to the vision object whose pointer is stored at offset 12 of the timer.
		VisionOnTimer(*(CqhIQeyeVision**)((int)s+12), s);
		return;
	}
	
	internal static unsafe void DestroyTimer(IQeyeHardwareTimer* s)
	{
		cgq((WaitableTimer*)s);
		return;
	}
	
	internal static unsafe void VisionOnTimer(CqhIQeyeVision* s, IQeyeHardwareTimer* pTimer)
	{
		// The byte at 13536 is a re-entry guard that holds 1 while cis runs, so a timer call
		// arriving during that run returns without calling cis again.
		if (0 != *(byte*)((int)s+13536))
		{
		}
		else
		{
			*(sbyte*)((int)s+13536) = 1;
			cis(s);
			*(sbyte*)((int)s+13536) = 0;
		}
	}
	
	internal static unsafe e_QSR_RESULT VisionRequestKeyFrame(CqhIQeyeVision* s, uint nCameraNumber, uint nContextID)
	{
		// QSR_NOT_SUPPORTED goes to cjj along with the context id, while the method's own return
		// value is QSR_OK, so the two results differ.
		cjj(s, e_QSR_RESULT.QSR_NOT_SUPPORTED, nContextID);
		e_QSR_RESULT result = e_QSR_RESULT.QSR_OK;
		return result;
	}
	
	internal static unsafe byte* GetReadBuffer(CRead* s, int index)
	{
		byte* buffer = *(byte**)((int)s+1088);
		return buffer;
	}
	
	/// <summary>
	/// Sets the same byte at offset 13 as StopReading, zeroes the int at 1612 and sets the int at
	/// 1044 to -1, all before closing the thread handle stored at offset 4.
	/// </summary>
	internal static unsafe void CloseReader(CRead* s)
	{
		*(sbyte*)((int)s+13) = 1;
		*(int*)((int)s+1612) = 0;
		*(int*)((int)s+1044) = -1;
		QSR_CloseThreadHandle(*(void**)((int)s+4));
		return;
	}
}
