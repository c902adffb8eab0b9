namespace DalvaTo
{
	// NOTE:
	// The DalvaTo.DLL send messages on different levels and notify info for use during
	// initialization of the library DLL.
	public unsafe class MqsDuringInitializationNotifyInfo 
	{
        // REQUIRED:
        // Message ID (the same as message information in case of QS_NOTIFY_ON_EVENT)
        public readonly uint msgID;

        // REQUIRED:
        // Level, as also in eMsgCallback
        public readonly MqsNotificationLevel messageLevel;

        // REQUIRED:
        // Type of application, as also in eMsgCallback
        public readonly MqsApplicationType applicationType;

        // REQUIRED:
        // Additional string as in eMsgCallback, e.g. filename of failed script
        public readonly string additionalString;

        // REQUIRED:
        // False if <code>additionalValue</code> has no value
        public readonly bool hasAddidtionalValue;

        // REQUIRED:
        // Additional value as in eMsgCallback, e.g. line number
        public readonly uint additionalValue;

        // NOT USED:
        // false if message should be delivered through message box
        public readonly bool needsMessageBox;

		/// <summary>
		/// Reads the native initialization message record. The leading msgID has no size header.
		/// </summary>
		internal MqsDuringInitializationNotifyInfo(s_QS_MoreInfoDuringInitialization* pMoreInfo)
        {
            msgID = *(uint*)pMoreInfo;
            messageLevel = NotificationLevelBuilder.ToManaged((e_QS_NotificationLevel)(*(int*)((byte*)pMoreInfo + 4)));
            applicationType = ApplicationTypeBuilder.ToManaged((e_QS_ApplicationType)(*(int*)((byte*)pMoreInfo + 8)));
            // The additional string spans offsets 12 to 1035, which is why the next field starts
            // at 1036.
            additionalString = new string((sbyte*)((byte*)pMoreInfo + 12));
            // Reads a managed bool from a 4-byte slot. Only the low byte is examined.
            hasAddidtionalValue = ((*(bool*)((byte*)pMoreInfo + 1036)));
            // additionalValue is meaningful only when hasAddidtionalValue is true.
            additionalValue = *(uint*)((byte*)pMoreInfo + 1040);
            needsMessageBox = ((*(bool*)((byte*)pMoreInfo + 1044)));
        }
    }
}
