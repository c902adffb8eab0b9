/*
 * Starts the Silverlight application: the constructor wires startup, exit and dispatcher-exception
 * handlers, then hands the computed base address to SourceHost before any page exists. Startup
 * makes MainPage the root visual. When no debugger is attached, unhandled exceptions are marked
 * handled and rethrown in the host page as a JavaScript error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Valnebex.Web.Silverlight.Core.Services;
using System.Diagnostics;
using System.Windows.Browser;

namespace Valnebex.Web.Silverlight.Client
{
    public partial class App : Application
    {

        public App()
        {
            Startup += Application_Startup;
            Exit += Application_Exit;
            // Wraps the dispatcher event in the args the handler expects and copies Handled back,
            // so setting it there also marks the dispatcher exception handled.
            DispatcherUnhandledException += ( s, e ) => { var args = new ApplicationUnhandledExceptionEventArgs( e.Exception, e.Handled ); Application_UnhandledException( s, args ); e.Handled = args.Handled; };

            InitializeComponent();

            SourceHost.BasicUrl = BasicUrl;

        }

        private void Application_Startup( object sender, StartupEventArgs e )
        {
            this.RootVisual = new MainPage();
        }

        private void Application_Exit( object sender, EventArgs e )
        {
        }

        private void Application_UnhandledException( object sender, ApplicationUnhandledExceptionEventArgs e )
        {
            if( !Debugger.IsAttached )
            {
                e.Handled = true;
                // BeginInvoke runs the browser call after the current dispatch finishes.
                Deployment.Current.Dispatcher.BeginInvoke( delegate() { ReportErrorToDOM( e ); } );
            }
        }

        private void ReportErrorToDOM( ApplicationUnhandledExceptionEventArgs e )
        {
            try
            {
                String errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are escaped first so later escapes aren't doubled; double quotes
                // become single quotes so they can't end the JavaScript string; CRLF is replaced
                // before lone LF or CR so each pair gives one \n.
                errorMsg = errorMsg.Replace( @"\", @"\\" ).Replace( '"', '\'' ).Replace( "\r\n", @"\n" ).Replace( "\n", @"\n" ).Replace( "\r", @"\n" );
                HtmlPage.Window.Eval( "throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");" );
            }
            catch( Exception )
            {
            }
        }

        public static string BasicUrl
        {
            get
            {
                if( Debugger.IsAttached )
                {
                    return "http://localhost/";
                }
                else
                {
                    // This is the load address up to, but not including,
                    // "ClientBin/ElleTor.Client.xap", so it keeps the trailing slash.
                    int i = Application.Current.Host.Source.AbsoluteUri.IndexOf( "ClientBin/ElleTor.Client.xap", StringComparison.OrdinalIgnoreCase );
                    string source = i >= 0 ? Application.Current.Host.Source.AbsoluteUri.Remove( i ) : new Uri( Application.Current.Host.Source, "../" ).AbsoluteUri;
                    return source;
                }
            }
        }
    }
}
