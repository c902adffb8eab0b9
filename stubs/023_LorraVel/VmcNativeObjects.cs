// Stand-in for the native half of the VMC engine: the C++ objects that the managed classes hold only by
// pointer (rectangles, monitors, the recording database, the login, stream interfaces, settings records).
// They are created by the recorder's initialization, which is not in this build; opaque here.
namespace LorraVel.VirtualMatrix
{
    public struct CqsRect
    {
    }

    public struct CqsMonitor
    {
    }

    public struct CqsDatabase
    {
    }

    public struct CqsLogin
    {
    }

    // The stream interface that the streams lists hold.
    public struct lq
    {
    }

    public struct CqsMonitorsLayoutSettingsData
    {
    }

    public struct PtrUserKey
    {
    }
}
