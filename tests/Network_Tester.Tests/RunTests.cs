using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Network_Tester.Tests
{
    /// <summary>
    /// Runs of Begin Test against the stand-ins of stubs/, inside the network namespace of stubs/run.
    /// </summary>
    public class RunTests
    {
        [Fact]
        public void RunWithoutProxyReportsEveryStep()
        {
            using( FormHost host = new FormHost() )
            {
                string report = host.RunAndCopyReport();

                Assert.Contains( "Network Tester Version: ", report );
                Assert.Contains( "Public IP Address (via ipinfo.com): 127.0.0.1", report );
                Assert.Contains( "Public IP Hostname (via ipinfo.com): localhost", report );
                Assert.Contains( "  -  Uses Proxy: False", report );
                Assert.Contains( "    Not Using Proxy -> Proxy Configration Testing Complete", report );
                Assert.Contains( "T1 :: Resolved host \"google.com\": IPv4 route via 127.0.0.1  -  SUCCESS", report );
                Assert.Contains( "T2 :: Host \"appserver.example\" resolved via IPv4 route but IP address was different that expected", report );
                Assert.Contains( "T3 :: Received response from host \"appserver.example\": ", report );
                Assert.Contains( "  >>>  SUCCESS!", report );
                Assert.Contains( "T4 :: Received response from host \"google.com\": OK >>> SUCCESS", report );
                Assert.Contains( "T5 :: A SQL connection was successfully established with the server at us-sql.example (though user credentials were not verified) >>> OK", report );
                Assert.Contains( "T6 :: A SQL connection was successfully established with the server at eu-sql.example (though user credentials were not verified) >>> OK", report );
                Assert.Contains( "T7 :: Testing License Server Communication: Initial connection established successfully", report );
                // Step 7 fails with this 403 in both full runs, which is why its label is FAILED
                // each time.
                Assert.Contains( "/HSK): The remote server returned an error: (403) Forbidden. >>> FAILED", report );
                // Select passes each step number to StepResult, so the array holds lblStepResult1
                // to lblStepResult7 in order.
                Assert.Equal( new[] { "OK", "FAILED", "OK", "OK", "OK", "OK", "FAILED" }, new[] { 1, 2, 3, 4, 5, 6, 7 }.Select( host.StepResult ) );
                Assert.Equal( "Begin Test", host.OnUi( () => host.Get<Button>( "btnStartTest" ).Text ) );
                // After a run the button text is back to "Begin Test" and the proxy check box is
                // enabled again.
                Assert.True( host.OnUi( () => host.Get<CheckBox>( "chkUseProxy" ).Enabled ) );
            }
        }

        [Fact]
        public void RunThroughProxyWithoutAzure()
        {
            using( FormHost host = new FormHost() )
            {
                // The trailing space is deliberate: the report below shows "localhost" without it,
                // so the host must be trimmed before use.
                host.UseProxy( "localhost ", "3128" );
                // Without Azure, step 5 becomes a plain TCP connect to appserver.example on port
                // 1433, and step 6 logs in to appserver.example instead of us-sql.example and
                // eu-sql.example.
                host.OnUi( () => host.Get<CheckBox>( "chkAzure" ).Checked = false );

                string report = host.RunAndCopyReport();

                Assert.Contains( "  -  Proxy Host: \"localhost\"", report );
                Assert.Contains( "    Proxy InterNetwork Address: 127.0.0.1", report );
                Assert.Contains( "T2 :: Resolved host \"appserver.example\": IPv4 route via 127.0.0.1  -  PROXY DETECTED", report );
                Assert.Contains( "T5 :: Successfully opened a TCP/IP connection to appserver.example over port 1433 >>> SUCCESS", report );
                Assert.Contains( "T6 :: A SQL connection was successfully established with the server at appserver.example (though user credentials were not verified) >>> OK", report );
                Assert.Contains( "T7 :: Testing License Server Communication: Initial connection established successfully", report );
                Assert.Equal( new[] { "OK", "OK", "OK", "OK", "OK", "OK", "FAILED" }, new[] { 1, 2, 3, 4, 5, 6, 7 }.Select( host.StepResult ) );

                // A run without the proxy neither shows step 7 of the last run nor takes appserver.example for the proxy..
                host.OnUi( () => host.Get<CheckBox>( "chkUseProxy" ).Checked = false );
                // The click and the visibility read run in one Invoke, so the label is read before
                // the UI thread handles anything else. False therefore shows that the new run hid
                // the old step 7 result when it started.
                Assert.False( host.OnUi( () =>
                {
                    host.Get<Button>( "btnStartTest" ).PerformClick();
                    return host.Get<Label>( "lblStepResult7" ).Visible;
                } ) );

                report = host.WaitAndCopyReport();

                Assert.DoesNotContain( "PROXY DETECTED", report );
                // Step 2 fails again, so the proxy found in the previous run is not carried over.
                Assert.Equal( "FAILED", host.StepResult( 2 ) );

                // A refused connection fails step 5 and is closed..
                TcpClient client = new TcpClient();
                Socket socket = client.Client;
                host.Form.CheckPort1433Step1_Callback( client.BeginConnect( "localhost", 1, null, client ) );

                Assert.Equal( "FAILED", host.StepResult( 5 ) );
                Assert.Throws<ObjectDisposedException>( () => socket.Available );
            }
        }

        [Fact]
        public void InvalidProxySettingsShowAnErrorAndDoNotRun()
        {
            using( FormHost host = new FormHost() )
            {
                host.UseProxy( "localhost", "port" );
                // BeginInvoke, not OnUi: the click opens a modal error box that blocks the UI
                // thread until it closes, so Invoke would not return. The loop below finds that
                // box among the open forms.
                host.Form.BeginInvoke( new Action( () => host.Get<Button>( "btnStartTest" ).PerformClick() ) );

                Form error = null;
                DateTime end = DateTime.Now.AddSeconds( 30 );
                while( error == null && DateTime.Now < end )
                {
                    Thread.Sleep( 100 );
                    error = host.OnUi( () => Application.OpenForms.Cast<Form>().FirstOrDefault( f => f.Text == "Error" ) );
                }

                Assert.NotNull( error );
                host.OnUi( () => error.Close() );
                // Gives the UI thread time to finish the click handler after the box closes.
                Thread.Sleep( 1000 );

                Assert.Equal( "Begin Test", host.OnUi( () => host.Get<Button>( "btnStartTest" ).Text ) );
                Assert.True( host.OnUi( () => host.Get<TextBox>( "txtProxyPort" ).Enabled ) );
                // A hidden step 1 label shows that no step ever started.
                Assert.False( host.OnUi( () => host.Get<Label>( "lblStep1" ).Visible ) );
            }
        }

        [Fact]
        public void CancelStopsTheRun()
        {
            using( FormHost host = new FormHost() )
            {
                host.OnUi( () =>
                {
                    // Both clicks run in one Invoke, so the second click, which cancels, arrives
                    // before the run can go on. The report still ends with its completion line but
                    // lacks step 7.
                    host.Get<Button>( "btnStartTest" ).PerformClick();
                    host.Get<Button>( "btnStartTest" ).PerformClick();
                } );

                string report = host.WaitAndCopyReport();

                Assert.Contains( "Tests Completed at", report );
                Assert.DoesNotContain( " 7. Testing License Server Communication", report );
                Assert.Equal( "Begin Test", host.OnUi( () => host.Get<Button>( "btnStartTest" ).Text ) );
            }
        }

        [Fact]
        public void CancelDuringTheSqlStepStopsBeforeTheNextStep()
        {
            using( FormHost host = new FormHost() )
            {
                // Cancel as step 5 shows, before it connects..
                host.OnUi( () =>
                {
                    Label step5 = host.Get<Label>( "lblStep5" );
                    // The handler cancels as soon as step 5 becomes visible. The report must then
                    // hold the step 5 heading and no heading for step 6.
                    step5.VisibleChanged += ( s, e ) =>
                    {
                        if( step5.Visible )
                        {
                            host.Get<Button>( "btnStartTest" ).PerformClick();
                        }
                    };
                    host.Get<Button>( "btnStartTest" ).PerformClick();
                } );

                string report = host.WaitAndCopyReport();

                Assert.Contains( " 5. Testing SQL Azure Network Protocol", report );
                Assert.DoesNotContain( " 6. Testing", report );
            }
        }

        [Fact]
        public void DnsStepWritesAnIPv6RouteOnALineOfItsOwn()
        {
            using( FormHost host = new FormHost() )
            {
                // A full run comes first. The DNS callback is then fed a lookup of "::1", which
                // gives only an IPv6 address. The expected text requires a line break between the
                // rejected route and the T2 failure.
                host.RunAndCopyReport();

                host.Form.DNSResolveForAutoTraqCallback( Dns.BeginGetHostAddresses( "::1", null, null ) );
                string report = host.WaitAndCopyReport();

                Assert.Contains( "InterNetworkV6 route via ::1 - INCORRECT ADDRESS TYPE >>> searching next route.." + Environment.NewLine + "    T2 :: Failed to resolve host", report );
            }
        }

        [Fact]
        public void PublicAddressFromICanHazIP()
        {
            IPInfo ipInfo = new frmTestNetworkConnectivity().GetPublicIPViaICanHazIP();

            Assert.Equal( "127.0.0.1", ipInfo.IP );
            Assert.Equal( "icanhazip.com", ipInfo.Source );
        }
    }
}
