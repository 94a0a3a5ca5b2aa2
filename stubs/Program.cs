// Stand-ins for the servers that Network Tester calls and that can't be had on a test machine.
// stubs/run starts this program inside a network namespace whose hosts file points those names at 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Stubs
{
    static class Program
    {
        static void Main( string[] args )
        {
            // The web servers by the request's Host, and the same answers as an HTTP proxy..
            Listen( 80, ( client ) => WebServer.Serve( client, false ) );
            Listen( 3128, ( client ) => WebServer.Serve( client, true ) );

            // SQL Server, with the certificate for us-sql.example and eu-sql.example that stubs/run makes in the folder args[ 0 ]..
            X509Certificate2 certificate = X509Certificate2.CreateFromPemFile( Path.Combine( args[ 0 ], "cert.pem" ), Path.Combine( args[ 0 ], "key.pem" ) );
            Listen( 1433, ( client ) => SqlServer.Serve( client, certificate ) );

            Console.WriteLine( "stand-ins ready" );
            Thread.Sleep( Timeout.Infinite );
        }

        /// <summary>
        /// Serve each connection to the port on a thread of the pool.
        /// </summary>
        static void Listen( int port, Action<TcpClient> serve )
        {
            TcpListener listener = new TcpListener( IPAddress.Any, port );
            listener.Start();

            new Thread( () =>
            {
                while( true )
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem( _ => serve( client ) );
                }
            } ) { IsBackground = true }.Start();
        }
    }
}
