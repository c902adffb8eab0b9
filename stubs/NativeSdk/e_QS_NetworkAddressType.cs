// Stand-in for the native SDK's enum e_QS_NetworkAddressType: the members that the code names.
public enum e_QS_NetworkAddressType
{
    QS_NET_ADDR_NONE
}
