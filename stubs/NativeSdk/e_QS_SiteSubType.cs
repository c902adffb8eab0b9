// Stand-in for the native SDK's enum e_QS_SiteSubType: the members that the code names.
public enum e_QS_SiteSubType
{
    QS_SITE_SUBTYPE_UNKNOWN,
    eQS_SiteSubType_Invalid = -1,
    CQS_STS_REGULAR = 1,
}
