// Stand-in for Silverlight's DispatcherSynchronizationContext, whose parameterless constructor posts to
// the user-interface thread whatever thread makes it. WPF's binds to the dispatcher of the thread that
// makes it, and 019 makes its contexts in static initializers that often first run on a reply thread,
// which has no running dispatcher. Compiled into 019, in its root namespace, so that 019's unqualified
// "new DispatcherSynchronizationContext()" finds this one; it hands on to WPF's for the UI dispatcher.
using System.Threading;
using System.Windows;

namespace Valnebex.Web.Silverlight.Core
{
    public class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly global::System.Windows.Threading.DispatcherSynchronizationContext _context =
            new global::System.Windows.Threading.DispatcherSynchronizationContext(Deployment.Current.Dispatcher);

        public override void Post(SendOrPostCallback d, object state)
        {
            _context.Post(d, state);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            _context.Send(d, state);
        }
    }
}
