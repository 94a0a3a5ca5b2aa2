/*
 * Sends a HELO or HSK GET request to the server URI and reports the outcome asynchronously through
 * the matching event. Start and DoHandshake both go through BeginRequest, which builds the URL,
 * adds the optional mode header and proxy from the settings stored by the constructor, and returns
 * without waiting for the answer. The callback runs on a thread chosen by the runtime rather than
 * the caller's, so event handlers must marshal to a UI thread themselves. Nothing orders the two
 * calls: DoHandshake can be sent without a prior Start.
 */
using System;
using System.Net;

namespace Network_Tester
{
    /// <summary>
    /// Checks communication with the license server: a HELO request, then the handshake,
    /// each sent asynchronously (through the proxy when one is used) and reported by its event.
    /// </summary>
    public class UplinkTest
    {
        bool _useProxy = false;
        string _proxyHost = null;
        int _proxyPort = 0;
        ICredentials _proxyCredentials = null;
        string _mode = null;

        public event EventHandler<RequestCompleteEventArgs> HeloRequestComplete;
        public event EventHandler<RequestCompleteEventArgs> HandShakeRequestComplete;

        public UplinkTest( Uri serverUri, bool useProxy, string proxyHost, int proxyPort, ICredentials proxyCredentials, string mode )
        {
            ServerUri = serverUri;
            _useProxy = useProxy;
            _proxyHost = proxyHost;
            _proxyPort = proxyPort;
            _proxyCredentials = proxyCredentials;
            _mode = mode;
        }

        public Uri ServerUri { get; }

        /// <summary>
        /// Send the HELO request; HeloRequestComplete tells how it went.
        /// </summary>
        public void Start()
        {
            BeginRequest( "HELO", ( e ) => HeloRequestComplete?.Invoke( this, e ) );
        }

        /// <summary>
        /// Send the handshake request; HandShakeRequestComplete tells how it went.
        /// </summary>
        public void DoHandshake()
        {
            BeginRequest( "HSK", ( e ) => HandShakeRequestComplete?.Invoke( this, e ) );
        }

        private void BeginRequest( string command, Action<RequestCompleteEventArgs> complete )
        {
            HttpWebRequest wr = (HttpWebRequest) WebRequest.Create( new Uri( ServerUri.ToString().TrimEnd( '/' ) + "/" + command ) );
            wr.KeepAlive = false;

            if( _mode != null )
            {
                wr.Headers[ "X-Uplink-Mode" ] = _mode;
            }

            if( _useProxy )
            {
                wr.Proxy = new WebProxy( _proxyHost, _proxyPort ) { Credentials = _proxyCredentials };
            }

            wr.BeginGetResponse( ( ar ) =>
            {
                RequestCompleteEventArgs args;

                try
                {
                    // 4xx and 5xx answers make EndGetResponse throw a WebException and so reach
                    // the catch; the else branch sees only other codes that come back normally,
                    // such as 204.
                    using( HttpWebResponse resp = (HttpWebResponse) wr.EndGetResponse( ar ) )
                    {
                        if( resp.StatusCode == HttpStatusCode.OK )
                        {
                            args = new RequestCompleteEventArgs( true, null );
                        }
                        else
                        {
                            args = new RequestCompleteEventArgs( false, new WebException( "The server answered " + (int) resp.StatusCode + " " + resp.StatusDescription + "." ) );
                        }
                    }
                }
                catch( Exception ex )
                {
                    args = new RequestCompleteEventArgs( false, ex );
                }

                // complete runs outside the try, so an exception thrown by an event handler is not
                // turned into a failed result.
                complete( args );
            }, null );
        }
    }
}
