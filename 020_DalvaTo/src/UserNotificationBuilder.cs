/*
 * Copies a native user-notification struct, read through a pointer, into a new managed
 * MqsUserNotification field by field, converting the time, enums, addresses and strings on the
 * way.
 */
namespace DalvaTo
{
    // A user notification that the SDK sends to the recorder, as the managed MqsUserNotification.
    internal static class UserNotificationBuilder
    {
        public static unsafe MqsUserNotification ToManaged(s_QS_MoreInfoUserNotify* p)
        {
            MqsUserNotification n = new MqsUserNotification();
            n.time = Converter.GetDateTimeFromQsTime(&p->time);
            n.msgID = p->msgID;
            n.msgLevel = NotificationLevelBuilder.ToManaged(p->eMsgLevel);
            n.senderApplType = ApplicationTypeBuilder.ToManaged(p->eSenderApplType);
            n.senderIP = Module1.mtm(p->senderIP, 16);
            n.senderSiteName = new string(p->senderSiteName);
            n.siteType = new MqsSiteType(p->site.eSiteType);
            n.siteID = new MqsSiteID(&p->site.SiteID);
            n.additionalString = new string(p->additionalString);
            // The additional value is kept only when the native flag is nonzero; otherwise the
            // nullable stays null, so an absent value stays distinct from zero.
            n.additionalValue = p->bHasAdditionalValue != 0 ? p->additionalValue : (uint?)null;
            return n;
        }
    }
}
