/*
 * Runs a network diagnostic from a Windows Forms window. Clicking start makes StartTest collect
 * machine, public-IP and proxy details on the UI thread, then queue RunTests on the thread pool.
 * RunTests runs a fixed sequence of checks one at a time: each check starts its work and sets
 * _mreTestComplete when it finishes, either directly or from an async callback or uplink event,
 * while RunTests waits on that event or on _mreCancelTests. Every step appends to the shared
 * _sbTestResults, which the copy button puts on the clipboard. Worker code reaches labels through
 * Invoke or BeginInvoke.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

using System.Data.SqlClient;

using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Reflection;

namespace Network_Tester
{
    public partial class frmTestNetworkConnectivity : Form
    {
        /// <summary>
        /// True from the moment StartTest accepts a run until the worker's finally block clears it
        /// on the UI thread. It both blocks a second start and decides whether the start button
        /// acts as Begin or Cancel.
        /// </summary>
        bool started = false;
        /// <summary>
        /// Receives the IAsyncResult of the most recent Begin* call made by a check.
        /// </summary>
        IAsyncResult iar = null;

        /// <summary>
        /// Manual-reset event set by CancelTest and reset by StartTest before each run. Because it
        /// stays signaled once set, every later wait in RunTests sees the cancel, not just the next
        /// one.
        /// </summary>
        ManualResetEvent _mreCancelTests = null;
        /// <summary>
        /// Manual-reset event that each check sets when its result is recorded. RunTests resets it
        /// before starting each check; without that reset the signal left by the previous step
        /// would let the next wait return at once.
        /// </summary>
        ManualResetEvent _mreTestComplete = null;

        /// <summary>
        /// The proxy fields are copied from the form in StartTest, on the UI thread, so the worker
        /// and callbacks can read them later; proxyPort is -1 when the port text does not parse.
        /// </summary>
        bool useProxy = false;
        string proxyHost = null;
        int proxyPort = 0;
        /// <summary>
        /// Addresses resolved for the proxy host in step 0; the step 2 DNS callback compares
        /// against them to recognize an answer that points at the proxy. Null when no proxy is used
        /// or resolution threw.
        /// </summary>
        IPAddress[] _proxyIAddr = null;

        /// <summary>
        /// One report per run, replaced in StartTest. It is appended to from the UI thread, the
        /// worker and async callbacks, and read by the copy button.
        /// </summary>
        StringBuilder _sbTestResults;

        /// <summary>
        /// The uplink whose completion events still count for step 7; handlers ignore events from
        /// any other instance, and it is set back to null once the step ends.
        /// </summary>
        UplinkTest _currentUplink = null;

        public frmTestNetworkConnectivity()
        {
            InitializeComponent();

            // Include build Version Label
            this.Text = "PeldaZo Network Connectivity Tester " + Assembly.GetEntryAssembly().GetName().Version;

            // Both events start unsignaled, so the first WaitAny in RunTests blocks until a check
            // completes or a cancel arrives.
            _mreTestComplete = new ManualResetEvent( false );
            _mreCancelTests = new ManualResetEvent( false );
        }

        /// <summary>
        /// One button serves as both Begin and Cancel, chosen by started. started only turns false
        /// when the worker's finally block runs, so a click before that still takes the cancel
        /// branch even though the text already reads Begin Test.
        /// </summary>
        private void btnStartTest_Click( object sender, EventArgs e )
        {
            if( started )
            {
                btnStartTest.Text = "Begin Test";

                chkUseProxy.Enabled = true;
                txtProxyHost.Enabled = true;
                txtProxyPort.Enabled = true;

                // Cancelling only signals the event; the worker stops at its next wait, and any
                // async operation already in flight still runs its callback.
                CancelTest();
            }
            else
            {
                btnStartTest.Text = "Cancel";

                chkUseProxy.Enabled = false;
                txtProxyHost.Enabled = false;
                txtProxyPort.Enabled = false;

                // StartTest may refuse the proxy settings and restore these controls and the
                // button text itself.
                StartTest();
            }
        }

        /// <summary>
        /// Runs on the UI thread. It resets the display, writes the report header with host, OS and
        /// public-IP details (two blocking HTTP lookups included), validates the proxy fields, and
        /// only then queues RunTests. The guard below makes a repeat call while a run is active do
        /// nothing.
        /// </summary>
        public void StartTest()
        {
            if( started )
            {
                return;
            }
            else
            {
                started = true;
            }

            // Every step label is hidden again so results from a previous run do not stay on
            // screen; each check makes its own pair visible when it starts.
            tblTests.Visible = true;
            // Copying stays disabled until RunTests' finally block enables it, so a half-written
            // report cannot be copied.
            btnCopyResults.Enabled = false;

            lblStep1.Visible = false;
            lblStepResult1.Visible = false;
            lblStep2.Visible = false;
            lblStepResult2.Visible = false;
            lblStep3.Visible = false;
            lblStepResult3.Visible = false;
            lblStep4.Visible = false;
            lblStepResult4.Visible = false;
            lblStep5.Visible = false;
            lblStepResult5.Visible = false;
            lblStep6.Visible = false;
            lblStepResult6.Visible = false;
            lblStep7.Visible = false;
            lblStepResult7.Visible = false;

            // A fresh builder drops the previous run's report.
            _sbTestResults = new StringBuilder();
            _sbTestResults.AppendLine( "Network Tester - Test Started At: " + DateTimeOffset.Now.ToString() );
            _sbTestResults.AppendLine( "-----------------------------------------------------------------------------------------" );

            _sbTestResults.AppendLine( "Network Tester Version: " + Assembly.GetEntryAssembly().GetName().Version );

            // Grab Local Host Hostname w/ domain..
            string domain = "";
            // A failure reading the domain is ignored and leaves domain empty, so the host name is
            // reported without a suffix.
            try
            {
                domain = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().DomainName;
            }
            catch { }

            string hostname = Dns.GetHostName();

            // The domain is appended only when it is non-empty and not already part of the name.
            // Example: hostname "pc01" with domain "corp.local" becomes "pc01.corp.local"; a
            // hostname already reading "pc01.corp.local" stays as it is.
            if( !hostname.Contains( domain ) && domain != "" )
            {
                hostname = hostname + "." + domain;
            }

            _sbTestResults.AppendLine( "Local Host Name: " + hostname + " (Environment Machine Name: " + Environment.MachineName + ")" );

            _sbTestResults.AppendLine( "O/S Version: " + Environment.OSVersion );

            // Grab Local Network Details..
            _sbTestResults.AppendLine( "Local Network Addresses: " );

            // Resolves the machine's own name and lists each returned address with its family, so
            // both IPv4 and IPv6 entries appear.
            foreach( System.Net.IPAddress addr in Dns.GetHostEntry( Dns.GetHostName() ).AddressList )
            {
                _sbTestResults.AppendLine( String.Format( "\t{0}: {1}", addr.AddressFamily, addr.ToString() ) );
            }

            // EXRACT PUBLIC DETAILS..
            IPInfo ipInfo = null;

            // Use Fresh Webserver info..
            ipInfo = GetPublicIPInfo();
            // The JSON lookup returns null on any failure or when its body has no ip field; the
            // plain-text lookup is then tried, and it yields only an address.
            if( ipInfo == null )
            {
                ipInfo = GetPublicIPViaICanHazIP();
            }

            // Missing fields print as "--", while the location line interpolates the raw values,
            // so absent parts show as empty text between the commas.
            if( ipInfo != null )
            {
                _sbTestResults.AppendLine( "\tPublic IP Address (via " + ipInfo.Source + "): " + ( ipInfo.IP ?? "--" ) );
                _sbTestResults.AppendLine( "\tPublic IP Hostname (via " + ipInfo.Source + "): " + ( ipInfo.Hostname ?? "--" ) );
                _sbTestResults.AppendLine( "\tPublic IP Org (via " + ipInfo.Source + "): " + ( ipInfo.Org ?? "--" ) );
                _sbTestResults.AppendLine( "\tPublic IP Location (via " + ipInfo.Source + "): " + $"{ipInfo.City}, {ipInfo.Region}, {ipInfo.Country}, {ipInfo.Zip}" );
            }
            else
            {
                _sbTestResults.AppendLine( "\tPublic IP Address: COULD NOT OBTAIN PUBLIC IP ADDRESS -- this COULY indicate that this computer cannot access the internet.." );
            }

            // Test Basic Configuration
            _sbTestResults.AppendLine( "Configuration" );
            // The checkbox and text boxes are read here, on the UI thread, and stored in fields so
            // the worker uses the values as they were at start.
            useProxy = chkUseProxy.Checked;
            _sbTestResults.AppendLine( "  -  Uses Proxy: " + useProxy );
            if( useProxy )
            {
                proxyHost = txtProxyHost.Text.Trim();
                proxyPort = 0;
                // TryParse leaves 0 on failure, which is then replaced by -1. Either value fails
                // the check below. Example: "8080" gives 8080 and passes, "abc" gives -1 and "0"
                // gives 0, and both of those are rejected.
                if( !Int32.TryParse( txtProxyPort.Text, out proxyPort ))
                {
                    proxyPort = -1;
                }
                _sbTestResults.AppendLine( "  -  Proxy Host: \"" + proxyHost + "\"" );
                _sbTestResults.AppendLine( "  -  Proxy Port: \"" + proxyPort + "\"" );

                // On rejection no worker is queued: started is cleared and the controls restored
                // by hand, because RunTests' finally block, which normally does this, will not
                // run. The header lines written so far stay in the builder, but copying stays
                // disabled.
                if( proxyPort < 1 || proxyHost == "" )
                {
                    MessageBox.Show( "The proxy settings are invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    started = false;

                    btnStartTest.Text = "Begin Test";
                    chkUseProxy.Enabled = true;
                    txtProxyHost.Enabled = true;
                    txtProxyPort.Enabled = true;
                    // reenabled different options earlier..
                    return;
                }
            }

            // Reset Cancel event
            _mreCancelTests.Reset();

            // The cancel event was reset just above, before queuing, so a cancel left over from an
            // earlier run cannot end this one at its first wait.
            ThreadPool.QueueUserWorkItem( RunTests );
        }

        /// <summary>
        /// Runs on a thread-pool thread. Every step follows the same pattern: reset
        /// _mreTestComplete, call the check, and then block until that check sets the event or a
        /// cancel arrives. A synchronous exception thrown while a check starts (for example
        /// building a WebProxy) falls into the catch block. Every exit, including the early returns
        /// on cancel, goes through finally, which closes the report and restores the form.
        /// </summary>
        public void RunTests( object state )
        {
            // -1 is only a placeholder; each WaitAny below overwrites it.
            int waitAnyResult = -1;

            try
            {
                // The steps must stay in this order: step 0 fills _proxyIAddr, and the step 2 DNS
                // check reads it.
                _sbTestResults.AppendLine( "Results" );

                // Reset before Test..
                _mreTestComplete.Reset();

                // Pre.
                //
                TestProxyConfiguration();

                // WaitAny returns the array index of the handle that fired: 0 for completion and 1
                // for cancel.
                waitAnyResult = WaitHandle.WaitAny( new WaitHandle[] { _mreTestComplete, _mreCancelTests } );
                // When both events are signaled, WaitAny reports the lower index (0), so the
                // zero-timeout WaitOne polls the cancel event as well and lets a cancel still win.
                if( waitAnyResult == 1 || _mreCancelTests.WaitOne( 0 ) )
                {
                    return;
                }

                // Reset before Test..
                _mreTestComplete.Reset();

                // TEST -- Check Google DNS..
                //
                CheckDNSForGoogle();

                waitAnyResult = WaitHandle.WaitAny( new WaitHandle[] { _mreTestComplete, _mreCancelTests } );
                // The same wait-and-test is repeated after each check; removing one would let the
                // next check start while the previous one is still running.
                if( waitAnyResult == 1 || _mreCancelTests.WaitOne( 0 ) )
                {
                    return;
                }

                // Reset before Test..
                _mreTestComplete.Reset();

                // TEST -- Check AutoTraq server DNS..
                // 
                CheckDNSForAutoTraq();

                waitAnyResult = WaitHandle.WaitAny( new WaitHandle[] { _mreTestComplete, _mreCancelTests } );
                if( waitAnyResult == 1 || _mreCancelTests.WaitOne( 0 ) )
                {
                    return;
                }

                // Reset before Test..
                _mreTestComplete.Reset();

                // TEST -- Check Port 80 (AutoTraq)..
                // 
                CheckPort80ForAutoTraq();

                waitAnyResult = WaitHandle.WaitAny( new WaitHandle[] { _mreTestComplete, _mreCancelTests } );
                if( waitAnyResult == 1 || _mreCancelTests.WaitOne( 0 ) )
                {
                    return;
                }

                // Reset before Test..
                _mreTestComplete.Reset();

                // TEST -- Check Port 80 (GOOGLE)
                //
                CheckPort80ForGoogle();

                waitAnyResult = WaitHandle.WaitAny( new WaitHandle[] { _mreTestComplete, _mreCancelTests } );
                if( waitAnyResult == 1 || _mreCancelTests.WaitOne( 0 ) )
                {
                    return;
                }

                // Reset before Test..
                _mreTestComplete.Reset();

                // TEST -- Check Port 1433
                //
                if( chkAzure.Checked )
                {
                    // This check is synchronous and sets the completion event before it returns,
                    // so the following WaitAny returns immediately unless a cancel is pending.
                    CheckSQLAzureUSConnectivity();
                }
                else
                {
                    // This starts an async TCP connect; completion is signaled later from its
                    // callback.
                    CheckPort1433Step1();
                }

                waitAnyResult = WaitHandle.WaitAny( new WaitHandle[] { _mreTestComplete, _mreCancelTests } );
                if( waitAnyResult == 1 || _mreCancelTests.WaitOne( 0 ) )
                {
                    return;
                }

                // Reset before Test..
                _mreTestComplete.Reset();

                // TEST -- Check Port 1433
                //
                CheckPort1433Step2();

                waitAnyResult = WaitHandle.WaitAny( new WaitHandle[] { _mreTestComplete, _mreCancelTests } );
                if( waitAnyResult == 1 || _mreCancelTests.WaitOne( 0 ) )
                {
                    return;
                }

                // Reset before Test..
                _mreTestComplete.Reset();

                // TEST -- Check License Server Communications and Address Equality..
                //
                CheckLicenseServer();

                waitAnyResult = WaitHandle.WaitAny( new WaitHandle[] { _mreTestComplete, _mreCancelTests } );
                // Last wait. Leaving the try normally still runs finally, which writes the footer.
                if( waitAnyResult == 1 || _mreCancelTests.WaitOne( 0 ) )
                {
                    return;
                }
            }
            catch( Exception ex )
            {
                // Only exceptions raised on this worker thread end up here. The run stops, the
                // details go into the report, and a message box is shown directly from the worker
                // thread.
                _sbTestResults.AppendLine( "Unexpected Error Occured:" );
                _sbTestResults.AppendLine( "  Exception:\r\n       " + ex.Message );
                _sbTestResults.AppendLine( "  Stack Trace:\r\n       " + ex.StackTrace );
                _sbTestResults.AppendLine( "  Source:\r\n       " + ex.Source );
                _sbTestResults.AppendLine( "  Target:\r\n       " + ( ex.TargetSite != null ? ex.TargetSite.ToString() : "NOT AVAILABLE" ) );
                MessageBox.Show( "An unexpected error occured while running the tests.\r\n\r\n" + ex.Message, "Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            finally
            {
                // Runs after normal completion, after a cancel return and after an exception
                // alike, so every report ends with a footer and a completion time.
                _sbTestResults.AppendLine( "-----------------------------------------------------------------------------------------" );
                _sbTestResults.AppendLine( "Tests Completed at " + DateTimeOffset.Now.ToString() );

                // Invoke blocks the worker until the UI thread has run the delegate. Clearing
                // started there keeps it in step with the button state read by btnStartTest_Click.
                this.Invoke( new MethodInvoker( delegate ()
                {
                    btnStartTest.Text = "Begin Test";
                    started = false;
                    btnCopyResults.Enabled = true;

                    chkUseProxy.Enabled = true;
                    txtProxyHost.Enabled = true;
                    txtProxyPort.Enabled = true;
                } ) );
            }
        }


        /// <summary>
        /// Step 0 runs synchronously, shows no row in the table, and sets the completion event
        /// before it returns. It clears _proxyIAddr first so that addresses from a previous run
        /// cannot affect this run's step 2.
        /// </summary>
        public void TestProxyConfiguration()
        {
            _sbTestResults.AppendLine( " 0. Testing Proxy Configuration" );
            _proxyIAddr = null;

            if( !useProxy )
            {
                _sbTestResults.AppendLine( "    Not Using Proxy -> Proxy Configration Testing Complete" );
                _mreTestComplete.Set();
                return;
            }

            _sbTestResults.AppendLine( "    Using Proxy Host: \"" + proxyHost + "\"" );
            try
            {
                // All returned addresses are kept, of either family; the step 2 callback compares
                // both IPv4 and IPv6 answers against this list.
                _proxyIAddr = Dns.GetHostAddresses( proxyHost );

                // An empty result is only logged; step 2 then simply finds nothing to match.
                if( _proxyIAddr.Length > 0 )
                {
                    for( int i = 0; i < _proxyIAddr.Length; i++ )
                    {
                        _sbTestResults.AppendLine( "    Proxy " + _proxyIAddr[ i ].AddressFamily.ToString() + " Address: " + _proxyIAddr[ i ].ToString() );
                    }
                }
                else
                {
                    _sbTestResults.AppendLine( "    Could not resolve proxy host to an IPv4 address!" );
                }
            }
            catch( Exception ex )
            {
                // When resolution throws, _proxyIAddr keeps the null set above, and step 2 skips
                // its proxy comparison.
                _sbTestResults.AppendLine( "    Could not resolve proxy host to an IPv4 address! Error: " + ex.Message );
            }

            _sbTestResults.AppendLine( "    Proxy Configration Testing Complete" );
            _mreTestComplete.Set();
        }


        /// <summary>
        /// Makes a blocking GET to the plain-text IP service and treats the trimmed body as the
        /// public address. The text is not validated. Any exception or non-OK status gives null.
        /// </summary>
        public IPInfo GetPublicIPViaICanHazIP()
        {
            try
            {
                HttpWebRequest wr = (HttpWebRequest) WebRequest.Create( new Uri( "http://icanhazip.com" ) );
                // HttpWebRequest throws WebException for error statuses, and the empty catch below
                // turns that into a null result.
                HttpWebResponse resp = (HttpWebResponse) wr.GetResponse();

                if( resp.StatusCode == HttpStatusCode.OK )
                {
                    using( StreamReader s = new StreamReader( resp.GetResponseStream() ) )
                    {
                        string ip = s.ReadToEnd().Trim();
                        // Only IP and Source are set here; hostname, org and location stay null
                        // and appear as "--" or empty text in the report.
                        IPInfo ipInfo = new IPInfo( ip, "icanhazip.com" );

                        return ipInfo;
                    }
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Reads the public-IP JSON service with a blocking GET and pulls fields out of the body
        /// with regular expressions instead of a JSON parser. Returns null when the request fails,
        /// the status is not OK, or the body has no ip field.
        /// </summary>
        public IPInfo GetPublicIPInfo()
        {
            IPInfo ipInfo = null;

            // Each pattern matches "key", at most one whitespace character, a colon, at most one
            // whitespace character, and a quoted value, capturing up to the next quote. Example:
            // {"ip":"x","city":"y"} yields "x" for ip. A value that is not a string, or a gap of
            // two spaces around the colon, does not match.
            Regex rIP = new Regex( @"""ip""\s?:\s?""([^""]+)""", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant );
            Regex rHostname = new Regex( @"""hostname""\s?:\s?""([^""]+)""", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant );
            Regex rCity = new Regex( @"""city""\s?:\s?""([^""]+)""", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant );
            Regex rRegion = new Regex( @"""region""\s?:\s?""([^""]+)""", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant );
            Regex rCountry = new Regex( @"""country""\s?:\s?""([^""]+)""", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant );
            Regex rOrg = new Regex( @"""org""\s?:\s?""([^""]+)""", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant );
            Regex rZip = new Regex( @"""postal""\s?:\s?""([^""]+)""", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant );

            try
            {
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create( new Uri( "http://ipinfo.io/json" ) );
                HttpWebResponse resp = (HttpWebResponse) wr.GetResponse();

                if( resp.StatusCode == HttpStatusCode.OK )
                {
                    using( StreamReader s = new StreamReader( resp.GetResponseStream() ) )
                    {
                        string j = s.ReadToEnd();
                        // The ip field is required: without it no IPInfo is created and null is
                        // returned, which makes StartTest fall back to the plain-text service.
                        Match m = rIP.Match( j );

                        if( m.Success && m.Groups[ 1 ].Success )
                        {
                            // The remaining fields are optional; each is set only when its pattern
                            // matches and otherwise stays null.
                            ipInfo = new IPInfo( m.Groups[ 1 ].Value, "ipinfo.com" );

                            // IP Hostname
                            m = rHostname.Match( j );
                            if( m.Success && m.Groups[ 1 ].Success )
                            {
                                ipInfo.Hostname = m.Groups[ 1 ].Value;
                            }

                            // IP Org
                            m = rOrg.Match( j );
                            if( m.Success && m.Groups[ 1 ].Success )
                            {
                                ipInfo.Org = m.Groups[ 1 ].Value;
                            }

                            // IP City
                            m = rCity.Match( j );
                            if( m.Success && m.Groups[ 1 ].Success )
                            {
                                ipInfo.City = m.Groups[ 1 ].Value;
                            }

                            // IP Region
                            m = rRegion.Match( j );
                            if( m.Success && m.Groups[ 1 ].Success )
                            {
                                ipInfo.Region = m.Groups[ 1 ].Value;
                            }

                            // IP Country
                            m = rCountry.Match( j );
                            if( m.Success && m.Groups[ 1 ].Success )
                            {
                                ipInfo.Country = m.Groups[ 1 ].Value;
                            }

                            // Zipcode
                            m = rZip.Match( j );
                            if( m.Success && m.Groups[ 1 ].Success )
                            {
                                ipInfo.Zip = m.Groups[ 1 ].Value;
                            }
                        }
                    }
                }
            }
            catch { }

            return ipInfo;
        }

        /// <summary>
        /// Step 1 shows its label with a synchronous Invoke, then starts an async DNS lookup and
        /// returns at once; the result and the completion signal come from
        /// DNSResolveForGoogleCallback on another thread.
        /// </summary>
        public void CheckDNSForGoogle()
        {
            this.Invoke( new MethodInvoker( () =>
            {
                lblStep1.Visible = true;
                lblStepResult1.Visible = false;
            } ) );

            _sbTestResults.AppendLine( " 1. Testing DNS Resolution" );
            iar = Dns.BeginGetHostAddresses( "google.com", new AsyncCallback( DNSResolveForGoogleCallback ), null );
        }

        /// <summary>
        /// Passes only if the answer contains at least one IPv4 address; the first IPv4 address is
        /// logged and the loop stops. An answer with no IPv4 address counts as failure, as does any
        /// exception from EndGetHostAddresses.
        /// </summary>
        public void DNSResolveForGoogleCallback( IAsyncResult ar )
        {
            bool success = false;

            try
            {
                IPAddress[] addrs = Dns.EndGetHostAddresses( ar );

                foreach( System.Net.IPAddress addr in addrs )
                {
                    if( addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork )
                    {
                        _sbTestResults.AppendLine( "    T1 :: Resolved host \"google.com\": IPv4 route via " + addr.ToString() + "  -  SUCCESS" );
                        success = true;
                        break;
                    }
                }

                if( !success )
                {
                    _sbTestResults.AppendLine( "    T1 :: Failed to resolve host \"google.com\": IPv6 routes found, but no IPv4 routes exist." );
                }
            }
            catch( Exception ex )
            {
                success = false;
                _sbTestResults.AppendLine( "    T1 :: Failed to resolve host \"google.com\": " + ex.Message );
            }

            // Invoke is synchronous, so the result label is updated before the completion signal
            // lets RunTests move on to the next step.
            this.Invoke( new MethodInvoker( () =>
             {
                 lblStepResult1.Text = ( success ? "OK" : "FAILED" );
                 lblStepResult1.ForeColor = ( success ? System.Drawing.Color.LightGreen : System.Drawing.Color.Red );
                 lblStepResult1.Visible = true;
             } ) );

            _mreTestComplete.Set();
        }

        //
        // TEST -- Check AUTOTRAQ DNS
        //
        public void CheckDNSForAutoTraq()
        {
            // Same start-and-return pattern as step 1; completion comes from
            // DNSResolveForAutoTraqCallback.
            this.Invoke( new MethodInvoker( delegate ()
             {
                 lblStep2.Visible = true;
                 lblStepResult2.Visible = false;
             } ) );

            _sbTestResults.AppendLine( " 2. Testing DNS Resolution (appserver.example)" );

            iar = Dns.BeginGetHostAddresses( "appserver.example", new AsyncCallback( DNSResolveForAutoTraqCallback ), null );
        }


        /// <summary>
        /// Walks the resolved addresses in order and stops at the first acceptable one. An IPv4
        /// address passes if it equals the fixed expected address or matches a resolved proxy
        /// address; an IPv6 address passes only by matching a proxy address. Example: answers
        /// [other IPv4, expected IPv4] log "NOT THE ADDRESS WE EXPECT" for the first and SUCCESS
        /// for the second.
        /// </summary>
        public void DNSResolveForAutoTraqCallback( IAsyncResult ar )
        {
            bool success = false;
            bool foundV4Route = false;

            try
            {
                IPAddress[] addrs = Dns.EndGetHostAddresses( ar );

                foreach( System.Net.IPAddress addr in addrs )
                {
                    if( addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork )
                    {
                        // Append without a line break: one of the suffixes below finishes this
                        // line, whichever branch is taken.
                        _sbTestResults.Append( "    T2 :: Resolved host \"appserver.example\": IPv4 route via " + addr.ToString() );

                        foundV4Route = true;

                        // The comparison is done on text against one fixed IPv4 address.
                        if( addr.ToString() == "203.0.113.83" )
                        {
                            success = true;
                            _sbTestResults.AppendLine( "  -  SUCCESS" );
                            break;
                        }

                        // Check if resolves to proxy address..
                        if( ( _proxyIAddr != null ) )
                        {
                            for( int i = 0; i < _proxyIAddr.Length; i++ )
                            {
                                if( _proxyIAddr[ i ].ToString() == addr.ToString() )
                                {
                                    success = true;
                                    _sbTestResults.AppendLine( "  -  PROXY DETECTED" );
                                    break;
                                }
                            }

                            // SUCCESS
                            if( success )
                            {
                                break;
                            }
                        }
                        _sbTestResults.AppendLine( "  -  NOT THE ADDRESS WE EXPECT >> searching next route.." );

                    }
                    else
                    {
                        // v6
                        if( ( _proxyIAddr != null ) )
                        {
                            for( int i = 0; i < _proxyIAddr.Length; i++ )
                            {
                                if( _proxyIAddr[ i ].ToString() == addr.ToString() )
                                {
                                    success = true;
                                    _sbTestResults.AppendLine( "    T2 :: Resolved host \"appserver.example\": route via " + addr.ToString() + " -  PROXY DETECTED" );
                                    break;
                                }
                            }

                            // With a proxy list but no match, the loop moves to the next address
                            // without logging anything for this IPv6 entry.
                            if( !success )
                            {
                                continue;
                            }

                            break;
                        }
                        else
                        {
                            _sbTestResults.AppendLine( "    T2 :: Resolved host \"appserver.example\": " + addr.AddressFamily.ToString() + " route via " + addr.ToString() + " - INCORRECT ADDRESS TYPE >>> searching next route.." );
                        }
                    }
                }

                // Tells "resolved, but to an unexpected IPv4 address" apart from "no usable IPv4
                // address at all", so the report points to the right cause.
                if( !success && foundV4Route != false )
                {
                    _sbTestResults.AppendLine( "    T2 :: Host \"appserver.example\" resolved via IPv4 route but IP address was different that expected. Check T3, and T7 results for more information.." );
                }
                else if( !success )
                {
                    _sbTestResults.AppendLine( "    T2 :: Failed to resolve host \"appserver.example\" via IPv4 route to peldazo." );
                }
            }
            catch( Exception ex )
            {
                success = false;
                _sbTestResults.AppendLine( "    T2 :: Failed to resolve host \"appserver.example\": " + ex.Message );
            }

            // As in step 1, the label is updated synchronously before the completion event is set.
            this.Invoke( new MethodInvoker( () =>
             {
                 lblStepResult2.Text = ( success ? "OK" : "FAILED" );
                 lblStepResult2.ForeColor = ( success ? System.Drawing.Color.LightGreen : System.Drawing.Color.Red );
                 lblStepResult2.Visible = true;
             } ) );

            _mreTestComplete.Set();
        }

        /// <summary>
        /// Step 3 sends an async GET to the application server's test URL. Redirects are not
        /// followed, so the callback can inspect the 302 response itself. KeepAlive is off so the
        /// request does not keep a pooled connection open. If building the proxy throws, the error
        /// is logged and rethrown; because this runs on the worker thread, RunTests' catch ends the
        /// run.
        /// </summary>
        public void CheckPort80ForAutoTraq()
        {
            this.Invoke( new MethodInvoker( delegate ()
             {
                 lblStep3.Visible = true;
                 lblStepResult3.Visible = false;
             } ) );

            _sbTestResults.AppendLine( " 3. Testing Port 80 Connectivity" );

            // Send async request to the AutoTraq server..
            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create( new Uri( "http://appserver.example/test" ) );

            if( useProxy )
            {
                try
                {
                    wr.Proxy = new System.Net.WebProxy( proxyHost, proxyPort );
                }
                catch( Exception ex )
                {
                    _sbTestResults.AppendLine( " Could not create WebProxy Object: " + ex.Message );
                    throw;
                }
            }

            wr.KeepAlive = false;
            wr.AllowAutoRedirect = false;

            // The request object travels as the async state so the callback can call
            // EndGetResponse on it.
            iar = wr.BeginGetResponse( new AsyncCallback( CheckPort80ForAutoTraq_ConnectCallback ), wr );
        }

        /// <summary>
        /// Gives three outcomes: no request object in the state, EndGetResponse throwing, or a
        /// response whose status and Location are examined. With redirects turned off a 3xx comes
        /// back as a normal response; error statuses make EndGetResponse throw WebException and
        /// land in the first catch. Each path sets the completion event.
        /// </summary>
        public void CheckPort80ForAutoTraq_ConnectCallback( IAsyncResult ar )
        {
            HttpWebRequest wr = ar.AsyncState as HttpWebRequest;
            if( wr == null )
            {
                this.Invoke( new MethodInvoker( () =>
                 {
                     _sbTestResults.AppendLine( "    T3 :: Failed to acquire asynchronous context.  TEST FAILED!" );

                     lblStepResult3.Text = "FAILED";
                     lblStepResult3.ForeColor = System.Drawing.Color.Red;
                     lblStepResult3.Visible = true;
                 } ) );

                _mreTestComplete.Set();
                return;
            }

            HttpWebResponse wresp = null;

            try
            {
                wresp = (HttpWebResponse) wr.EndGetResponse( ar );
            }
            catch( Exception ioex )
            {
                this.Invoke( new MethodInvoker( () =>
                 {
                     _sbTestResults.AppendLine( "    T3 :: Failed to make request to host \"appserver.example\": " + ioex.Message + " >> TEST FAILED!" );

                     lblStepResult3.Text = "FAILED";
                     lblStepResult3.ForeColor = System.Drawing.Color.Red;
                     lblStepResult3.Visible = true;
                 } ) );

                _mreTestComplete.Set();
                return;
            }

            // The label is set to FAILED first and only changed to OK below when the response
            // matches, so every path that reaches this point leaves a visible result.
            try
            {
                this.Invoke( new MethodInvoker( () =>
                 {
                     lblStepResult3.Text = "FAILED";
                     lblStepResult3.ForeColor = System.Drawing.Color.Red;
                     lblStepResult3.Visible = true;
                 } ) );

                _sbTestResults.Append( "    T3 :: Received response from host \"appserver.example\": " + ( wresp.StatusCode ).ToString() );

                if( ( wresp.StatusCode == HttpStatusCode.Found ) && ( wresp.Headers[ HttpResponseHeader.Location ] == "http://www.company.example" ) )
                {
                    _sbTestResults.AppendLine( "  >>>  SUCCESS!" );

                    this.Invoke( new MethodInvoker( () =>
                     {
                         lblStepResult3.Text = "OK";
                         lblStepResult3.ForeColor = System.Drawing.Color.LightGreen;
                         lblStepResult3.Visible = true;
                     } ) );
                }
                else
                {
                    _sbTestResults.AppendLine( "  >>>  FAILED!" );
                }
            }
            catch( Exception ex )
            {
                _sbTestResults.AppendLine( "     T3 :: Exception getting Response: " + ex.Message + "   >>> FAILED" );

                this.Invoke( new MethodInvoker( () =>
                 {
                     lblStepResult3.Text = "FAILED";
                     lblStepResult3.ForeColor = System.Drawing.Color.Red;
                     lblStepResult3.Visible = true;
                 } ) );

                // Returning from the catch still runs finally, which sets the completion event.
                return;
            }
            finally
            {
                // The completion event is set before the response is closed, so RunTests can start
                // step 4 while this close is still running.
                _mreTestComplete.Set();

                // Always call Close to release resource back to the available connection pool..
                // 
                wresp.Close();
            }
        }

        /// <summary>
        /// Step 4 is like step 3 but targets google.com, and any response status counts as success;
        /// no try wraps the WebProxy construction, so an error there reaches RunTests' catch.
        /// </summary>
        public void CheckPort80ForGoogle()
        {
            this.Invoke( new MethodInvoker( delegate ()
             {
                 lblStep4.Visible = true;
                 lblStepResult4.Visible = false;
             } ) );

            _sbTestResults.AppendLine( " 4. Testing Port 80 Connectivity (google.com)" );

            // Send async request to Google..
            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create( new Uri( "http://www.google.com" ) );
            wr.KeepAlive = false;

            if( useProxy )
            {
                wr.Proxy = new System.Net.WebProxy( proxyHost, proxyPort );
            }

            wr.AllowAutoRedirect = false;

            iar = wr.BeginGetResponse( new AsyncCallback( CheckPort80ForGoogle_ConnectCallback ), wr );
        }

        /// <summary>
        /// A success here only means some HTTP response arrived; error statuses throw from
        /// EndGetResponse and are reported as failures.
        /// </summary>
        public void CheckPort80ForGoogle_ConnectCallback( IAsyncResult ar )
        {
            HttpWebRequest wr = ar.AsyncState as HttpWebRequest;
            if( wr == null )
            {
                this.Invoke( new MethodInvoker( () =>
                 {
                     lblStepResult4.Text = "FAILED";
                     lblStepResult4.ForeColor = System.Drawing.Color.Red;
                     lblStepResult4.Visible = true;
                 } ) );

                _mreTestComplete.Set();
                return;
            }

            HttpWebResponse wresp = null;

            try
            {
                wresp = (HttpWebResponse) wr.EndGetResponse( ar );

                _sbTestResults.Append( "    T4 :: Received response from host \"google.com\": " + ( wresp.StatusCode ).ToString() );
            }
            catch( Exception ex )
            {
                _sbTestResults.AppendLine( "     T4 :: Exception getting Response: " + ex.Message + "   >>> FAILED" );

                this.Invoke( new MethodInvoker( () =>
                 {
                     lblStepResult4.Text = "FAILED";
                     lblStepResult4.ForeColor = System.Drawing.Color.Red;
                     lblStepResult4.Visible = true;
                 } ) );
                _mreTestComplete.Set();
                return;
            }

            try
            {
                this.Invoke( new MethodInvoker( () =>
                 {
                     // The label shows the status enum name, for example "Found" for a 302 or "OK"
                     // for a 200, colored green.
                     lblStepResult4.Text = ( wresp.StatusCode ).ToString();
                     lblStepResult4.ForeColor = System.Drawing.Color.LightGreen;
                     lblStepResult4.Visible = true;
                 } ) );

                _sbTestResults.AppendLine( " >>> SUCCESS" );
            }
            catch
            {
                _sbTestResults.AppendLine( " >>> FAILED" );
                this.Invoke( new MethodInvoker( () =>
                 {
                     lblStepResult4.Text = "FAILED";
                     lblStepResult4.ForeColor = System.Drawing.Color.Red;
                     lblStepResult4.Visible = true;
                 } ) );
                return;
            }
            finally
            {
                _mreTestComplete.Set();

                // Always call Close to release resource back to the available connection pool..
                // 
                wresp.Close();
            }
        }

        /// <summary>
        /// Cause the test worker thread to exit and abort any testing, if in progress..
        /// </summary>
        public void CancelTest()
        {
            // Only signals the event. Async operations already started keep running and their
            // callbacks still write to the report; RunTests notices the cancel at its next wait.
            _mreCancelTests.Set();
        }

        /// <summary>
        /// Wired to the form's Load event by the designer; nothing runs at load time.
        /// </summary>
        private void frmTestNetworkConnectivity_Load( object sender, EventArgs e )
        {

        }

        /// <summary>
        /// Step 5 without the Azure option: an async raw TCP connect to port 1433 on the
        /// application server. The label text is set again because the Azure variant renames the
        /// same label, and an earlier run may have done that.
        /// </summary>
        public void CheckPort1433Step1()
        {
            this.Invoke( new MethodInvoker( delegate ()
             {
                 lblStep5.Text = "Checking Port 1433 Step 1";
                 lblStep5.Visible = true;
                 lblStepResult5.Visible = false;
             } ) );

            TcpClient client = new TcpClient();

            _sbTestResults.AppendLine( " 5. Testing Port 1433 Connectivity (appserver.example)" );

            // The client travels as the async state so the callback can finish and close it; the
            // host name is resolved as part of the connect.
            client.BeginConnect( "appserver.example", 1433, new AsyncCallback( CheckPort1433Step1_Callback ), client );
        }

        /// <summary>
        /// EndConnect throws when the connection could not be made, which the first catch reports
        /// as a failure. Otherwise Connected decides the result. Every path closes the client and
        /// sets the completion event.
        /// </summary>
        public void CheckPort1433Step1_Callback( IAsyncResult ar )
        {
            TcpClient client = ar.AsyncState as TcpClient;
            if( client == null )
            {
                this.Invoke( new MethodInvoker( () =>
                 {
                     lblStepResult5.Text = "FAILED";
                     lblStepResult5.ForeColor = System.Drawing.Color.Red;
                     lblStepResult5.Visible = true;
                 } ) );

                _sbTestResults.AppendLine( "    T5 :: Unexpected error in Network Tester while attempting to connect to appserver.example over port 1433 >>> FAILED" );

                _mreTestComplete.Set();
                return;
            }

            try
            {
                client.EndConnect( ar );
            }
            catch
            {
                this.Invoke( new MethodInvoker( () =>
                 {
                     lblStepResult5.Text = "FAILED";
                     lblStepResult5.ForeColor = System.Drawing.Color.Red;
                     lblStepResult5.Visible = true;
                 } ) );
                _sbTestResults.AppendLine( "    T5 :: Connection was opened but could not be closed to appserver.example over port 1433 >>> FAILED" );
                client.Close();
                _mreTestComplete.Set();
                return;
            }

            // we have connected..
            try
            {
                // Connected is checked after EndConnect as a second test before the step is
                // reported as successful.
                if( client.Connected )
                {
                    this.Invoke( new MethodInvoker( () =>
                    {
                        lblStepResult5.Text = "OK";
                        lblStepResult5.ForeColor = System.Drawing.Color.LightGreen;
                        lblStepResult5.Visible = true;
                    } ) );

                    _sbTestResults.AppendLine
                    ( "    T5 :: Successfully opened a TCP/IP connection to appserver.example over port 1433 >>> SUCCESS" );

                    client.Close();
                }
                else
                {
                    this.Invoke( new MethodInvoker( () =>
                     {
                         lblStepResult5.Text = "FAILED";
                         lblStepResult5.ForeColor = System.Drawing.Color.Red;
                         lblStepResult5.Visible = true;
                     } ) );

                    _sbTestResults.AppendLine
                    ( "    T5 :: Could not connect to appserver.example over port 1433 >>> FAILED" );

                    client.Close();
                }
            }
            catch
            {
                this.Invoke( new MethodInvoker( () =>
                 {
                     lblStepResult5.Text = "FAILED";
                     lblStepResult5.ForeColor = System.Drawing.Color.Red;
                     lblStepResult5.Visible = true;
                 } ) );

                _sbTestResults.AppendLine( "    T5 :: Error connecting to appserver.example over port 1433 >>> FAILED" );
                client.Close();
            }
            finally
            {
                _mreTestComplete.Set();
            }
        }


        /// <summary>
        /// Step 5 with the Azure option: a blocking SQL Server login to the US host, run directly
        /// on the worker thread, which sets the completion event itself at the end. A server reply
        /// of "login failed for user" also counts as success, because receiving it means the
        /// protocol exchange reached the server.
        /// </summary>
        public void CheckSQLAzureUSConnectivity()
        {
            // SQL Server Azure U.S. Checks
            string server = "us-sql.example";

            // Connect Timeout=15 caps how long Open blocks the worker, and Encrypt=True requires
            // an encrypted session.
            string connString = "Data Source=" + server + ";User ID=<test-user>;Password=\"<test-password>\";Persist Security Info=False;Trusted_Connection=False;Encrypt=True;Connect Timeout=15;Application Name=Network Tester";

            this.Invoke( new MethodInvoker( delegate ()
            {
                lblStep5.Text = "Checking SQL Azure US Servers";
                lblStep5.Visible = true;
                lblStepResult5.Visible = false;
            } ) );

            _sbTestResults.AppendLine( " 5. Testing SQL Azure Network Protocol - Port 1433 (" + server + ") - US Servers" );

            bool success = false;

            // Make a SQL Connection..
            try
            {
                using( SqlConnection sql = new SqlConnection( connString ) )
                {
                    sql.Open();

                    // Success
                    if( sql.State == System.Data.ConnectionState.Open )
                    {
                        success = true;
                        sql.Close();
                    }
                }
            }
            catch( SqlException sqex )
            {
                // The message is lower-cased with the invariant culture so the check ignores case.
                // Any other SQL error, or any non-SQL exception, is reported as a failure.
                if( sqex.Message.ToLowerInvariant().Contains( "login failed for user" ) )
                {
                    success = true;
                    _sbTestResults.AppendLine( "    T5 :: A SQL connection was successfully established with the server at " + server + " (though user credentials were not verified) >>> OK" );
                }
                else
                {
                    _sbTestResults.AppendLine( "    T5 :: A SQL exception occured while attempting to open a database connection to " + server + " >>> FAILED" );
                }
            }
            catch( Exception )
            {
                _sbTestResults.AppendLine( "    T5 :: An unhandled exception occured while attempting to open a database connection to " + server + " >>> FAILED" );
            }

            // On success the report gets this summary line in addition to any line written in the
            // catch, so a login-failure success shows both lines.
            this.Invoke( new MethodInvoker( delegate ()
            {
                if( success )
                {
                    lblStepResult5.Text = "OK";
                    lblStepResult5.ForeColor = System.Drawing.Color.LightGreen;
                    _sbTestResults.AppendLine( "    T5 :: Successfully opened a database connection to " + server + " >>> SUCCESS" );
                }
                else
                {
                    lblStepResult5.Text = "FAILED";
                    lblStepResult5.ForeColor = System.Drawing.Color.Red;
                    _sbTestResults.AppendLine( "    T5 :: No error occured but a database connection could not be established to " + server + " >>> FAILED" );
                }

                lblStepResult5.Visible = true;
            } ) );

            _mreTestComplete.Set();
        }

        /// <summary>
        /// Step 6 targets the application server by default, without encryption. When the Azure
        /// option is checked, the delegate below switches to the EU host and an encrypted
        /// connection string. Invoke runs that delegate synchronously on the UI thread, and it
        /// assigns the captured locals, so server and connString already hold the new values when
        /// Invoke returns.
        /// </summary>
        public void CheckPort1433Step2()
        {
            // SQL Server EU Checks
            string server = "appserver.example";
            string connString = "Data Source=appserver.example;User ID=<test-user>;Password=\"<test-password>\";Persist Security Info=False;Connect Timeout=15;Application Name=Network Tester";

            this.Invoke( new MethodInvoker( delegate ()
            {
                if( chkAzure.Checked )
                {
                    lblStep6.Text = "Checking SQL Azure EU Servers";

                    server = "eu-sql.example";

                    connString = "Data Source=" + server + ";User ID=<test-user>;Password=\"<test-password>\";Persist Security Info=False;Trusted_Connection=False;Encrypt=True;Connect Timeout=15;Application Name=Network Tester";
                }
                else
                {
                    lblStep6.Text = "Checking SQL Port 1433 Step 2";
                }

                lblStep6.Visible = true;
                lblStepResult6.Visible = false;
            } ) );

            // server reflects the choice made inside the Invoke above, which picks the matching
            // report heading.
            if( server == "appserver.example" )
            {
                _sbTestResults.AppendLine( " 6. Testing SQL Network Protocol - Port 1433 (" + server + ")" );
            }
            else
            {
                _sbTestResults.AppendLine( " 6. Testing SQL Azure Network Protocol - Port 1433 (" + server + ") - Europe Servers" );
            }

            bool success = false;

            // Make a SQL Connection..
            try
            {
                // Open blocks the worker for up to the 15-second connect timeout set in the
                // connection string.
                using( SqlConnection sql = new SqlConnection( connString ) )
                {
                    sql.Open();

                    // Success
                    if( sql.State == System.Data.ConnectionState.Open )
                    {
                        success = true;
                        sql.Close();
                    }
                }
            }
            catch( SqlException sqex )
            {
                // Same rule as step 5: a rejected login still proves the server answered on port
                // 1433.
                if( sqex.Message.ToLowerInvariant().Contains( "login failed for user" ) )
                {
                    success = true;
                    _sbTestResults.AppendLine( "    T6 :: A SQL connection was successfully established with the server at " + server + " (though user credentials were not verified) >>> OK" );
                }
                else
                {
                    _sbTestResults.AppendLine( "    T6 :: A SQL exception occured while attempting to open a database connection to " + server + " >>> FAILED" );
                }
            }
            catch( Exception )
            {
                _sbTestResults.AppendLine( "    T6 :: An unhandled exception occured while attempting to open a database connection to " + server + " >>> FAILED" );
            }

            this.Invoke( new MethodInvoker( delegate ()
            {
                if( success )
                {
                    lblStepResult6.Text = "OK";
                    lblStepResult6.ForeColor = System.Drawing.Color.LightGreen;
                    _sbTestResults.AppendLine( "    T6 :: Successfully opened a database connection to " + server + " >>> SUCCESS" );
                }
                else
                {
                    lblStepResult6.Text = "FAILED";
                    lblStepResult6.ForeColor = System.Drawing.Color.Red;
                    _sbTestResults.AppendLine( "    T6 :: No error occured but a database connection could not be established to " + server + " >>> FAILED" );
                }

                lblStepResult6.Visible = true;
            } ) );

            _mreTestComplete.Set();
        }


        /// <summary>
        /// Step 7 creates an UplinkTest for the application server and starts it. Its result
        /// arrives through the HELO and handshake events, and those handlers set the completion
        /// event, not this method, unless creating or starting it throws. The checkbox and port
        /// text are read here from the controls on the worker thread, not from the fields captured
        /// in StartTest.
        /// </summary>
        private void CheckLicenseServer()
        {
            this.Invoke( new MethodInvoker( () =>
             {
                 lblStep7.Visible = true;
                 lblStepResult7.Visible = false;
             } ) );

            _sbTestResults.AppendLine( " 7. Testing License Server Communication (appserver.example)" );
            Uri serverUri = new Uri( "http://appserver.example" );
            try
            {
                int portAttempt = 0;
                // A port that does not parse is passed on as 0.
                if( !Int32.TryParse( txtProxyPort.Text, out portAttempt ) )
                {
                    portAttempt = 0;
                }

                _currentUplink = new UplinkTest( serverUri, chkUseProxy.Checked, proxyHost, portAttempt, null, "NORMAL" );

                // Handlers are attached before Start so an event raised immediately cannot be
                // missed.
                _currentUplink.HeloRequestComplete += UplinkHeloRequestComplete;
                _currentUplink.HandShakeRequestComplete += UplinkHandShakeRequestComplete;

                _currentUplink.Start();
            }
            catch( Exception ex )
            {
                _sbTestResults.AppendLine( "    T7 :: Testing License Server Communication Error (" + serverUri.ToString() + "/HELO): Could not start: " + ex.Message + " >>> FAILED" );

                // BeginInvoke queues the label update without waiting, unlike the Invoke calls in
                // the earlier steps, so the completion event may be set before the label changes.
                this.BeginInvoke( new MethodInvoker( delegate ()
                {
                    lblStepResult7.Text = "FAILED";
                    lblStepResult7.ForeColor = System.Drawing.Color.Red;
                    lblStepResult7.Visible = true;
                } ) );

                // Only detaches the handlers, and _currentUplink is then cleared so any late event
                // is ignored.
                CloseUplink( _currentUplink );
                _currentUplink = null;

                _mreTestComplete.Set();
            }
        }

        /// <summary>
        /// Removes both event handlers from the uplink and ignores null; it does not stop the
        /// uplink itself.
        /// </summary>
        private void CloseUplink( UplinkTest uplink )
        {
            if( uplink != null )
            {
                uplink.HandShakeRequestComplete -= UplinkHandShakeRequestComplete;
                uplink.HeloRequestComplete -= UplinkHeloRequestComplete;
            }
        }


        /// <summary>
        /// Handles the first exchange with the license server. An event from any instance other
        /// than _currentUplink is ignored. On success the handshake starts and the step stays open,
        /// because the handshake handler will finish it. On failure the step ends here: handlers
        /// detached, current uplink cleared, completion event set.
        /// </summary>
        private void UplinkHeloRequestComplete( object sender, RequestCompleteEventArgs e )
        {
            UplinkTest uplink = (UplinkTest) sender;

            if( uplink != _currentUplink )
            {
                return;
            }

            if( e.Success )
            {
                _sbTestResults.AppendLine( "    T7 :: Testing License Server Communication: Initial connection established successfully with license server at " + uplink.ServerUri.ToString() );

                // Next perform the Handshake..
                uplink.DoHandshake();
            }
            else
            {
                // A failure event without an exception still produces a readable message in the
                // report.
                string eMessage = ( e.Exception != null ? e.Exception.Message : "Unspecified error during HELO request." );

                _sbTestResults.AppendLine( "    T7 :: Testing License Server Communication Error (" + uplink.ServerUri.ToString() + "/HELO): " + eMessage + " >>> FAILED" );

                this.BeginInvoke( new MethodInvoker( delegate ()
                {
                    lblStepResult7.Text = "FAILED";
                    lblStepResult7.ForeColor = System.Drawing.Color.Red;
                    lblStepResult7.Visible = true;
                } ) );

                CloseUplink( uplink );
                _currentUplink = null;

                _mreTestComplete.Set();
            }
        }

        /// <summary>
        /// Ends step 7 whatever the outcome: it records OK or FAILED, detaches the handlers, clears
        /// the current uplink and sets the completion event. Events from an instance that is no
        /// longer current are ignored.
        /// </summary>
        private void UplinkHandShakeRequestComplete( object sender, RequestCompleteEventArgs e )
        {
            UplinkTest uplink = (UplinkTest) sender;

            if( uplink != _currentUplink )
            {
                return;
            }

            if( e.Success )
            {
                _sbTestResults.AppendLine( "    T7 :: Successfully established an active connection with the license server at " + uplink.ServerUri.ToString() + " >>> SUCCESS" );

                this.BeginInvoke( new MethodInvoker( delegate ()
                {
                    lblStepResult7.Text = "OK";
                    lblStepResult7.ForeColor = System.Drawing.Color.LightGreen;
                    lblStepResult7.Visible = true;
                } ) );
            }
            else
            {
                // As in the HELO handler, a missing exception is replaced by a fixed message.
                string eMessage = ( e.Exception != null ? e.Exception.Message : "Unspecified error during HSHK request." );

                _sbTestResults.AppendLine( "    T7 :: Testing License Server Communication Error (" + uplink.ServerUri.ToString() + "/HSK): " + eMessage + " >>> FAILED" );

                this.BeginInvoke( new MethodInvoker( delegate ()
                {
                    lblStepResult7.Text = "FAILED";
                    lblStepResult7.ForeColor = System.Drawing.Color.Red;
                    lblStepResult7.Visible = true;
                } ) );
            }

            CloseUplink( uplink );
            _currentUplink = null;

            _mreTestComplete.Set();
        }

        /// <summary>
        /// The proxy host and port fields are shown only while the checkbox is ticked; their text
        /// stays as it is either way.
        /// </summary>
        private void chkUseProxy_CheckedChanged( object sender, EventArgs args )
        {
            lblProxyHost.Visible = chkUseProxy.Checked;
            lblProxyPort.Visible = chkUseProxy.Checked;
            txtProxyHost.Visible = chkUseProxy.Checked;
            txtProxyPort.Visible = chkUseProxy.Checked;

            chkUseProxy.Enabled = true;
            txtProxyHost.Enabled = true;
            txtProxyPort.Enabled = true;
        }

        /// <summary>
        /// Nothing happens before the first run, when the builder is still null. Otherwise the
        /// whole report is copied as Unicode text, and any clipboard exception, for example when
        /// another process holds the clipboard, is shown to the user instead of being thrown.
        /// </summary>
        private void btnCopyResults_Click( object sender, EventArgs e )
        {
            if( _sbTestResults != null )
            {
                try
                {
                    Clipboard.SetText( _sbTestResults.ToString(), TextDataFormat.UnicodeText );
                }
                catch
                {
                    MessageBox.Show( "Could not copy test results to clipboard.\r\n\r\nPlease make sure you have enough memory available and try again later", "Clipboard Operation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
            }
        }
    }
}
