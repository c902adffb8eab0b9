// Stand-in for IUPnPDevice of the Windows UPnP COM library (upnp.dll, interop namespace UPNPLib), which is
// not on this machine: a root device found by UPnPDeviceFinderClass, read from its description XML.
// Only the members that 017_Upnp calls.
namespace UPNPLib
{
    public interface IUPnPDevice
    {
        string PresentationURL { get; }
        string FriendlyName { get; }
        string ManufacturerName { get; }
    }
}
