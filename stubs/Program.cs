// Stand-ins for the servers that Network Tester calls and that can't be had on a test machine.
// stubs/run starts this program inside a network namespace whose hosts file points those names at 127.0.0.1.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Stubs
{
    static class Program
    {
        static void Main( string[] args )
        {
            // The web servers by the request's Host, and the same answers as an HTTP proxy..
            WebServer.Listen( 80, false );
            WebServer.Listen( 3128, true );

            // SQL Server, with the certificate for us-sql.example and eu-sql.example that stubs/run makes in the folder args[ 0 ]..
            SqlServer.Listen( 1433, X509Certificate2.CreateFromPemFile( Path.Combine( args[ 0 ], "cert.pem" ), Path.Combine( args[ 0 ], "key.pem" ) ) );

            Console.WriteLine( "stand-ins ready" );
            Thread.Sleep( Timeout.Infinite );
        }
    }
}
