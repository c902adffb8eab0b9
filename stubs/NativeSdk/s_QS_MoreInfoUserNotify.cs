using System.Runtime.InteropServices;

// Stand-in for the native client SDK's user notification: the time, message ID and level, the
// sending application's type, IP address (dotted text) and site (name and address), and an
// additional text and value; 1348 bytes, the size that LorraVel.ManagedUtil's MQS_MoreInfoUserNotify copies.
[StructLayout(LayoutKind.Explicit, Size = 1348)]
public unsafe struct s_QS_MoreInfoUserNotify
{
    [FieldOffset(0)] public s_QS_Time time;
    [FieldOffset(8)] public uint msgID;
    [FieldOffset(12)] public e_QS_NotificationLevel eMsgLevel;
    [FieldOffset(16)] public e_QS_ApplicationType eSenderApplType;
    [FieldOffset(20)] public fixed byte senderIP[16];
    [FieldOffset(36)] public fixed sbyte senderSiteName[256];
    [FieldOffset(292)] public s_QS_SiteAddress site;
    [FieldOffset(304)] public fixed sbyte additionalString[1024];
    [FieldOffset(1328)] public int bHasAdditionalValue;
    [FieldOffset(1332)] public uint additionalValue;
}
