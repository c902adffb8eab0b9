namespace DalvaTo
{
	// NOTE:
	// Converts the SDK's result codes to MqsResult. The stand-in SDK numbers its codes as MqsResult
	// does; a code that MqsResult does not know becomes Error.
	internal static class ResultBuilder
	{
		public static MqsResult ToManaged(e_CQ_RESULT v)
		{
			if (System.Enum.IsDefined(typeof(MqsResult), (int)v))
				return (MqsResult)(int)v;
			return MqsResult.Error;
		}

		public static MqsResult ToManaged(e_QS_RESULT v)
		{
			return v == e_QS_RESULT.QS_SUCCESS ? MqsResult.OK : MqsResult.Error;
		}
	}

	internal static class SiteSubTypeBuilder
	{
		public static MqsSiteSubType ToManaged(e_QS_SiteSubType v)
		{
			MqsSiteSubType r = (MqsSiteSubType)v;
			return r;
		}
	}

	internal static class DeviceTypeFlagBuilder
	{
		public static MqsDeviceTypeFlag ToManaged(uint v)
		{
			MqsDeviceTypeFlag r = (MqsDeviceTypeFlag)v;
			return r;
		}

		public static uint ToNative(MqsDeviceTypeFlag v)
		{
			uint r = (uint)v;
			return r;
		}
	}

	internal static class SitePropertyFlagBuilder
	{
		public static MqsSitePropertyFlag ToManaged(byte v)
		{
			MqsSitePropertyFlag r = (MqsSitePropertyFlag)v;
			return r;
		}
	}

	internal static class MqsPlaybackStateUtil
	{
		public static MqsPlaybackState ToManaged(PlaybackCurrentState v)
		{
			MqsPlaybackState r = (MqsPlaybackState)v;
			return r;
		}
	}
}
