// Stand-in for the native SDK's enum e_QS_NetworkAddressType: the members that the code names.
// It fills the device address's site-type slot (s_QS_DeviceAddress): a PC-RX's monitor, with no network
// address, is its receiver site's monitor, so NONE is the value a monitor site's type has.
public enum e_QS_NetworkAddressType
{
    QS_NET_ADDR_NONE = e_QS_SiteType.QS_MONITOR
}
