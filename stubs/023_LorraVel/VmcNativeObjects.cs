// Stand-in for the native half of the VMC engine that no built code reaches: the login, the stream
// interface that the streams lists hold, and the settings records; opaque here. The monitors, rectangles,
// recorder and recording database are the part's own (src/LorraVel/VirtualMatrix).
namespace LorraVel.VirtualMatrix
{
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
