// Stand-in for the Silverlight Application members that WPF's Application lacks: RootVisual (the page
// the plug-in shows, here shown in a WPF window) and Host (the plug-in host and the .xap address), plus
// Deployment.Current with Dispatcher.BeginInvoke(Action), and ApplicationUnhandledExceptionEventArgs.
using System.Windows.Threading;

namespace System.Windows
{
    public static class SilverlightApplicationExtensions
    {
        private static UIElement s_rootVisual;
        private static SilverlightHost s_host;

        extension(Application application)
        {
            /// <summary>
            /// Set once at start-up; the page is shown in the application's main window.
            /// </summary>
            public UIElement RootVisual
            {
                get { return s_rootVisual; }
                set
                {
                    s_rootVisual = value;
                    Window window = application.MainWindow ?? new Window();
                    window.Content = value;
                    application.MainWindow = window;
                    window.Show();
                }
            }

            public SilverlightHost Host
            {
                get { return s_host ?? (s_host = new SilverlightHost()); }
            }
        }
    }

    public class SilverlightHost
    {
        /// <summary>
        /// The address the application was loaded from; the setting "SilverlightHostSource" gives it
        /// (default: the local web root).
        /// </summary>
        public Uri Source
        {
            get
            {
                string source = Environment.GetEnvironmentVariable("SilverlightHostSource");
                return new Uri(string.IsNullOrEmpty(source) ? "http://localhost/ClientBin/ElleTor.Client.xap" : source);
            }
        }
    }

    public static class SilverlightDispatcherExtensions
    {
        /// <summary>
        /// Silverlight's Dispatcher.BeginInvoke(Action), which takes an anonymous method without a
        /// parameter list.
        /// </summary>
        public static DispatcherOperation BeginInvoke(this Dispatcher dispatcher, Action action)
        {
            return dispatcher.BeginInvoke(action);
        }
    }

    public sealed class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher
        {
            get { return Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher; }
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }
}
