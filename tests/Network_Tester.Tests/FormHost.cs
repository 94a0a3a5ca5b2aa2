/*
 * Runs the form's message loop on a background STA thread and holds the constructor until the
 * Shown event fires, failing the test after 30 seconds. Tests call from their own threads, so
 * every control read or click goes through OnUi, which marshals it with Form.Invoke. The end of a
 * run is taken to be the moment Copy Results becomes enabled: the report is read by clicking that
 * button and then reading the clipboard on the UI thread. Dispose closes the form, which ends
 * Application.Run and so that thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Network_Tester.Tests
{
    /// <summary>
    /// Runs a frmTestNetworkConnectivity on a UI thread of its own, as Program does, and reaches its controls by name.
    /// </summary>
    public sealed class FormHost : IDisposable
    {
        public FormHost()
        {
            ManualResetEvent shown = new ManualResetEvent( false );
            Thread ui = new Thread( () =>
            {
                Form = new frmTestNetworkConnectivity();
                Form.Shown += ( s, e ) => shown.Set();
                Application.Run( Form );
            } );
            // Clipboard.GetText in WaitAndCopyReport needs an STA thread, and so do the WinForms
            // controls.
            ui.SetApartmentState( ApartmentState.STA );
            ui.IsBackground = true;
            ui.Start();
            Assert.True( shown.WaitOne( 30000 ), "the window did not open" );
        }

        public frmTestNetworkConnectivity Form { get; private set; }

        public T Get<T>( string name ) where T : Control
        {
            // Find searches nested containers too; an unknown name leaves the array empty, so the
            // indexing throws.
            return (T) Form.Controls.Find( name, true )[ 0 ];
        }

        public void OnUi( Action action )
        {
            Form.Invoke( action );
        }

        public T OnUi<T>( Func<T> func )
        {
            return (T) Form.Invoke( func );
        }

        public void UseProxy( string proxyHost, string proxyPort )
        {
            OnUi( () =>
            {
                Get<CheckBox>( "chkUseProxy" ).Checked = true;
                Get<TextBox>( "txtProxyHost" ).Text = proxyHost;
                Get<TextBox>( "txtProxyPort" ).Text = proxyPort;
            } );
        }

        /// <summary>
        /// Click Begin Test, wait until Copy Results is enabled again, and give back the report it copies.
        /// </summary>
        public string RunAndCopyReport()
        {
            OnUi( () => Get<Button>( "btnStartTest" ).PerformClick() );
            return WaitAndCopyReport();
        }

        public string WaitAndCopyReport()
        {
            // Polls every 100 ms for up to 120 seconds before failing with "the run did not end".
            DateTime end = DateTime.Now.AddSeconds( 120 );
            while( !OnUi( () => Get<Button>( "btnCopyResults" ).Enabled ) )
            {
                Assert.True( DateTime.Now < end, "the run did not end" );
                Thread.Sleep( 100 );
            }

            return OnUi( () =>
            {
                Get<Button>( "btnCopyResults" ).PerformClick();
                return Clipboard.GetText();
            } );
        }

        public string StepResult( int step )
        {
            // Step 3, for example, reads the text of lblStepResult3.
            return OnUi( () => Get<Label>( "lblStepResult" + step ).Text );
        }

        public void Dispose()
        {
            OnUi( () => Form.Close() );
        }
    }
}
