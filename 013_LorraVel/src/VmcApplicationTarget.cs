/// <summary>
/// Application target numbered 0 to 2. eVmcAndPcrx is a separate value, because eVMC|ePcrx equals
/// ePcrx.
/// </summary>
public enum VmcApplicationTarget
{
    eVMC = 0,
    ePcrx = 1,
    eVmcAndPcrx = 2
}
