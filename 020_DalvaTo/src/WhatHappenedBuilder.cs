namespace DalvaTo
{
	// NOTE:
	// This enumeration defines the meaning of the device status event. It tells why the device status
	// provided to the application via the callback registered with QS_AddDeviceEventNotifier has happened.
	// Device status events can happen on every device status change occurred during camera browsing. The
	// device status is delivered with event type MqsDeviceEventType:DeviceStatusChanged.
	internal static class WhatHappenedBuilder
	{
        // REQUIRED: Convert native to managed
        public static MqsWhatHappened ToManaged(e_QS_WhatHappened v) 
		{
			// A numeric cast with no validation, so a new native value becomes an unnamed managed
			// value.
			MqsWhatHappened r = (MqsWhatHappened)v;
			return r;
		}

        //REQUIRED: convert native back
		public static e_QS_WhatHappened ToNative(MqsWhatHappened v)
		{
			// Depends on matching numbers in both enums.
			e_QS_WhatHappened r = (e_QS_WhatHappened)v;
			return r;
		}
    }
}
