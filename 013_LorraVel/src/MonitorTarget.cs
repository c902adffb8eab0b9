/// <summary>
/// Where monitor output goes. eNone is 0, which is also the default for an unset field.
/// </summary>
public enum MonitorTarget
{
    eNone = 0,
    eVMC,
    eMap,
    ePcrx
}
