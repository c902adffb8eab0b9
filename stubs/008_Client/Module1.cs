// Stand-in for the control driver's periodic handler, which the host calls through QSC_TimePassed:
// the driver's connection, polling and command dispatch are not in the tree, so a tick does nothing.
namespace Client
{
    internal unsafe partial class Module1
    {
        internal static void HandleTimePassed(s_QSC_ControlInstance* pControl) { }
    }
}
