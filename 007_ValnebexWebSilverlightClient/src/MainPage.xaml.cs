/*
 * Keeps the Silverlight host element sized to the browser window and logs unhandled exceptions. A
 * 100 ms timer repeatedly reads the document's client size and sets the host object's width and
 * height to 100%, or to LayoutRoot's minimum in pixels when the window is smaller. A separate
 * handler on the application's dispatcher exceptions writes the message, stack trace and any inner
 * exception to LogService.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Browser;
using Valnebex.Web.Silverlight.Core.Services.Logs;
using System.Windows.Threading;

namespace Valnebex.Web.Silverlight.Client
{
    public partial class MainPage : UserControl
    {
        private DispatcherTimer _updateTimer = new DispatcherTimer(); 

        public MainPage()
        {
            InitializeComponent();

            // The size check reruns every 100 ms; nothing in this class stops the timer.
            _updateTimer.Interval = TimeSpan.FromMilliseconds( 100 );
            _updateTimer.Tick += OnUpdateTimerTick;
            _updateTimer.Start();

            Application.Current.DispatcherUnhandledException += ( s, e ) => OnUnhadledException( s, new ApplicationUnhandledExceptionEventArgs( e.Exception, e.Handled ) );
        }

        private void OnUpdateTimerTick( object sender, EventArgs e )
        {
            MatchSizeForLayoutRoot();
        }

        private void MatchSizeForLayoutRoot()
        {
            object hostHeight = ( (ScriptObject)HtmlPage.Document.DocumentElement ).GetProperty( "clientHeight" );
            object hostWidth = ( (ScriptObject)HtmlPage.Document.DocumentElement ).GetProperty( "clientWidth" );

            // If either property comes back null, the host attributes are left as they were.
            if( hostWidth == null || hostHeight == null ) return;

            int width = Convert.ToInt32( hostWidth );
            int height = Convert.ToInt32( hostHeight );

            string widthValue;
            string heightValue;

            // Example: a window 800 wide with MinWidth 1024 gives "1024"; at 1200 it gives "100%".
            // Format "F0" drops decimals. Height follows the same rule.
            if( width < LayoutRoot.MinWidth )
                widthValue = LayoutRoot.MinWidth.ToString( "F0" );
            else
                widthValue = "100%";

            if( height < LayoutRoot.MinHeight )
                heightValue = LayoutRoot.MinHeight.ToString( "F0" );
            else
                heightValue = "100%";

            HtmlElement rootElement = HtmlPage.Document.GetElementById( "silverlightControlHostObject" );
            // Without the host object element, nothing is set on this tick.
            if( rootElement == null ) return;

            rootElement.SetAttribute( "width", widthValue );
            rootElement.SetAttribute( "height", heightValue );
        }

        private void OnUnhadledException( object sender, ApplicationUnhandledExceptionEventArgs e )
        {
            LogService.LogError( "Exception --> " + e.ExceptionObject.Message );
            LogService.LogError( "Exception Stack Track --> " + e.ExceptionObject.StackTrace );
            if( e.ExceptionObject.InnerException != null )
            {
                LogService.LogError( "Inner Exception --> " + e.ExceptionObject.InnerException.Message );
                LogService.LogError( "Inner Exception Stack Trace --> " + e.ExceptionObject.InnerException.StackTrace );
            }
            // Breaks only under a debugger; this handler never sets Handled, which App's own
            // handler decides.
            if( Debugger.IsAttached ) Debugger.Break();
        }
    }
}
