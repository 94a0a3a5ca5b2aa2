// Stand-in for the SQL Servers Network Tester logs in to (appserver.example, us-sql.example, eu-sql.example):
// it speaks just enough TDS to answer PRELOGIN, with TLS when the client asks for encryption, and refuses
// every LOGIN7 with error 18456, as it knows no logins.
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Stubs
{
    static class SqlServer
    {
        public const byte PRELOGIN = 0x12;
        const byte RESPONSE = 0x04;

        const byte ENCRYPT_ON = 0x01;
        const byte ENCRYPT_NOT_SUP = 0x02;
        const byte ENCRYPT_REQ = 0x03;

        public static void Serve( TcpClient client, X509Certificate2 certificate )
        {
            using( client )
            {
                try
                {
                    Stream stream = client.GetStream();

                    // A plain connect and close sends nothing..
                    byte[] prelogin = ReadMessage( stream );
                    if( prelogin == null )
                    {
                        return;
                    }

                    byte encryption = PreLoginOption( prelogin, 0x01 );
                    bool encrypt = ( encryption == ENCRYPT_ON || encryption == ENCRYPT_REQ );
                    // Unlike SQL Server, which answers a client offering ENCRYPT_OFF with
                    // ENCRYPT_OFF and still wraps the LOGIN7 in TLS, this stub answers
                    // ENCRYPT_NOT_SUP and reads the login in the clear. Only ENCRYPT_ON or
                    // ENCRYPT_REQ from the client brings TLS here.
                    WriteMessage( stream, RESPONSE, PreLoginResponse( encrypt ? ENCRYPT_ON : ENCRYPT_NOT_SUP ) );

                    if( encrypt )
                    {
                        // The TLS handshake travels inside PRELOGIN packets; the session stays encrypted after it..
                        PreLoginTlsStream tds = new PreLoginTlsStream( stream );
                        SslStream ssl = new SslStream( tds );
                        ssl.AuthenticateAsServer( certificate );
                        tds.Handshaking = false;
                        stream = ssl;
                    }

                    byte[] login = ReadMessage( stream );
                    if( login == null )
                    {
                        return;
                    }

                    string user = Encoding.Unicode.GetString( login, BitConverter.ToUInt16( login, 40 ), BitConverter.ToUInt16( login, 42 ) * 2 );
                    Console.WriteLine( "sql LOGIN7 " + user + ( encrypt ? " (encrypted)" : "" ) );
                    WriteMessage( stream, RESPONSE, LoginFailed( user ) );

                    // Let the client close first..
                    client.ReceiveTimeout = 30000;
                    while( stream.Read( new byte[ 512 ], 0, 512 ) > 0 ) { }
                }
                catch( Exception ex )
                {
                    Console.WriteLine( "sql: " + ex.Message );
                }
            }
        }

        /// <summary>
        /// The data of one whole TDS message, or null when the client closed first.
        /// </summary>
        static byte[] ReadMessage( Stream stream )
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[ 8 ];

            do
            {
                if( stream.ReadAtLeast( header, 8, false ) < 8 )
                {
                    return null;
                }

                byte[] data = new byte[ ( header[ 2 ] << 8 | header[ 3 ] ) - 8 ];
                stream.ReadExactly( data );
                message.Write( data );
            }
            while( ( header[ 1 ] & 0x01 ) == 0 );

            return message.ToArray();
        }

        public static void WriteMessage( Stream stream, byte type, byte[] data )
        {
            int length = data.Length + 8;
            stream.Write( new byte[] { type, 0x01, (byte) ( length >> 8 ), (byte) length, 0, 0, 1, 0 } );
            stream.Write( data );
            stream.Flush();
        }

        static byte PreLoginOption( byte[] prelogin, byte option )
        {
            for( int i = 0; prelogin[ i ] != 0xFF; i += 5 )
            {
                if( prelogin[ i ] == option )
                {
                    return prelogin[ prelogin[ i + 1 ] << 8 | prelogin[ i + 2 ] ];
                }
            }

            return 0;
        }

        static byte[] PreLoginResponse( byte encryption )
        {
            // VERSION, ENCRYPTION, INSTOPT, THREADID and MARS, each as token, offset and length, then their data..
            return new byte[]
            {
                0x00, 0, 26, 0, 6,
                0x01, 0, 32, 0, 1,
                0x02, 0, 33, 0, 1,
                0x03, 0, 34, 0, 0,
                0x04, 0, 34, 0, 1,
                0xFF,
                15, 0, 0x07, 0xD0, 0, 0,
                encryption,
                0,
                0
            };
        }

        static byte[] LoginFailed( string user )
        {
            MemoryStream error = new MemoryStream();
            BinaryWriter w = new BinaryWriter( error );
            string message = "Login failed for user '" + user + "'.";

            w.Write( 18456 );
            w.Write( (byte) 1 );
            w.Write( (byte) 14 );
            w.Write( (ushort) message.Length );
            w.Write( Encoding.Unicode.GetBytes( message ) );
            // The server name and the procedure name go out empty, whereas SQL Server names itself
            // in the ERROR token.
            w.Write( (byte) 0 );
            w.Write( (byte) 0 );
            w.Write( 1 );

            MemoryStream tokens = new MemoryStream();
            w = new BinaryWriter( tokens );

            // ERROR, then DONE with its error bit..
            w.Write( (byte) 0xAA );
            w.Write( (ushort) error.Length );
            w.Write( error.ToArray() );
            w.Write( (byte) 0xFD );
            w.Write( (ushort) 0x0002 );
            w.Write( (ushort) 0 );
            w.Write( 0L );

            return tokens.ToArray();
        }
    }

    /// <summary>
    /// TLS records inside PRELOGIN packets while Handshaking, as TDS carries the handshake; plain records after it.
    /// </summary>
    sealed class PreLoginTlsStream : Stream
    {
        readonly Stream _inner;
        int _packetLeft = 0;

        public PreLoginTlsStream( Stream inner )
        {
            _inner = inner;
        }

        public bool Handshaking { get; set; } = true;

        public override int Read( byte[] buffer, int offset, int count )
        {
            if( !Handshaking )
            {
                return _inner.Read( buffer, offset, count );
            }

            if( _packetLeft == 0 )
            {
                byte[] header = new byte[ 8 ];
                _inner.ReadExactly( header );
                _packetLeft = ( header[ 2 ] << 8 | header[ 3 ] ) - 8;
            }

            int read = _inner.Read( buffer, offset, Math.Min( count, _packetLeft ) );
            _packetLeft -= read;
            return read;
        }

        public override void Write( byte[] buffer, int offset, int count )
        {
            if( !Handshaking )
            {
                _inner.Write( buffer, offset, count );
                return;
            }

            SqlServer.WriteMessage( _inner, SqlServer.PRELOGIN, buffer.AsSpan( offset, count ).ToArray() );
        }

        public override void Flush()
        {
            _inner.Flush();
        }

        public override bool CanRead => true;
        public override bool CanWrite => true;
        public override bool CanSeek => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override long Seek( long offset, SeekOrigin origin ) => throw new NotSupportedException();
        public override void SetLength( long value ) => throw new NotSupportedException();
    }
}
