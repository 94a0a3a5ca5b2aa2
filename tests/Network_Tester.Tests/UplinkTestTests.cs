/*
 * An UplinkTest aimed at localhost port 1, where nothing listens, must raise HeloRequestComplete
 * with Success false and an exception. The event sets a ManualResetEvent that the test waits on
 * for up to 30 seconds.
 */
using System.Threading;
using Xunit;

namespace Network_Tester.Tests
{
    public class UplinkTestTests
    {
        [Fact]
        public void HeloFailsWhenTheServerCannotBeReached()
        {
            UplinkTest uplink = new UplinkTest( new System.Uri( "http://localhost:1" ), false, null, 0, null, "NORMAL" );
            RequestCompleteEventArgs result = null;
            ManualResetEvent done = new ManualResetEvent( false );
            uplink.HeloRequestComplete += ( s, e ) => { result = e; done.Set(); };

            uplink.Start();

            Assert.True( done.WaitOne( 30000 ) );
            Assert.False( result.Success );
            Assert.NotNull( result.Exception );
        }
    }
}
