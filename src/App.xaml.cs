/*
 * Sets up the application's lifecycle handlers, loads its XAML, and on startup shows a Page as the
 * root visual. Unhandled exceptions are left alone while a debugger is attached. Otherwise they
 * are marked handled and queued on the dispatcher, and then reported to the hosting browser page
 * by evaluating a JavaScript throw.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.Windows.Threading;
using System.Windows.Browser;

namespace TreeView_SyncWithDataSource
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new Page();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (!System.Diagnostics.Debugger.IsAttached)
            {              
                // Marking the exception handled stops the runtime's default handling, while an
                // attached debugger still sees the exception unhandled.
                e.Handled = true;
                // BeginInvoke defers the report until the current handler has returned.
                Deployment.Current.Dispatcher.BeginInvoke(delegate() { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            // Any failure while building or evaluating the script is swallowed by the empty catch.
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // The message is embedded in a double-quoted JavaScript literal, so double quotes
                // become single quotes and CRLF becomes a literal backslash-n, e.g. say "hi"
                // becomes say 'hi'.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
