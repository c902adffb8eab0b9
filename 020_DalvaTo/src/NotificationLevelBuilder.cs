namespace DalvaTo
{
	// NOTE:
	// Defines the notification level in a message. Setting the level enable the filtering of messages
	// depending on the level. Besides the use of notification level as filtering condition, an application
	// can react different depending on the different levels.
	// For example, a level set to "critical" can be just printed on a display, or lead to the initiation
	//  of web-mail to the system administrator.
	internal static class NotificationLevelBuilder
	{
        
        // REQUIRED: Convert native to managed value
        public static MqsNotificationLevel ToManaged(e_QS_NotificationLevel v)
		{
			// A plain cast keeps the numeric value unchanged. An unknown native value passes
			// through as an unnamed enum value instead of raising an error.
			MqsNotificationLevel r = (MqsNotificationLevel)v;
			return r;
		}

        // REQUIRED: Convert managed back to native value.
        public static e_QS_NotificationLevel ToNative(MqsNotificationLevel vv)
        {
            // The reverse cast depends on both enums sharing the same numeric values.
            e_QS_NotificationLevel r = (e_QS_NotificationLevel)vv;
            return r;
        }
    }
}
