using System.Runtime.InteropServices;

// Stand-in for the native SDK's device-groups object and its listener contract.
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CqxiDeviceGroups
{
    public interface IDeviceGroupsListener
    {
        void OnActivateReply(e_CQ_RESULT result);
        void OnDeactivateReply(e_CQ_RESULT result);
        void OnGetDeviceGroupByNameReply(e_CQ_RESULT result);
    }
}
