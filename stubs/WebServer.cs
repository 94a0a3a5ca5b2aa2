// Stand-in for the web servers Network Tester calls (appserver.example with its license server, www.google.com,
// ipinfo.io, icanhazip.com) and for an HTTP proxy in front of them: it answers only what the program asks.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Stubs
{
    static class WebServer
    {
        /// <summary>
        /// Answer one request; as a proxy, the request must name an absolute URI, else the Host header names the server.
        /// </summary>
        public static void Serve( TcpClient client, bool proxy )
        {
            using( client )
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string[] head = ReadHead( stream ).Split( "\r\n" );

                    // A plain connect and close sends nothing..
                    if( head[ 0 ] == "" )
                    {
                        return;
                    }

                    string[] requestLine = head[ 0 ].Split( ' ' );
                    string target = requestLine[ 1 ];
                    string host = null;
                    string path = target;

                    // A real HTTP proxy also tunnels CONNECT requests for HTTPS; here a CONNECT
                    // target such as ipinfo.io:443 leaves host null when proxy is true, so the
                    // request gets the 404 answer.
                    if( target.StartsWith( "http://", StringComparison.OrdinalIgnoreCase ) )
                    {
                        Uri uri = new Uri( target );
                        host = uri.Host;
                        path = uri.AbsolutePath;
                    }
                    else if( !proxy )
                    {
                        foreach( string line in head )
                        {
                            if( line.StartsWith( "Host:", StringComparison.OrdinalIgnoreCase ) )
                            {
                                host = line.Substring( 5 ).Trim().Split( ':' )[ 0 ];
                            }
                        }
                    }

                    IPAddress caller = ( (IPEndPoint) client.Client.RemoteEndPoint ).Address;
                    Console.WriteLine( ( proxy ? "proxy " : "web " ) + requestLine[ 0 ] + " " + host + path );
                    Answer( stream, host?.ToLowerInvariant(), path, caller );
                }
                catch( Exception ex )
                {
                    Console.WriteLine( "web: " + ex.Message );
                }
            }
        }

        static string ReadHead( Stream stream )
        {
            StringBuilder head = new StringBuilder();
            int b;

            while( !head.ToString().EndsWith( "\r\n\r\n" ) && ( b = stream.ReadByte() ) != -1 )
            {
                head.Append( (char) b );
            }

            return head.ToString();
        }

        static void Answer( Stream stream, string host, string path, IPAddress caller )
        {
            switch( host + path )
            {
                case "appserver.example/test":
                    Write( stream, "302 Found", "text/html", "", "Location: http://www.company.example\r\n" );
                    break;
                case "appserver.example/HELO":
                    Write( stream, "200 OK", "text/plain", "HELO" );
                    break;
                case "appserver.example/HSK":
                    // The license server refuses every handshake here..
                    Write( stream, "403 Forbidden", "text/plain", "Forbidden" );
                    break;
                case "www.google.com/":
                    Write( stream, "200 OK", "text/html", "<html><body>www.google.com stand-in</body></html>" );
                    break;
                case "ipinfo.io/json":
                    string hostname = null;
                    try
                    {
                        hostname = Dns.GetHostEntry( caller ).HostName;
                    }
                    catch( SocketException ) { }

                    Write( stream, "200 OK", "application/json", "{\n  \"ip\": \"" + caller + "\"" + ( hostname != null ? ",\n  \"hostname\": \"" + hostname + "\"" : "" ) + "\n}" );
                    break;
                case "icanhazip.com/":
                    Write( stream, "200 OK", "text/plain", caller + "\n" );
                    break;
                default:
                    Write( stream, "404 Not Found", "text/plain", "Not Found" );
                    break;
            }
        }

        static void Write( Stream stream, string status, string contentType, string body, string headers = "" )
        {
            byte[] content = Encoding.UTF8.GetBytes( body );
            byte[] head = Encoding.ASCII.GetBytes( "HTTP/1.1 " + status + "\r\nContent-Type: " + contentType + "\r\nContent-Length: " + content.Length + "\r\n" + headers + "Connection: close\r\n\r\n" );

            stream.Write( head, 0, head.Length );
            stream.Write( content, 0, content.Length );
        }
    }
}
